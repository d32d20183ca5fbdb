/*
 * Runs a gamepad-driven card shop screen with two views: a fixed stock of cards to buy, and the
 * player's box of owned cards to sell. The constructor sorts the player's lists by name and fills
 * the stock through MonsterCards.FindCard from one of three name lists. Update calls controller
 * once per frame; controller compares the current pad state with last frame's to detect presses
 * and releases, then moves the cursor, pages, switches views, or buys and sells by changing the
 * player's Zen and BoxCards. Draw renders the view chosen by yourDeck using the same pageNum and
 * numSelected, and Leave turns true once B is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
namespace Sample
{
    /// <summary>
    /// One player's shop session. All cursor and view state lives in the fields below and persists
    /// between frames until controller changes it.
    /// </summary>
    class Shop
    {
        /// <summary>
        /// Pad state from the previous controller call, used for edge detection. It is replaced at
        /// the end of every call; without that, a held button would count as a new press every
        /// frame.
        /// </summary>
        GamePadState prevPad;
        /// <summary>
        /// The controller whose input drives this shop.
        /// </summary>
        PlayerIndex index;
        /// <summary>
        /// The player whose Zen, Cards and BoxCards the shop reads and changes in place.
        /// </summary>
        Player player;
        SpriteFont font;
        /// <summary>
        /// Shared texture table. Draw uses slot 59 for the background, 60 for the row highlight
        /// bar, and 14 for the selector beside the chosen row.
        /// </summary>
        Texture2D[] textures;
        /// <summary>
        /// Catalogue used both to build the stock and to rebuild lists in abcSort.
        /// </summary>
        MonsterCards allCards;
        /// <summary>
        /// Source of the "move", "select", "collectCard" and "error" cues.
        /// </summary>
        SoundBank soundBank;

        /// <summary>
        /// Lets the player be read or swapped; ShopCards stays as the constructor built it.
        /// </summary>
        public Player thePlayer
        {
            get { return player; }
            set { player = value; }
        }

        /// <summary>
        /// True shows the stock (buy mode); false shows the player's box (sell mode).
        /// </summary>
        bool yourDeck = true;
        /// <summary>
        /// One-based page number. Each page covers eight entries, so the first entry on page p is
        /// at index (p - 1) * 8.
        /// </summary>
        int pageNum = 1;
        /// <summary>
        /// Row on the current page, kept between 0 and 7 by the up/down handling.
        /// </summary>
        int numSelected = 0;
        /// <summary>
        /// Raised when B is released.
        /// </summary>
        bool leave = false;

        public Shop(PlayerIndex index, Player player, SpriteFont font, 
                    Texture2D[] textures, MonsterCards allCards, bool isCastle,
                    int cardListNum, SoundBank soundBank)
        {
            this.soundBank = soundBank;
            this.index = index;
            this.player = player;
            this.font = font;
            this.textures = textures;
            this.allCards = allCards;
            if (index == PlayerIndex.One)
                prevPad = GamePad.GetState(PlayerIndex.Three);
            else
                prevPad = GamePad.GetState(PlayerIndex.One);

            // Sorting both of the player's lists on entry means the box view starts in
            // alphabetical order. abcSort also replaces each card with a fresh one from the
            // catalogue.
            player.Cards.Cards = abcSort(player.Cards.Cards);
            player.BoxCards = abcSort(player.BoxCards);
            List<string> names = new List<string>();
            // Castle shops pick between two stock lists by cardListNum, and non-castle shops
            // ignore cardListNum. A castle shop with any value other than 0 or 1 leaves names
            // empty, giving an empty stock where every buy attempt plays "error".
            if (isCastle)
            {
                if (cardListNum == 0)
                {
                    names.Add("Waer");
                    names.Add("Wiz");
                    names.Add("Spin");
                    names.Add("Gold");
                    names.Add("Web");
                    names.Add("Sting");
                    names.Add("Poof");
                    names.Add("Tiny");
                }
                else if (cardListNum == 1)
                {
                    names.Add("Tiny");
                    names.Add("Storm");
                    names.Add("Wing");
                    names.Add("Red Sting");
                    names.Add("Pixy");
                    names.Add("Zom");
                    names.Add("Mok");
                    names.Add("Uni");
                }
            }
            else
            {
                names.Add("Suny");
                names.Add("Gorf");
                names.Add("Zile");
                names.Add("OctaG");
                names.Add("Bot");
                names.Add("Ponchy");
                names.Add("Ratle");
                names.Add("Grizz");
            }
            // Each name becomes a new Card from the catalogue. Each list holds eight names, which
            // fills one page; this matches the "of 1" page count Draw shows for the stock.
            for (int i = 0; i < names.Count; i++)
            {
                ShopCards.Add(allCards.FindCard(names[i]));
            }
        }

        /// <summary>
        /// Field initialisers run before the constructor body, so this list already exists when the
        /// constructor adds to it.
        /// </summary>
        List<Card> ShopCards = new List<Card>();

        /// <summary>
        /// Lets the owner read the exit flag and reset it.
        /// </summary>
        public bool Leave
        {
            get { return leave; }
            set { leave = value; }
        }

        /// <summary>
        /// Per-frame entry point; all input handling happens in controller.
        /// </summary>
        public void Update()
        {
            controller();
        }

        /// <summary>
        /// Handles at most one action per frame, because the if/else chain stops at the first
        /// match; for example, an up press and an A release on the same frame only move the cursor.
        /// Up and down react when a button goes down, while every other action reacts when its
        /// button comes back up.
        /// </summary>
        public void controller()
        {
            GamePadState pad = GamePad.GetState(index);

            if (pad.IsButtonDown(Buttons.DPadUp) && prevPad.IsButtonUp(Buttons.DPadUp) ||
                pad.IsButtonDown(Buttons.LeftThumbstickUp) && prevPad.IsButtonUp(Buttons.LeftThumbstickUp))
            {
                // Row 0 is the top; the "move" cue plays only when the cursor actually moves.
                if (numSelected != 0)
                {
                    numSelected--;
                    soundBank.PlayCue("move");
                }
            }
            else if (pad.IsButtonDown(Buttons.DPadDown) && prevPad.IsButtonUp(Buttons.DPadDown) ||
                    pad.IsButtonDown(Buttons.LeftThumbstickDown) && prevPad.IsButtonUp(Buttons.LeftThumbstickDown))
            {
                // Row 7 is the last of the eight rows on a page.
                if (numSelected != 7)
                {
                    numSelected++;
                    soundBank.PlayCue("move");
                }
            }
            else if ((pad.IsButtonUp(Buttons.LeftThumbstickRight) && prevPad.IsButtonDown(Buttons.LeftThumbstickRight) &&
                    pad.IsButtonUp(Buttons.LeftThumbstickDown) && pad.IsButtonUp(Buttons.LeftThumbstickUp)) ||
                    pad.IsButtonUp(Buttons.DPadRight) && prevPad.IsButtonDown(Buttons.DPadRight))
            {
                // A release of the stick to the right counts only when the stick is not also up or
                // down, so a diagonal release is ignored; D-pad right needs only its own release.
                // Box mode stops at page 9, and nine pages of eight rows hold 72 cards, the same
                // cap the buy branch enforces.
                if (yourDeck)
                {
                    if (pageNum != 1)
                    {
                        pageNum++;
                        numSelected = 0;
                        soundBank.PlayCue("move");
                    }
                }
                else
                {
                    if (pageNum != 9)
                    {
                        pageNum++;
                        numSelected = 0;
                        soundBank.PlayCue("move");
                    }
                }
            }
            else if ((pad.IsButtonUp(Buttons.LeftThumbstickLeft) && prevPad.IsButtonDown(Buttons.LeftThumbstickLeft) &&
                    pad.IsButtonUp(Buttons.LeftThumbstickDown) && pad.IsButtonUp(Buttons.LeftThumbstickUp)) ||
                    pad.IsButtonUp(Buttons.DPadLeft) && prevPad.IsButtonDown(Buttons.DPadLeft))
            {
                // Page 1 is the lower limit in both views, and changing page puts the cursor back
                // on row 0.
                if (pageNum != 1)
                {
                    pageNum--;
                    numSelected = 0;
                    soundBank.PlayCue("move");
                }
            }
            else if ((pad.IsButtonUp(Buttons.RightShoulder) && prevPad.IsButtonDown(Buttons.RightShoulder) ||
                    pad.IsButtonUp(Buttons.RightTrigger) && prevPad.IsButtonDown(Buttons.RightTrigger)) ||
                    pad.IsButtonUp(Buttons.LeftShoulder) && prevPad.IsButtonDown(Buttons.LeftShoulder) ||
                    pad.IsButtonUp(Buttons.LeftTrigger) && prevPad.IsButtonDown(Buttons.LeftTrigger))
            {
                // A shoulder or trigger release switches between the stock and the box and opens
                // the new view at page 1, row 0.
                pageNum = 1;
                numSelected = 0;
                yourDeck = !yourDeck;
                soundBank.PlayCue("move");
            }
            else if (pad.IsButtonUp(Buttons.B) && prevPad.IsButtonDown(Buttons.B))
            {
                // Resets to the stock's first page before raising leave, so the next visit opens
                // in buy mode at the top.
                pageNum = 1;
                numSelected = 0;
                yourDeck = true;
                leave = true;
                soundBank.PlayCue("select");
            }
            else if (pad.IsButtonUp(Buttons.A) && prevPad.IsButtonDown(Buttons.A))
            {
                // The selected entry's flat index is numSelected + (pageNum - 1) * 8; for example,
                // row 3 on page 2 is 3 + 8 = 11.
                if (yourDeck)
                {
                    // A purchase needs a non-empty stock, a selection inside it, Zen of at least
                    // the card's price, and fewer than 72 cards in the box. If any check fails,
                    // "error" plays and nothing changes.
                    if (ShopCards.Count > 0 && numSelected + ((pageNum - 1) * 8) < ShopCards.Count
                        && player.Zen >= ShopCards[numSelected].Price && player.BoxCards.Count < 72)
                    {
                        player.Zen -= ShopCards[numSelected].Price;
                        // The stock keeps its entry, so the same card can be bought repeatedly.
                        // The box holds that same Card object until abcSort below rebuilds the box
                        // with fresh instances.
                        player.BoxCards.Add(ShopCards[numSelected + ((pageNum - 1) * 8)]);
                        soundBank.PlayCue("collectCard");
                        if (numSelected + ((pageNum - 1) * 8) == ShopCards.Count && numSelected != 0)
                            numSelected--;
                    }
                    else
                        soundBank.PlayCue("error");
                }
                else
                {
                    if (player.BoxCards.Count > 0
                        && numSelected + ((pageNum - 1) * 8) < player.BoxCards.Count)
                    {
                        // Selling refunds half the price by integer division; a price of 75
                        // returns 37 Zen, which is the value the box view lists.
                        player.Zen += player.BoxCards[numSelected + ((pageNum - 1) * 8)].Price / 2;
                        player.BoxCards.RemoveAt(numSelected + ((pageNum - 1) * 8));
                        soundBank.PlayCue("select");
                        // After a removal, if the cursor now points one past the last card, it
                        // steps up a row. Example: with 5 cards and row 4 chosen on page 1, the
                        // sale leaves 4 cards, index 4 equals the count, and numSelected becomes
                        // 3.
                        if (numSelected + ((pageNum - 1) * 8) == player.BoxCards.Count && numSelected != 0)
                            numSelected--;
                    }
                    else
                        soundBank.PlayCue("error");
                }
                // Runs after every A release, including failed ones, so a bought card appended at
                // the end is moved to its alphabetical place.
                player.Cards.Cards = abcSort(player.Cards.Cards);
                player.BoxCards = abcSort(player.BoxCards);
            }
            // Runs on every path, so the next frame treats this frame's buttons as the previous
            // state.
            prevPad = pad;
        }

        /// <summary>
        /// Sorts a card list by name in place. It copies the names out, sorts them with
        /// List&lt;string&gt;.Sort's default string comparison, clears the list, and turns each
        /// name back into a new Card through FindCard. The same list object is returned, so
        /// assigning the result back changes no references. A card whose Name matches no FindCard
        /// key comes back as Zom, and an empty list stays empty.
        /// </summary>
        public List<Card> abcSort(List<Card> tempDeck)
        {
            List<string> sort = new List<string>();
            for (int i = 0; i < tempDeck.Count; i++)
                sort.Add(tempDeck[i].Name);
            sort.Sort();
            tempDeck.Clear();
            for (int i = 0; i < sort.Count; i++)
            {
                tempDeck.Add(allCards.FindCard(sort[i]));
            }
            return tempDeck;
        }

        /// <summary>
        /// Draws one of two matching layouts, chosen by yourDeck. Rows are 50 pixels apart: the
        /// highlight bar sits at y = 150 + numSelected * 50, and each row's text is 10 pixels
        /// lower, so row 2 puts the bar at 250 and its text at 260.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            //Background
            spriteBatch.Draw(
                    textures[59],
                    new Rectangle(
                         0,
                         0,
                         800, 600),
                         Color.White
                    );
            //CP Bar
            spriteBatch.Draw(textures[60],
                new Rectangle(50
                + 0, (150
                    + (numSelected * 50)), 500, 50),
                Color.White);
            // Stock view: up to eight rows from the current page, followed by a detail panel for
            // the selected card.
            if (yourDeck)
            {
                for (int i = 0; i < 8; i++)
                {
                    // Row slots past the end of the stock are skipped, so a short page leaves
                    // blank rows.
                    if (ShopCards.Count > i + ((pageNum - 1) * 8))
                    {
                        //NameText
                        spriteBatch.DrawString(font,
                            ShopCards[i + ((pageNum - 1) * 8)].Name, new Vector2(62, (160
                                + (i * 50))), Color.White);
                        // Only "Monster" cards show Atk and Tax in the columns; "Tax" and "Heal"
                        // cards show dashes there instead.
                        if (ShopCards[i + ((pageNum - 1) * 8)].CardType.Equals("Monster"))
                        {
                            //AttackText
                            spriteBatch.DrawString(font,
                                ShopCards[i + ((pageNum - 1) * 8)].Atk.ToString(),
                                new Vector2(290, (160 + (i * 50))
                                    ), Color.White);
                            //TaxText
                            spriteBatch.DrawString(font,
                                ShopCards[i + ((pageNum - 1) * 8)].Tax.ToString(),
                                new Vector2(390, (160 + (i * 50))
                                    ), Color.White);
                        }
                        else
                        {
                            //AttackText
                            spriteBatch.DrawString(font, "-",
                                    new Vector2(290, (160
                                        + (i * 50))
                                        ), Color.White);
                            //TaxText
                            spriteBatch.DrawString(font, "-",
                                    new Vector2(390,
                                        (160 + (i * 50))
                                        ), Color.White);
                        }
                        //Value
                        spriteBatch.DrawString(font,
                            (ShopCards[i + ((pageNum - 1) * 8)].Price).ToString() + " z",
                            new Vector2(470, (160 + (i * 50))),
                            Color.White);
                    }
                }
                // The detail panel is drawn only when the cursor row holds a card, using the same
                // flat index as the buy branch.
                if (ShopCards.Count > 0 &&
                    numSelected + ((pageNum - 1) * 8) < ShopCards.Count)
                {
                    //BigCard
                    spriteBatch.Draw(
                        ShopCards[numSelected + ((pageNum - 1) * 8)].CardTex,
                        new Rectangle(
                            652,
                            228,
                            50, 50),
                        Color.White);
                    // The panel's labels depend on CardType: Monster shows POW and TAX, Heal shows
                    // Atk as "HP: +", and Tax shows Atk as "CP: +". Any other type shows only the
                    // card texture.
                    if (ShopCards[numSelected + ((pageNum - 1) * 8)].CardType.Equals("Monster"))
                    {
                        //POW
                        spriteBatch.DrawString(font,
                            "POW: " + ShopCards[numSelected + ((pageNum - 1) * 8)].Atk.ToString(),
                            new Vector2(637, 279), Color.White);
                        //TAX
                        spriteBatch.DrawString(font,
                            "TAX: " + ShopCards[numSelected + ((pageNum - 1) * 8)].Tax.ToString(),
                            new Vector2(637, 306), Color.White);
                    }
                    else if (ShopCards[numSelected + ((pageNum - 1) * 8)].CardType.Equals("Heal"))
                    {
                        //POW
                        spriteBatch.DrawString(font,
                            "HP: +" + ShopCards[numSelected + ((pageNum - 1) * 8)].Atk.ToString(),
                            new Vector2(637, 279), Color.White);
                    }
                    else if (ShopCards[numSelected + ((pageNum - 1) * 8)].CardType.Equals("Tax"))
                    {
                        //POW
                        spriteBatch.DrawString(font,
                            "CP: +" + ShopCards[numSelected + ((pageNum - 1) * 8)].Atk.ToString(),
                            new Vector2(634, 279), Color.White);
                    }
                }
                //Selctor
                spriteBatch.Draw(
                    textures[14],
                    new Rectangle(
                        550 + 0,
                        158 + (numSelected * 50),
                        41, 34
                        ),
                        Color.White);
                // The current Zen is drawn in both views, so a buy or sale shows its effect on the
                // same frame.
                spriteBatch.DrawString(font, player.Zen.ToString() + " z", new Vector2(618, 435), Color.White);
                // The stock's page count is fixed text, matching the single page of eight entries
                // the constructor fills.
                spriteBatch.DrawString(font, pageNum.ToString() + " of 1",
                    new Vector2(290, 62), Color.White);
                spriteBatch.DrawString(font, "Shop", new Vector2(195, 57), Color.White);
                spriteBatch.DrawString(font, "Buy", new Vector2(550 + 48, 54), Color.White);
                spriteBatch.DrawString(font, "Box", new Vector2(550 + 48, 54 + 34), Color.White);
                spriteBatch.DrawString(font, "Move/Change", new Vector2(550 + 52, 54 + (2 * 34)), Color.White);
                spriteBatch.DrawString(font, "Page", new Vector2(550 + 152, 142), Color.White);
            }
            else
            {
                // The box view mirrors the stock layout but lists the player's BoxCards.
                for (int i = 0; i < 8; i++)
                {
                    // Rows past the end of the box stay blank. The value column shows Price / 2,
                    // the amount a sale pays.
                    if (player.BoxCards.Count > i + ((pageNum - 1) * 8))
                    {
                        //NameText
                        spriteBatch.DrawString(font,
                            player.BoxCards[i + ((pageNum - 1) * 8)].Name, new Vector2(62, (160
                                + (i * 50))), Color.White);
                        if (player.BoxCards[i + ((pageNum - 1) * 8)].CardType.Equals("Monster"))
                        {
                            //AttackText
                            spriteBatch.DrawString(font,
                                player.BoxCards[i + ((pageNum - 1) * 8)].Atk.ToString(),
                                new Vector2(290, (160 + (i * 50))
                                    ), Color.White);
                            //TaxText
                            spriteBatch.DrawString(font,
                                player.BoxCards[i + ((pageNum - 1) * 8)].Tax.ToString(),
                                new Vector2(390, (160 + (i * 50))
                                    ), Color.White);
                        }
                        else
                        {
                            //AttackText
                            spriteBatch.DrawString(font, "-",
                                    new Vector2(290, (160
                                        + (i * 50))
                                        ), Color.White);
                            //TaxText
                            spriteBatch.DrawString(font, "-",
                                    new Vector2(390,
                                        (160 + (i * 50))
                                        ), Color.White);
                        }
                        //Value
                        spriteBatch.DrawString(font,
                            (player.BoxCards[i + ((pageNum - 1) * 8)].Price / 2).ToString() + " z",
                            new Vector2(470, (160 + (i * 50))),
                            Color.White);
                    }
                }
                // Same guard as the stock panel, so an empty box, or a cursor below the last card,
                // draws no panel.
                if (player.BoxCards.Count > 0 &&
                    numSelected + ((pageNum - 1) * 8) < player.BoxCards.Count)
                {
                    //BigCard
                    spriteBatch.Draw(
                        player.BoxCards[numSelected + ((pageNum - 1) * 8)].CardTex,
                        new Rectangle(
                            652,
                            228,
                            50, 50),
                        Color.White);
                    if (player.BoxCards[numSelected + ((pageNum - 1) * 8)].CardType.Equals("Monster"))
                    {
                        //POW
                        spriteBatch.DrawString(font,
                            "POW: " + player.BoxCards[numSelected + ((pageNum - 1) * 8)].Atk.ToString(),
                            new Vector2(637, 279), Color.White);
                        //TAX
                        spriteBatch.DrawString(font,
                            "TAX: " + player.BoxCards[numSelected + ((pageNum - 1) * 8)].Tax.ToString(),
                            new Vector2(637, 306), Color.White);
                    }
                    else if (player.BoxCards[numSelected + ((pageNum - 1) * 8)].CardType.Equals("Heal"))
                    {
                        //POW
                        spriteBatch.DrawString(font,
                            "HP: +" + player.BoxCards[numSelected + ((pageNum - 1) * 8)].Atk.ToString(),
                            new Vector2(637, 279), Color.White);
                    }
                    else if (player.BoxCards[numSelected + ((pageNum - 1) * 8)].CardType.Equals("Tax"))
                    {
                        //POW
                        spriteBatch.DrawString(font,
                            "CP: +" + player.BoxCards[numSelected + ((pageNum - 1) * 8)].Atk.ToString(),
                            new Vector2(634, 279), Color.White);
                    }
                }
                //Selctor
                spriteBatch.Draw(
                    textures[14],
                    new Rectangle(
                        550 + 0,
                        158 + (numSelected * 50),
                        41, 34
                        ),
                        Color.White);
                spriteBatch.DrawString(font, player.Zen.ToString() + " z", new Vector2(618, 435), Color.White);
                // Nine pages, the most that the 72-card box can fill.
                spriteBatch.DrawString(font, pageNum.ToString() + " of 9",
                    new Vector2(290, 62), Color.White);
                spriteBatch.DrawString(font, "Box", new Vector2(195, 57), Color.White);
                spriteBatch.DrawString(font, "Sell", new Vector2(550 + 48, 54), Color.White);
                spriteBatch.DrawString(font, "Shop", new Vector2(550 + 48, 54 + 34), Color.White);
                spriteBatch.DrawString(font, "Move/Change", new Vector2(550 + 52, 54 + (2 * 34)), Color.White);
                spriteBatch.DrawString(font, "Page", new Vector2(550 + 152, 142), Color.White);
            }
        }
    }
}
