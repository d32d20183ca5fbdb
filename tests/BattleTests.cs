using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Sample.Tests
{
    public class BattleTests
    {
        /// <summary>
        /// Both piles are emptied first, so the deck holds exactly count copies of one card.
        /// </summary>
        static void Deck(Player player, MonsterCards mc, string name, int count)
        {
            player.Cards.Cards.Clear();
            player.Cards.DeadPile.Clear();
            for (int i = 0; i < count; i++)
                player.addCard(mc.FindCard(name));
        }

        // Castle: the menu's Battle, then the rival's talk, which starts the fight.
        internal static IEnumerable<bool> CastleBattle(Harness h)
        {
            foreach (bool f in h.Enter(4)) yield return f;
            // Each Z is sent only once x, then x2, reads its resting value. A press sent earlier
            // would not pick the menu entry.
            foreach (bool f in h.Until(() => Harness.Get<int>(h.Level, "x") == 50)) yield return f;
            foreach (bool f in h.Press(Keys.Z)) yield return f;
            foreach (bool f in h.Until(() => Harness.Get<int>(h.Level, "x2") == 100)) yield return f;
            foreach (bool f in h.Press(Keys.Z)) yield return f;
            foreach (bool f in h.InBattle()) yield return f;
        }

        // A random battle in the Meadow, begun as the area's step count begins it.
        static IEnumerable<bool> MeadowBattle(Harness h)
        {
            // Skips the first visit's tutorial, which would otherwise come before any battle.
            h.Map.NEWPLAYING = false;
            foreach (bool f in h.Enter(1)) yield return f;
            // A large count makes the area start its random battle at once, with no walking.
            h.Level.Character.BattleCount = 1000;
            foreach (bool f in h.InBattle()) yield return f;
        }

        // Plays the card on the selected slot, and waits until the battle takes input again.
        static IEnumerable<bool> Play(Harness h, Card card)
        {
            Battle battle = h.Battle;
            int slot = Harness.Get<int>(battle, "numSelected");
            // The card is written into the selected slot directly, so this exact card is played
            // whatever was drawn.
            Harness.Get<List<Card>>(battle, "hand")[slot] = card;
            foreach (bool f in h.Press(Keys.Z)) yield return f;
            foreach (bool f in Idle(h)) yield return f;
        }

        // Waits until the battle reads the pad again, and a frame more for it to see A let go.
        static IEnumerable<bool> Idle(Harness h)
        {
            Battle battle = h.Battle;
            // All four must have settled: timer 0, full transparency 255, and both attack icons 0.
            // Any one of them still running means the battle ignores the pad.
            foreach (bool f in h.Until(() => Harness.Get<int>(battle, "timer") == 0 && Harness.Get<int>(battle, "transparency") == 255
                && Harness.Get<int>(battle, "atkIcon") == 0 && Harness.Get<int>(battle, "atkIcon2") == 0)) yield return f;
            foreach (bool f in h.Wait(2)) yield return f;
        }

        static Enemy Foe(Harness h)
        {
            return Harness.Get<Enemy>(h.Battle, "enemy");
        }

        // Wins the map's battle with a last blow, and takes the win panel's reward.
        internal static IEnumerable<bool> Win(Harness h)
        {
            Battle battle = h.Battle;
            // At 1 health, the Blob's blow is certainly the last.
            Foe(h).Health = 1;
            Harness.Set(battle, "numSelected", 0);
            Harness.Get<List<Card>>(battle, "hand")[0] = h.MC.FindCard("Blob");
            foreach (bool f in h.Press(Keys.Z)) yield return f;
            // An enemyTransparency of -100 marks the foe's fade as done. Two more waits pass
            // before the win panel's Z is pressed.
            foreach (bool f in h.Until(() => Harness.Get<int>(battle, "enemyTransparency") == -100)) yield return f;
            foreach (bool f in h.Wait(2)) yield return f;
            foreach (bool f in h.Press(Keys.Z)) yield return f;
            // Both must hold: the battle object gone and the map's inbattle flag cleared.
            foreach (bool f in h.Until(() => h.Battle == null && !Harness.Get<bool>(h.Map, "inbattle"))) yield return f;
        }

        // Dies paying a card's tax, and waits for the game-over screen.
        static IEnumerable<bool> LoseByTax(Harness h)
        {
            Battle battle = h.Battle;
            // With no card power and 1 health, Doom's tax of 2 takes 0 from CP and the last point
            // of HP.
            h.Map.thePlayer.Health = 1;
            h.Map.thePlayer.CardPower = 0;
            Harness.Set(battle, "numSelected", 0);
            Harness.Get<List<Card>>(battle, "hand")[0] = h.MC.FindCard("Doom");
            foreach (bool f in h.Press(Keys.Z)) yield return f;
            // The game-over fade has reached full at 255.
            foreach (bool f in h.Until(() => Harness.Get<int>(battle, "gameOverTransition") == 255)) yield return f;
            foreach (bool f in h.Wait(2)) yield return f;
        }

        [Fact]
        public void TheFirstBattleTeachesThenIsWonForExperienceAndZen()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in AreaTests.Meadow(h)) yield return f;
                Meadow level = h.Level;

                // X fades into the dimension, where the first steps meet the first battle.
                foreach (bool f in h.Press(Keys.C)) yield return f;
                foreach (bool f in h.Until(() => !level.transitioning)) yield return f;
                Assert.True(Harness.Get<bool>(level, "dimension"));
                // Right is held on every pass, for at most 200 passes, until the battle intro
                // begins.
                foreach (bool f in h.Until(() => Harness.Get<bool>(h.Map, "battleIntro"), 200)) { h.Pad(Keys.Right); yield return f; }
                foreach (bool f in h.InBattle()) yield return f;
                Battle battle = h.Battle;
                Assert.IsType<FirstBattle>(battle);

                // Five pages of tutorial, then the cards.
                foreach (bool f in h.Until(() => Harness.Get<int>(battle, "display") == 1)) yield return f;
                // Display goes from 1 to 6 over five presses.
                for (int i = 0; i < 5; i++)
                    foreach (bool f in h.Press(Keys.Z)) yield return f;
                Assert.Equal(6, Harness.Get<int>(battle, "display"));
                // Its cursor moves on the left stick.
                foreach (bool f in ShortHand(h, Keys.L, Keys.J)) yield return f;
                Player player = h.Map.thePlayer;
                foreach (bool f in Win(h)) yield return f;
                Assert.Equal(1, player.Wins);
                Assert.Equal(100, player.EXP);
                Assert.Equal(105, player.Zen);
            }
        }

        [Fact]
        public void CardsPayTaxFromCardPowerThenHealthAndHealAndTaxAreCapped()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in h.ToMap()) yield return f;
                Player player = h.Map.thePlayer;
                player.Wins = 1;
                foreach (bool f in MeadowBattle(h)) yield return f;
                Assert.Equal("Battle", h.Battle.GetType().Name);

                // Doom (tax 2, power 4) with 1 CP: one from CP, one from HP; then the enemy's
                // turn, whose card of power 8 hits for half.
                Harness.Set(h.Battle, "enemy", new Enemy(h.MC.FindCard("Tox")));
                Foe(h).Health = 30;
                player.Health = 10;
                player.CardPower = 1;
                foreach (bool f in Play(h, h.MC.FindCard("Doom"))) yield return f;
                // Doom's power 4: 30 - 4 = 26.
                Assert.Equal(26, Foe(h).Health);
                Assert.Equal(0, player.CardPower);
                // 1 of the tax came from HP, and Tox's card of power 8 hit for 4: 10 - 1 - 4 = 5.
                Assert.Equal(10 - 1 - 4, player.Health);

                // Heal (Pixy, 10) stops at the maximum; Tax (Gold, 5, then Mok, 10) too.
                foreach (bool f in Play(h, h.MC.FindCard("Pixy"))) yield return f;
                Assert.Equal(15, player.Health);
                foreach (bool f in Play(h, h.MC.FindCard("Gold"))) yield return f;
                // Gold adds 5 to 0 card power.
                Assert.Equal(5, player.CardPower);
                foreach (bool f in Play(h, h.MC.FindCard("Mok"))) yield return f;
                // Mok's 10 would give 15, but card power stops at 6, the maximum here.
                Assert.Equal(6, player.CardPower);
            }
        }

        [Fact]
        public void AnEmptyHandRecyclesTheDeadPile()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in h.ToMap()) yield return f;
                Player player = h.Map.thePlayer;
                player.Wins = 1;
                // With five cards, the opening hand takes the whole deck, as the two asserts below
                // show.
                Deck(player, h.MC, "Pixy", 5);
                foreach (bool f in MeadowBattle(h)) yield return f;
                Assert.Equal(0, player.Cards.CardsLeft);
                Assert.Equal(5, player.Cards.DeadPile.Count);

                // Each heal draws nothing, until the hand is empty and the dead pile is dealt again.
                for (int i = 0; i < 5; i++)
                {
                    // The slot is set directly, so each of the five cards is played in turn.
                    Harness.Set(h.Battle, "numSelected", i);
                    foreach (bool f in h.Press(Keys.Z)) yield return f;
                    foreach (bool f in Idle(h)) yield return f;
                }
                List<Card> hand = Harness.Get<List<Card>>(h.Battle, "hand");
                Assert.Equal(5, hand.Count);
                // After the fifth, the hand is dealt in full from the dead pile, with no empty
                // slot.
                Assert.DoesNotContain(null, hand);
                Assert.Equal(0, player.Cards.CardsLeft);
            }
        }

        [Fact]
        public void LosingWakesInTownBelowLevelFourAndOffersQuitFromFourOn()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in h.ToMap()) yield return f;
                Player player = h.Map.thePlayer;
                player.Wins = 1;
                foreach (bool f in MeadowBattle(h)) yield return f;
                foreach (bool f in LoseByTax(h)) yield return f;
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                foreach (bool f in h.Wait(2)) yield return f;
                Assert.IsType<Town>(h.Level);
                Assert.True(Harness.Get<bool>(h.Level, "dead"));
                Assert.False(Harness.Get<bool>(h.Map, "inbattle"));
                // Losing restores health to the maximum.
                Assert.Equal(player.MaxHealth, h.Map.thePlayer.Health);

                // From level 4 on, the game-over menu offers Quit, to the title.
                foreach (bool f in h.Until(() => Harness.Get<int>(h.Level, "x2") == 100)) yield return f;
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                foreach (bool f in h.Until(() => Harness.Get<int>(h.Level, "x2") == 800 && Harness.Get<int>(h.Level, "x") == 50)) yield return f;
                foreach (bool f in h.Presses(Keys.Down, Keys.Down, Keys.Down, Keys.Z)) yield return f;
                foreach (bool f in h.Until(h.MapIdle)) yield return f;
                // The game-over menu's choices depend on this level. At 4, Down then Z picks Quit.
                h.Map.thePlayer.Lvl = 4;
                foreach (bool f in MeadowBattle(h)) yield return f;
                foreach (bool f in LoseByTax(h)) yield return f;
                foreach (bool f in h.Presses(Keys.Down, Keys.Z)) yield return f;
                foreach (bool f in h.Until(() => Harness.Get<bool>(h.Game1, "isTitle"))) yield return f;
            }
        }

        [Fact]
        public void BossesPayACardAndAHundredFirstThenTwenty()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in h.ToMap()) yield return f;
                Map map = h.Map;
                Player player = map.thePlayer;
                player.Wins = 1;
                // The boss's EXP brings 70 up to 100, and the second win shows 100 does not go
                // higher.
                player.EXP = 70;
                map.NEWPLAYING = false;
                foreach (bool f in h.Enter(1)) yield return f;

                // The spirit's battle, as touching it begins it.
                h.Level.InBattle = true;
                foreach (bool f in h.InBattle()) yield return f;
                Assert.Equal("PlainsBoss", h.Battle.Area);
                string card = h.Battle.Name;
                foreach (bool f in Win(h)) yield return f;
                Assert.Equal(100, player.EXP);
                // The first win pays 100 Zen, taking 100 to 200. The second pays 20, giving 220.
                Assert.Equal(200, player.Zen);
                Assert.Equal(card, Assert.Single(player.BoxCards).Name);

                // Once the area is cleared, the spirit pays 20 and no card, and full EXP stays full.
                map.AREAS[2] = true;
                h.Level.InBattle = true;
                foreach (bool f in h.InBattle()) yield return f;
                foreach (bool f in Win(h)) yield return f;
                Assert.Equal(100, player.EXP);
                Assert.Equal(220, player.Zen);
                Assert.Single(player.BoxCards);
            }
        }

        [Fact]
        public void TheCursorStopsAtAShortHandsEndAndSkipsEmptySlots()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in h.ToMap()) yield return f;
                Player player = h.Map.thePlayer;
                // A random battle in the Meadow, and the castle's first rival.
                player.Wins = 1;
                foreach (bool f in MeadowBattle(h)) yield return f;
                foreach (bool f in ShortHand(h, Keys.Right, Keys.Left)) yield return f;
                Assert.Equal("Battle", h.Battle.GetType().Name);

                foreach (bool f in h.Quit()) yield return f;
                foreach (bool f in h.ToMap()) yield return f;
                h.Map.thePlayer.Wins = 1;
                foreach (bool f in CastleBattle(h)) yield return f;
                Assert.IsType<BattleEnemy>(h.Battle);
                foreach (bool f in ShortHand(h, Keys.Right, Keys.Left)) yield return f;
            }
        }

        // The deck has run out: the hand holds one card and an empty slot after it. Right stays
        // on the card; from a card put after the gap, left skips the gap.
        static IEnumerable<bool> ShortHand(Harness h, Keys right, Keys left)
        {
            Battle battle = h.Battle;
            List<Card> hand = Harness.Get<List<Card>>(battle, "hand");
            // The hand is cut to its first card, and an empty slot is put after it.
            hand.RemoveRange(1, hand.Count - 1);
            hand.Add(null);
            Harness.Set(battle, "numSelected", 0);
            foreach (bool f in h.Press(right)) yield return f;
            Assert.Equal(0, Harness.Get<int>(battle, "numSelected"));
            // The same card goes into slot 2, leaving the gap at slot 1.
            hand.Add(hand[0]);
            Harness.Set(battle, "numSelected", 2);
            foreach (bool f in h.Press(left)) yield return f;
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
                // Twenty-four Dooms make whatever card is selected a Doom.
                Deck(player, h.MC, "Doom", 24);
                player.Health = 1;
                player.CardPower = 0;
                foreach (bool f in CastleBattle(h)) yield return f;
                Battle battle = h.Battle;

                // Doom's tax of 2 comes out of the last HP.
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                foreach (bool f in h.Until(() => Harness.Get<int>(battle, "gameOverTransition") == 255)) yield return f;
                // Two hundred more waits show the game-over screen holds at 255 until Z is
                // pressed.
                foreach (bool f in h.Wait(200)) yield return f;
                Assert.Equal(255, Harness.Get<int>(battle, "gameOverTransition"));
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                Assert.True(battle.GAMEOVER);

                // Continue: back in the castle at full strength.
                foreach (bool f in h.Until(() => h.Map.PLAYINGLEVEL && !Harness.Get<bool>(h.Map, "inbattle"))) yield return f;
                Assert.IsType<Castle>(h.Level);
                Assert.Equal(h.Map.thePlayer.MaxHealth, h.Map.thePlayer.Health);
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
                // A thousand draws is taken as enough to meet all eleven. A count of exactly 11
                // also shows no other card appears.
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
