/*
 * Drives the game through areas of the world map by pad input. Each test hands Harness.Play a
 * script, and every yield in it lets the game run one update. Key presses reach the game as pad
 * buttons: Z is A, X is B, Enter is Start and the arrows are the d-pad. The shared Meadow helper
 * starts a new game, opens area 1 and waits out the run-in, while Clear opens an area and lets its
 * hero walk off the end. Tests read private game fields by name through Harness.Get, so a renamed
 * field fails when the test runs, not when it builds.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Sample.Tests
{
    public class AreaTests
    {
        // The Meadow, past its run-in, without the first visit's tutorial.
        internal static IEnumerable<bool> Meadow(Harness h)
        {
            foreach (bool f in h.ToMap()) yield return f;
            // Cleared between ToMap and Enter, so the flag is already off when area 1 opens.
            h.Map.NEWPLAYING = false;
            foreach (bool f in h.Enter(1)) yield return f;
            // Until throws a TimeoutException after 3000 frames if the run-in never ends.
            foreach (bool f in h.Until(() => !h.Level.Character.RunIn)) yield return f;
        }

        [Fact]
        public void WalkingAndTheLeavePromptFollowTheDPad()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in Meadow(h)) yield return f;
                Character hero = h.Level.Character;
                // On arrival the hero's X is 300; after the walk back to the start it must be 12,
                // with MapPositionX at 0.
                Assert.Equal(300, hero.X);

                // Right scrolls on toward the end of the area.
                foreach (bool f in h.Hold(20, Keys.Right)) yield return f;
                // Holding right drives MapPositionX below zero, so the area scrolls under the
                // hero.
                Assert.True(hero.MapPositionX < 0);

                // Left walks back to the start, where the prompt opens a step in from the edge.
                foreach (bool f in h.Until(() => hero.Leave, 200)) { h.Pad(Keys.Left); yield return f; }
                // Hold(1) with no keys releases the pad for two frames, so the held Left is let go
                // before the checks.
                foreach (bool f in h.Hold(1)) yield return f;
                Assert.Equal(0, hero.MapPositionX);
                Assert.Equal(12, hero.X);

                // The prompt opens with yesLeave set. Right clears it and Left sets it back, each
                // as a full Press of four frames.
                Assert.True(Harness.Get<bool>(hero, "yesLeave"));
                foreach (bool f in h.Press(Keys.Right)) yield return f;
                Assert.False(Harness.Get<bool>(hero, "yesLeave"));
                foreach (bool f in h.Press(Keys.Left)) yield return f;
                Assert.True(Harness.Get<bool>(hero, "yesLeave"));

                // Yes: back to the map, with nothing unlocked.
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                foreach (bool f in h.Until(h.MapIdle)) yield return f;
                // Leaving by the prompt leaves AREAS[2] false, while clearing area 1 in
                // ClearingEachAreaUnlocksTheNextAreaAndRoad sets it.
                Assert.False(h.Map.AREAS[2]);
            }
        }

        [Fact]
        public void EveryBeachPickupIsACardOfTheCatalogueAndAJumpUnderItsLowBlockComesDown()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in h.ToMap()) yield return f;
                foreach (bool f in h.Enter(6)) yield return f;
                // cardNames is a private list on the level, read by reflection. It must hold
                // exactly 9 names, and FindCard on each must return a card with that same name.
                List<string> names = Harness.Get<List<string>>(h.Level, "cardNames");
                Assert.Equal(9, names.Count);
                foreach (string name in names)
                    Assert.Equal(name, h.MC.FindCard(name).Name);

                // A jump under the low block by the start comes back down, and the walk goes on.
                Character hero = h.Level.Character;
                foreach (bool f in h.Until(() => !hero.RunIn)) yield return f;
                // The hero walks right for 14 frames, then A is held for 30; each Hold adds one
                // released frame at its end.
                foreach (bool f in h.Hold(14, Keys.Right)) yield return f;
                foreach (bool f in h.Hold(30, Keys.Z)) yield return f;
                foreach (bool f in h.Until(() => !hero.Jump)) yield return f;
                float x = hero.MapPositionX;
                foreach (bool f in h.Hold(10, Keys.Right)) yield return f;
                // MapPositionX falls only if the area still scrolls after the landing, so a hero
                // stuck under the block fails here.
                Assert.True(hero.MapPositionX < x);
            }
        }

        [Fact]
        public void TheHeroJumpsAndTheAreaPauses()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in Meadow(h)) yield return f;
                Meadow level = h.Level;
                Character hero = level.Character;

                // MapPositionY is taken on the ground. Ten frames of A must set Jump and raise
                // MapPositionY above that value.
                float ground = hero.MapPositionY;
                foreach (bool f in h.Hold(10, Keys.Z)) yield return f;
                Assert.True(hero.Jump);
                Assert.True(hero.MapPositionY > ground);
                foreach (bool f in h.Until(() => !hero.Jump)) yield return f;

                // Start pauses: Status and back, Resume, then Quit to the title.
                foreach (bool f in h.Press(Keys.Enter)) yield return f;
                Assert.True(Harness.Get<bool>(level, "menu"));
                // Down then A picks the second pause entry, which sets PLAYERSTATUS; X, the pad's
                // B, closes it again.
                foreach (bool f in h.Presses(Keys.Down, Keys.Z)) yield return f;
                Assert.True(Harness.Get<bool>(level, "PLAYERSTATUS"));
                foreach (bool f in h.Press(Keys.X)) yield return f;
                Assert.False(Harness.Get<bool>(level, "PLAYERSTATUS"));
                // Up then A returns to the first entry and clears menu.
                foreach (bool f in h.Presses(Keys.Up, Keys.Z)) yield return f;
                Assert.False(Harness.Get<bool>(level, "menu"));
                // Start reopens the pause menu and two Downs reach the third entry. Two A presses
                // follow before the wait for isTitle.
                foreach (bool f in h.Presses(Keys.Enter, Keys.Down, Keys.Down, Keys.Z, Keys.Z)) yield return f;
                foreach (bool f in h.Until(() => Harness.Get<bool>(h.Game1, "isTitle"))) yield return f;
            }
        }

        [Fact]
        public void ClearingEachAreaUnlocksTheNextAreaAndRoad()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in h.ToMap()) yield return f;
                Map map = h.Map;
                // The checks add up: each reads the map's flags after every clear so far. After
                // area 1, AREAS[2], AREAS[4] and ROADS[1] are set, but AREAS[3] and ROADS[2] are
                // not.
                foreach (bool f in Clear(h, 1)) yield return f;
                Assert.True(map.AREAS[2] && map.AREAS[4] && map.ROADS[1]);
                Assert.False(map.AREAS[3] || map.ROADS[2]);
                foreach (bool f in Clear(h, 3)) yield return f;
                Assert.True(map.AREAS[3] && map.ROADS[2]);
                foreach (bool f in Clear(h, 5)) yield return f;
                Assert.True(map.AREAS[5] && map.ROADS[3]);
                // BEATBEACH stays false through areas 1, 3 and 5, and only clearing area 6 sets
                // it.
                Assert.False(map.BEATBEACH);
                foreach (bool f in Clear(h, 6)) yield return f;
                Assert.True(map.BEATBEACH);
            }
        }

        // Walks off the right end of the area, as its last screen does.
        static IEnumerable<bool> Clear(Harness h, int area)
        {
            foreach (bool f in h.Enter(area)) yield return f;
            // Set once Enter has returned, when the level is playing and its fade is over. The
            // MapIdle wait then covers the walk out and the return to the map.
            h.Level.Character.LeaveNext = true;
            foreach (bool f in h.Until(h.MapIdle)) yield return f;
        }
    }
}
