/*
 * Walks from a new game to the idle map step by step and checks each stage. It covers the welcome
 * panel, the cursor's moves between areas by d-pad and stick, the sign-in request that Y raises in
 * trial mode, and entering area 1. The cursor is read through the private numberSelected field.
 * Each move is waited out with MapIdle before the next input.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Sample.Tests
{
    public class MapTests
    {
        [Fact]
        public void TheMapMovesBetweenUnlockedAreasOffersTheMarketplaceAndEntersAnArea()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                // These are ToMap's first three steps, stopped before the welcome panel is closed
                // so that FIRST can still be checked.
                foreach (bool f in h.NewGame()) yield return f;
                foreach (bool f in h.TownTalk()) yield return f;
                foreach (bool f in h.Until(h.MapIdle)) yield return f;
                Map map = h.Map;

                // The welcome panel, closed with Start into the pause menu, which A resumes.
                Assert.True(map.FIRST);
                foreach (bool f in h.Press(Keys.Enter)) yield return f;
                Assert.False(map.FIRST);
                foreach (bool f in h.Press(Keys.Z)) yield return f;

                foreach (bool f in h.Press(Keys.Right)) yield return f;
                foreach (bool f in h.Until(h.MapIdle)) yield return f;
                Assert.Equal(1, Harness.Get<int>(map, "numberSelected"));
                // The junction is still locked.
                foreach (bool f in h.Press(Keys.Right)) yield return f;
                Assert.True(h.MapIdle());
                Assert.Equal(1, Harness.Get<int>(map, "numberSelected"));
                // Back to town with the stick, and out again with the d-pad.
                foreach (bool f in h.Press(Keys.J)) yield return f;
                foreach (bool f in h.Until(h.MapIdle)) yield return f;
                Assert.Equal(0, Harness.Get<int>(map, "numberSelected"));
                foreach (bool f in h.Press(Keys.Down)) yield return f;
                foreach (bool f in h.Until(h.MapIdle)) yield return f;
                Assert.Equal(1, Harness.Get<int>(map, "numberSelected"));

                // Y in trial mode: nobody is signed in, so it asks for a sign-in.
                Assert.False(Guide.IsVisible);
                h.Pad(Keys.V);
                yield return true;
                Assert.True(Guide.IsVisible);
                Assert.True(Guide.IsTrialMode);
                foreach (bool f in h.Hold(2)) yield return f;
                Assert.False(Guide.IsVisible);

                foreach (bool f in h.Press(Keys.Z)) yield return f;
                foreach (bool f in h.Until(() => map.PLAYINGLEVEL)) yield return f;
                Assert.Equal("Meadow", h.Level.GetType().Name);
            }
        }
    }
}
