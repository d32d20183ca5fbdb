/*
 * Save and load tests that drive the game by simulated key presses inside `Harness.Play`. Each
 * test is an iterator script, and the harness steps through it between frames. Every `yield
 * return` hands control back to the game, so the checks in between see the game's state after
 * those inputs. The tests cover a round trip of every saved field, the guards on the title menu's
 * Load choice, and the map's pause menu. The second and third tests delete `Harness.Saves` first,
 * so no earlier save can change what they see.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Sample.Tests
{
    public class SaveLoadTests
    {
        /// <summary>
        /// Moves the title cursor from New Game to Load and confirms, then waits 5 steps for the
        /// load to take effect.
        /// </summary>
        static IEnumerable<bool> Load(Harness h)
        {
            foreach (bool f in h.Presses(Keys.Down, Keys.Z)) yield return f;
            foreach (bool f in h.Wait(5)) yield return f;
        }

        [Fact]
        public void EverySavedFieldComesBackThroughLoad()
        {
            Map saved = null;
            // `trial: false` lets the Load choice go through; the next test shows the same choice
            // is refused while trial mode is simulated.
            Harness.Play(h => Script(h), trial: false);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in h.NewGame()) yield return f;
                saved = h.Map;
                // Mixed true and false patterns, so a round trip that dropped, reset or reordered
                // entries would fail.
                saved.AREAS = new[] { false, true, true, true, false, true };
                saved.ROADS = new[] { false, true, true, true };
                saved.BATTLECHARNUM = 2;
                saved.BEATBEACH = true;
                saved.FOUNSTONE = true;
                saved.ITEM = true;
                saved.PLAYEDMOUNTAIN = false;
                Player p = saved.thePlayer;
                p.Zen = 777;
                p.Wins = 9;
                p.MaxHealth = 24;
                p.MaxCardPower = 11;
                p.Lvl = 4;
                p.HpNext = 4;
                p.HpLvl = 3;
                p.EXP = 60;
                p.CpNext = 3;
                p.CpLvl = 4;
                // Slots 0 and 23 are the two ends of the 24-card deck.
                p.Cards.Cards[0] = h.MC.FindCard("Doom");
                p.Cards.Cards[23] = h.MC.FindCard("Pixy");
                p.BoxCards.Add(h.MC.FindCard("Horn"));
                p.BoxCards.Add(h.MC.FindCard("Red Sting"));
                // Writes the save from this map; everything set above must be in place before this
                // call.
                h.Game1.SAVEDATA();

                // Back to the title, and Load from its menu into a new map.
                foreach (bool f in h.Quit()) yield return f;
                foreach (bool f in Load(h)) yield return f;
                // Leaving the title is the sign that the loaded map has taken over.
                foreach (bool f in h.Until(() => !Harness.Get<bool>(h.Game1, "isTitle"))) yield return f;

                Map loaded = h.Map;
                // A different `Map` instance proves the values below came through the save file
                // and are not the same object seen twice.
                Assert.NotSame(saved, loaded);
                Assert.Equal(saved.AREAS, loaded.AREAS);
                Assert.Equal(saved.ROADS, loaded.ROADS);
                Assert.Equal(2, loaded.BATTLECHARNUM);
                Assert.True(loaded.BEATBEACH && loaded.FOUNSTONE && loaded.ITEM);
                Assert.False(loaded.PLAYEDMOUNTAIN);
                Player q = loaded.thePlayer;
                Assert.Equal(new[] { 777, 9, 24, 11, 4, 4, 3, 60, 3, 4 },
                    new[] { q.Zen, q.Wins, q.MaxHealth, q.MaxCardPower, q.Lvl, q.HpNext, q.HpLvl, q.EXP, q.CpNext, q.CpLvl });
                // `p` still holds the saved player's deck, so the new deck must match its card
                // names slot for slot.
                Assert.Equal(p.Cards.Cards.ConvertAll(c => c.Name), q.Cards.Cards.ConvertAll(c => c.Name));
                Assert.Equal(new[] { "Horn", "Red Sting" }, q.BoxCards.ConvertAll(c => c.Name));
                // Play resumes on the map, at full strength.
                Assert.False(loaded.PLAYINGLEVEL);
                // `Health` and `CardPower` were never set before saving, yet they come back equal
                // to the saved maximums of 24 and 11.
                Assert.Equal(24, q.Health);
                Assert.Equal(11, q.CardPower);
            }
        }

        [Fact]
        public void LoadIsRefusedInTrialModeAndReportsAMissingSave()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                // Deleting recursively leaves no save at all, so a Load that is allowed must
                // report a missing save.
                if (Directory.Exists(Harness.Saves))
                    Directory.Delete(Harness.Saves, true);
                // With trial mode simulated, Load is refused: the game stays on the title and
                // `buttonPressed` stays false.
                foreach (bool f in Load(h)) yield return f;
                Assert.True(Harness.Get<bool>(h.Game1, "isTitle"));
                Assert.False(Harness.Get<bool>(h.Game1, "buttonPressed"));

                Guide.SimulateTrialMode = false;
                // The cursor is still on Load, so one Z tries again.
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                foreach (bool f in h.Wait(5)) yield return f;
                Assert.True(Harness.Get<bool>(h.Game1, "isTitle"));
                Assert.True(Harness.Get<bool>(h.Game1, "DATANOTFOUND"));
                // A further Z dismisses the missing-save notice and leaves the title in place.
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                Assert.False(Harness.Get<bool>(h.Game1, "DATANOTFOUND"));
                Assert.True(Harness.Get<bool>(h.Game1, "isTitle"));
            }
        }

        [Fact]
        public void ThePauseMenuOnTheMapSavesResumesAndQuits()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                // The save folder must be empty so that `Assert.Single` below finds exactly the
                // one file this save writes.
                if (Directory.Exists(Harness.Saves))
                    Directory.Delete(Harness.Saves, true);
                foreach (bool f in h.ToMap()) yield return f;
                Map map = h.Map;
                // A distinctive Zen value that can be searched for in the save file.
                map.thePlayer.Zen = 4321;
                foreach (bool f in h.Press(Keys.Enter)) yield return f;
                Assert.True(Harness.Get<bool>(map, "menu"));
                // The second pause-menu entry saves; `SaveComp` marks the finished save.
                foreach (bool f in h.Presses(Keys.Down, Keys.Z)) yield return f;
                Assert.True(map.SaveComp);
                string[] files = Directory.GetFiles(Harness.Saves, "*", SearchOption.AllDirectories);
                // `Assert.Contains` on the lines needs one line exactly equal to "4321".
                Assert.Contains("4321", File.ReadAllLines(Assert.Single(files)));
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                Assert.False(map.SaveComp);

                // The first entry resumes play and closes the menu.
                foreach (bool f in h.Presses(Keys.Up, Keys.Z)) yield return f;
                Assert.False(Harness.Get<bool>(map, "menu"));

                // The third entry quits to the title.
                foreach (bool f in h.Presses(Keys.Enter, Keys.Down, Keys.Down, Keys.Z)) yield return f;
                foreach (bool f in h.Until(() => Harness.Get<bool>(h.Game1, "isTitle"))) yield return f;
            }
        }
    }
}
