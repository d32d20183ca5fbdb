/*
 * Town level tests driven by key presses through `Harness.Play`. They cover Grandpa's talk and
 * help pages, levelling up, managing the deck against the box, and the shop. Each test reaches the
 * town's menu from the map and then reads its state by field name through `Harness.Get`. Some
 * tests set player values directly between presses, such as EXP, the box contents or the whole box
 * list, so that each limit can be reached without playing up to it. The menu order Talk, Deck,
 * Shop, Leave sets how many Downs each choice needs.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Sample.Tests
{
    public class TownTests
    {
        // The town's menu, entered from the map: Talk, Deck, Shop, Leave.
        static IEnumerable<bool> Town(Harness h)
        {
            // Level 0 on the map is the town.
            foreach (bool f in h.ToMap()) yield return f;
            foreach (bool f in h.Enter(0)) yield return f;
            // The town takes menu input only once its `x` value has reached 50.
            foreach (bool f in h.Until(() => Harness.Get<int>(h.Level, "x") == 50)) yield return f;
        }

        [Fact]
        public void GrandpaTalksAndLevelsUpAndTheTownIsLeft()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in Town(h)) yield return f;
                Town town = (Town)h.Level;
                Player player = h.Map.thePlayer;

                // Talk: the story (one page so far), then the four help pages.
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                // The talk is ready once `x2` reaches 100.
                foreach (bool f in h.Until(() => Harness.Get<int>(town, "x2") == 100)) yield return f;
                foreach (bool f in h.Presses(Keys.Z, Keys.Z)) yield return f;
                Assert.True(Harness.Get<bool>(town, "grampsTalk"));
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                Assert.False(Harness.Get<bool>(town, "grampsTalk"));
                // The second Talk entry moves on to help, with `dialogNum` counting the pages
                // shown.
                foreach (bool f in h.Presses(Keys.Down, Keys.Z, Keys.Z)) yield return f;
                Assert.Equal(2, Harness.Get<int>(town, "dialogNum"));
                foreach (bool f in h.Presses(Keys.Z, Keys.Z)) yield return f;
                Assert.True(Harness.Get<bool>(town, "grampsTalk"));
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                Assert.False(Harness.Get<bool>(town, "grampsTalk"));
                // The last help entry closes the help pages.
                foreach (bool f in h.Presses(Keys.Down, Keys.Z)) yield return f;
                Assert.False(Harness.Get<bool>(town, "help"));

                // Level up: HP with 100 EXP; then nothing without it; CP; never past level 10.
                player.EXP = 100;
                foreach (bool f in h.Presses(Keys.Down, Keys.Z, Keys.Z)) yield return f;
                // 100 EXP buys one HP level, and the EXP goes back to 0. Health is refilled to the
                // new maximum of 20, `HpLvl` and `Lvl` both become 2, and `HpNext` becomes 4, the
                // value `nextCPHP(2)` gives.
                Assert.Equal(new[] { 20, 20, 2, 2, 0, 4 }, new[] { player.MaxHealth, player.Health, player.HpLvl, player.Lvl, player.EXP, player.HpNext });
                // With 0 EXP a second press changes nothing.
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                Assert.Equal(20, player.MaxHealth);
                player.EXP = 99;
                // 99 EXP is one short, so moving to CP and confirming leaves `MaxCardPower` at 6.
                foreach (bool f in h.Presses(Keys.Down, Keys.Z)) yield return f;
                Assert.Equal(6, player.MaxCardPower);
                player.EXP = 100;
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                // From 6 to 11 is a rise of 5, the value `nextCPHP(1)` gives. `Lvl` counts HP and
                // CP levels together, so it goes from 2 to 3, and `CpNext` becomes `nextCPHP(2)` =
                // 4.
                Assert.Equal(new[] { 11, 11, 2, 3, 0, 4 }, new[] { player.MaxCardPower, player.CardPower, player.CpLvl, player.Lvl, player.EXP, player.CpNext });
                player.EXP = 100;
                player.CpLvl = 10;
                // At `CpLvl` 10 the press is refused and the 100 EXP is kept.
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                Assert.Equal(new[] { 11, 100 }, new[] { player.MaxCardPower, player.EXP });

                // `nextCPHP` used as a method group: each level maps to the value listed at the
                // same position, reaching 0 at level 10.
                Assert.Equal(new[] { 5, 4, 4, 3, 3, 2, 2, 1, 1, 0 }, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }.Select(town.nextCPHP));

                // Back out of both menus, and Leave for the map.
                foreach (bool f in h.Presses(Keys.Down, Keys.Z, Keys.Down, Keys.Down, Keys.Z)) yield return f;
                // The town menu takes input again once `x2` reaches 800.
                foreach (bool f in h.Until(() => Harness.Get<int>(town, "x2") == 800)) yield return f;
                // The fourth entry, Leave, returns to the map.
                foreach (bool f in h.Presses(Keys.Down, Keys.Down, Keys.Down, Keys.Z)) yield return f;
                foreach (bool f in h.Until(h.MapIdle)) yield return f;
            }
        }

        [Fact]
        public void TheDeckTakesCardsFromAndToTheBoxWithinItsLimits()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in h.ToMap()) yield return f;
                Player player = h.Map.thePlayer;
                // Box cards added before entering the town, so the deck screen opens with them.
                player.BoxCards.Add(h.MC.FindCard("Mech"));
                player.BoxCards.Add(h.MC.FindCard("Horn"));
                foreach (bool f in h.Enter(0)) yield return f;
                foreach (bool f in h.Until(() => Harness.Get<int>(h.Level, "x") == 50)) yield return f;
                // The second town entry opens deck management; `errorCode` below identifies which
                // limit refused a move.
                foreach (bool f in h.Presses(Keys.Down, Keys.Z)) yield return f;
                ManageDeck deck = Harness.Get<ManageDeck>(h.Level, "manageDeck");
                int Error() => Harness.Get<int>(deck, "errorCode");

                // Right turns to page 2, and Left returns to page 1 for the moves below.
                foreach (bool f in h.Press(Keys.Right)) yield return f;
                Assert.Equal(2, Harness.Get<int>(deck, "pageNum"));
                foreach (bool f in h.Press(Keys.Left)) yield return f;

                // The deck is full: a box card is refused.
                foreach (bool f in h.Presses(Keys.E, Keys.Z)) yield return f;
                Assert.Equal(3, Error());
                foreach (bool f in h.Press(Keys.Z)) yield return f;

                // A deck card (Blob) to the box; the deck of 23 cannot be left.
                foreach (bool f in h.Presses(Keys.Q, Keys.Z)) yield return f;
                Assert.Equal(23, player.Cards.Cards.Count);
                // The box lists its cards by name, Horn before Mech, not in the order Mech and
                // Horn were added.
                Assert.Equal(new[] { "Blob", "Horn", "Mech" }, player.BoxCards.ConvertAll(c => c.Name));
                foreach (bool f in h.Press(Keys.X)) yield return f;
                // X tries to leave the deck screen, and error 1 refuses with the deck at 23; the
                // next X dismisses the message.
                Assert.Equal(1, Error());
                foreach (bool f in h.Press(Keys.X)) yield return f;

                // A fourth Mech is refused; Horn joins the deck.
                foreach (bool f in h.Presses(Keys.E, Keys.Down, Keys.Down, Keys.Z)) yield return f;
                // Error 2 refuses the box's Mech because the deck already has three.
                Assert.Equal(2, Error());
                foreach (bool f in h.Presses(Keys.Z, Keys.Up, Keys.Z)) yield return f;
                Assert.Equal(24, player.Cards.Cards.Count);
                Assert.Contains(player.Cards.Cards, c => c.Name == "Horn");

                // A full box of 72 takes no more.
                for (int i = 0; i < 70; i++)
                    player.BoxCards.Add(h.MC.FindCard("Goop"));
                foreach (bool f in h.Presses(Keys.Q, Keys.Z)) yield return f;
                // Error 4 refuses a deck card because the box is at 72, and the deck keeps its 24.
                Assert.Equal(4, Error());
                Assert.Equal(24, player.Cards.Cards.Count);
                foreach (bool f in h.Press(Keys.Z)) yield return f;

                foreach (bool f in h.Press(Keys.X)) yield return f;
                // With 24 cards, X now leaves the deck screen.
                Assert.False(Harness.Get<bool>(h.Level, "manageingDeck"));
            }
        }

        [Fact]
        public void TheShopSellsForZenAndBuysBackForHalf()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                foreach (bool f in Town(h)) yield return f;
                Player player = h.Map.thePlayer;
                // The third town entry opens the shop.
                foreach (bool f in h.Presses(Keys.Down, Keys.Down, Keys.Z)) yield return f;
                Assert.True(Harness.Get<bool>(h.Level, "isShop"));

                // Suny costs 150 of the 100 Zen; Zile costs 30.
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                // A new game starts with 100 Zen, so the 150 Zen Suny is refused and nothing is
                // taken or added.
                Assert.Equal(100, player.Zen);
                Assert.Empty(player.BoxCards);
                foreach (bool f in h.Presses(Keys.Down, Keys.Down, Keys.Z)) yield return f;
                // Two Downs reach Zile: 100 − 30 = 70 Zen, and Zile lands in the box.
                Assert.Equal(70, player.Zen);
                Assert.Equal("Zile", Assert.Single(player.BoxCards).Name);

                // No room in a box of 72.
                List<Card> box = player.BoxCards;
                player.BoxCards = new List<Card>();
                for (int i = 0; i < 72; i++)
                    player.BoxCards.Add(h.MC.FindCard("Goop"));
                // With no room, the purchase of Zile is refused and the Zen stays at 70.
                foreach (bool f in h.Press(Keys.Z)) yield return f;
                Assert.Equal(70, player.Zen);
                player.BoxCards = box;

                // Zile sells back for 15.
                foreach (bool f in h.Presses(Keys.E, Keys.Z)) yield return f;
                // E switches to selling; Zile sells for half its 30, so 70 + 15 = 85, and the box
                // is empty again.
                Assert.Equal(85, player.Zen);
                Assert.Empty(player.BoxCards);

                foreach (bool f in h.Press(Keys.X)) yield return f;
                Assert.False(Harness.Get<bool>(h.Level, "isShop"));
            }
        }
    }
}
