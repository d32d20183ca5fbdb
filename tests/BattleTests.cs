using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Sample.Tests
{
    public class BattleTests
    {
        static void Deck(Player player, MonsterCards mc, string name, int count)
        {
            player.Cards.Cards.Clear();
            player.Cards.DeadPile.Clear();
            for (int i = 0; i < count; i++)
                player.addCard(mc.FindCard(name));
        }

        // Castle: the menu's Battle, then the rival's talk, which starts the fight.
        static IEnumerable<bool> CastleBattle(Harness h)
        {
            foreach (bool f in h.Enter(4)) yield return f;
            foreach (bool f in h.Until(() => Harness.Get<int>(h.Level, "x") == 50)) yield return f;
            foreach (bool f in h.Press(Keys.Z)) yield return f;
            foreach (bool f in h.Until(() => Harness.Get<int>(h.Level, "x2") == 100)) yield return f;
            foreach (bool f in h.Press(Keys.Z)) yield return f;
            foreach (bool f in h.InBattle()) yield return f;
        }

        [Fact]
        public void MovingRightInAShortHandStaysOnTheLastCard()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in h.ToMap()) yield return f;
                Player player = h.Map.thePlayer;
                // A random battle in the Meadow, and the castle's first rival.
                player.Wins = 1;
                foreach (bool f in h.Enter(1)) yield return f;
                h.Level.Character.BattleCount = 1000;
                foreach (bool f in h.InBattle()) yield return f;
                foreach (bool f in ShortHand(h, Keys.Right)) yield return f;
                Assert.Equal("Battle", h.Battle.GetType().Name);

                Harness.Set(h.Map, "endGame", true);
                foreach (bool f in h.Until(() => Harness.Get<bool>(h.Game1, "isTitle"))) yield return f;
                foreach (bool f in h.Title()) yield return f;
                foreach (bool f in h.ToMap()) yield return f;
                h.Map.thePlayer.Wins = 1;
                foreach (bool f in CastleBattle(h)) yield return f;
                Assert.IsType<BattleEnemy>(h.Battle);
                foreach (bool f in ShortHand(h, Keys.Right)) yield return f;
            }
        }

        // The deck has run out: the hand holds one card and an empty slot after it.
        static IEnumerable<bool> ShortHand(Harness h, Keys right)
        {
            Battle battle = h.Battle;
            List<Card> hand = Harness.Get<List<Card>>(battle, "hand");
            hand.RemoveRange(1, hand.Count - 1);
            hand.Add(null);
            Harness.Set(battle, "numSelected", 0);
            foreach (bool f in h.Press(right)) yield return f;
            Assert.Equal(0, Harness.Get<int>(battle, "numSelected"));
        }

        [Fact]
        public void ACastleBattleLostByTaxEndsOnTheGameOverMenu()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in h.ToMap()) yield return f;
                Player player = h.Map.thePlayer;
                player.Lvl = 4;
                player.Wins = 1;
                Deck(player, h.MC, "Doom", 24);
                player.Health = 1;
                player.CardPower = 0;
                foreach (bool f in CastleBattle(h)) yield return f;
                Battle battle = h.Battle;

                // Doom's tax of 2 comes out of the last HP.
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                foreach (bool f in h.Until(() => Harness.Get<int>(battle, "gameOverTransition") == 255)) yield return f;
                foreach (bool f in h.Wait(200)) yield return f;
                Assert.Equal(255, Harness.Get<int>(battle, "gameOverTransition"));
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                Assert.True(battle.GAMEOVER);
            }
        }

        [Fact]
        public void TheMountainGivesEachOfItsElevenEnemies()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in h.NewGame()) yield return f;
                Battle battle = h.NewBattle("Mountain");
                HashSet<string> enemies = new HashSet<string>();
                for (int i = 0; i < 1000; i++)
                {
                    battle.getEnemy();
                    enemies.Add(battle.enemyCardGet().Name);
                }
                Assert.Equal(11, enemies.Count);
                Assert.Contains("Doom", enemies);
            }
        }
    }
}
