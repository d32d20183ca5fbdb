using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Sample.Tests
{
    public class SaveLoadTests
    {
        [Fact]
        public void ASavedGameComesBackThroughLoad()
        {
            Map saved = null;
            Harness.Play(h => Script(h), trial: false);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in h.NewGame()) yield return f;
                saved = h.Map;
                saved.AREAS[2] = true;
                saved.ROADS[1] = true;
                saved.BATTLECHARNUM = 2;
                saved.thePlayer.Zen = 777;
                saved.thePlayer.Lvl = 3;
                saved.thePlayer.Cards.Cards[0] = h.MC.FindCard("Doom");
                saved.thePlayer.BoxCards.Add(h.MC.FindCard("Horn"));
                h.Game1.SAVEDATA();

                // Back to the title, and Load from its menu.
                Harness.Set(saved, "endGame", true);
                foreach (bool f in h.Until(() => Harness.Get<bool>(h.Game1, "isTitle"))) yield return f;
                foreach (bool f in h.Title()) yield return f;
                foreach (bool f in h.Press(Keys.Down)) yield return f;
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                foreach (bool f in h.Until(() => !Harness.Get<bool>(h.Game1, "isTitle"))) yield return f;

                Map loaded = h.Map;
                Assert.NotSame(saved, loaded);
                Assert.True(loaded.AREAS[2]);
                Assert.True(loaded.ROADS[1]);
                Assert.Equal(2, loaded.BATTLECHARNUM);
                Assert.Equal(777, loaded.thePlayer.Zen);
                Assert.Equal(3, loaded.thePlayer.Lvl);
                Assert.Equal("Doom", loaded.thePlayer.Cards.Cards[0].Name);
                Assert.Equal("Horn", Assert.Single(loaded.thePlayer.BoxCards).Name);
            }
        }
    }
}
