/*
 * Plays the castle in area 4 from a new game: three rival battles won in a row, the credits that
 * follow, then the castle menu's Battle, deck, shop and Exit entries. The test reads the castle as
 * the map's current level, cast to Castle. It watches progress through private fields such as x,
 * x2, afterBattle and the credit flags. BattleTests.Win wins each battle, and each reward is
 * checked on the map's player after the battle.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Sample.Tests
{
    public class CastleTests
    {
        [Fact]
        public void ThreeRivalsPayTheirRewardsThenTheCreditsRollAndTheCastleIsLeft()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in h.ToMap()) yield return f;
                Player player = h.Map.thePlayer;
                // Wins is set on the map's player before area 4 is entered.
                player.Wins = 1;
                foreach (bool f in h.Enter(4)) yield return f;
                Castle castle = (Castle)h.Level;
                string[] cards = { "Tox", "Orc", "Horn" };
                for (int rival = 0; rival < 3; rival++)
                {
                    // Each round waits for x to reach 50 and presses A, then waits for x2 to reach
                    // 100 and presses A again, which must start a battle against a BattleEnemy.
                    foreach (bool f in h.Until(() => Harness.Get<int>(castle, "x") == 50)) yield return f;
                    foreach (bool f in h.Press(Keys.Z)) yield return f;
                    foreach (bool f in h.Until(() => Harness.Get<int>(castle, "x2") == 100)) yield return f;
                    foreach (bool f in h.Press(Keys.Z)) yield return f;
                    foreach (bool f in h.InBattle()) yield return f;
                    Assert.IsType<BattleEnemy>(h.Battle);
                    // Health is set to 3 just before the battle is won.
                    player.Health = 3;
                    foreach (bool f in BattleTests.Win(h)) yield return f;
                    // The player is read from the map again after each battle, and the rewards are
                    // checked on that object.
                    player = h.Map.thePlayer;
                    // Zen after each rival is 100 * (rival + 2): 200, then 300, then 400.
                    Assert.Equal(100 * (rival + 2), player.Zen);
                    Assert.Contains(player.BoxCards, c => c.Name == cards[rival]);
                    Assert.Equal(player.MaxHealth, player.Health);
                    Assert.Equal(rival + 1, h.Map.BATTLECHARNUM);

                    // The rival's last words, then the menu again.
                    foreach (bool f in h.Until(() => h.Map.PLAYINGLEVEL && Harness.Get<int>(h.Map, "transitionColor") == 0)) yield return f;
                    // Each pass presses A for four frames and then yields once, so it takes five
                    // frames. The cap of 300 passes allows up to 1500 frames for afterBattle to
                    // clear.
                    foreach (bool f in h.Until(() => !Harness.Get<bool>(castle, "afterBattle"), 300)) { foreach (bool g in h.Press(Keys.Z)) yield return g; yield return f; }
                }

                // After the third, the credits roll once, and the champion gets 2000 Zen.
                Assert.True(Harness.Get<bool>(castle, "playCreditsNOEXIT"));
                // The 2400 is the 400 held after the third rival plus the champion's 2000.
                Assert.Equal(2400, player.Zen);
                foreach (bool f in h.Until(() => !Harness.Get<bool>(castle, "playCreditsNOEXIT"))) yield return f;

                // From then on, Battle replays them, and B skips them.
                foreach (bool f in h.Until(() => Harness.Get<int>(castle, "x") == 50)) yield return f;
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                // A on the menu's first entry sets playCredits, and one press of C clears it.
                Assert.True(Harness.Get<bool>(castle, "playCredits"));
                foreach (bool f in h.Press(Keys.C)) yield return f;
                Assert.False(Harness.Get<bool>(castle, "playCredits"));
                foreach (bool f in h.Until(() => Harness.Get<int>(castle, "x") == 50)) yield return f;

                // Deck and shop open and close; Exit goes back to the map.
                foreach (bool f in h.Presses(Keys.Down, Keys.Z)) yield return f;
                Assert.True(Harness.Get<bool>(castle, "manageingDeck"));
                foreach (bool f in h.Press(Keys.X)) yield return f;
                Assert.False(Harness.Get<bool>(castle, "manageingDeck"));
                foreach (bool f in h.Presses(Keys.Down, Keys.Z)) yield return f;
                Assert.True(Harness.Get<bool>(castle, "isShop"));
                foreach (bool f in h.Press(Keys.X)) yield return f;
                Assert.False(Harness.Get<bool>(castle, "isShop"));
                foreach (bool f in h.Presses(Keys.Down, Keys.Z)) yield return f;
                foreach (bool f in h.Until(h.MapIdle)) yield return f;
            }
        }
    }
}
