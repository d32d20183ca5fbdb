/*
 * Runs a deck-editing screen driven by one gamepad, moving cards between the player's deck, which
 * must hold 24 cards to leave, and a box of up to 72. Each Update reads the pad and compares it
 * with the previous frame's state so that a press or release acts only once. Both views are paged
 * eight rows at a time, so the selected card is at index numSelected + (pageNum - 1) * 8. A
 * nonzero errorCode blocks all other input until A or B is released, and Draw shows the matching
 * overlay. Both lists are kept in name order through abcSort, which rebuilds them from allCards.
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
using Microsoft.Xna.Framework.Media;


namespace Sample
{
    class ManageDeck
    {
        /// <summary>
        /// Pad state from the previous controller() call. Every button test pairs it with the
        /// current state so that a held button does not act again each frame.
        /// </summary>
        GamePadState prevPad;
        PlayerIndex index;
        /// <summary>
        /// True while the deck is listed (three pages, 24 rows) and false while the box is listed
        /// (nine pages, 72 rows). It also picks which list A moves cards out of.
        /// </summary>
        bool yourDeck = true;

        /// <summary>
        /// One-based page number, while numSelected is the row 0..7 on that page. For example, page
        /// 2 with row 3 selects index 3 + 8 = 11.
        /// </summary>
        int pageNum = 1;
        int numSelected = 0;

        Player player;

        SpriteFont font;
        Texture2D[] textures;

        MonsterCards allCards;

        SoundBank soundBank;

        public Player thePlayer
        {
            get { return player; }
            set { player = value; }
        }

        bool leave = false;

        /// <summary>
        /// 0 means no message. 1 means the deck is under 24 on leaving, 2 means the deck already
        /// has three copies of that name, 3 means the deck is full, and 4 means the box is full.
        /// </summary>
        int errorCode = 0;

        public ManageDeck(PlayerIndex index, Player player, SpriteFont font, Texture2D[] textures, MonsterCards allCards, SoundBank soundBank)
        {
            this.soundBank = soundBank;
            this.index = index;
            this.player = player;
            this.font = font;
            this.textures = textures;
            this.allCards = allCards;

            // Gives the first controller() call a previous state to compare against.
            if (index == PlayerIndex.One)
                prevPad = GamePad.GetState(PlayerIndex.Three);
            else
                prevPad = GamePad.GetState(PlayerIndex.One);

            // Sorts both lists by name at the start so the paged listing opens in alphabetical
            // order.
            player.Cards.Cards = abcSort(player.Cards.Cards);
            player.BoxCards = abcSort(player.BoxCards);



        }

        public bool Leave
        {
            get { return leave; }
            set { leave = value; }
        }

        public void Update()
        {
            controller();
        }




        public void controller()
        {

            GamePadState cPad = GamePad.GetState(index);

            // While a message is shown, only a release of A or B is handled, and it just clears
            // the message. prevPad is still updated at the end, so that same release is not seen
            // again on the next frame.
            if (errorCode != 0)
            {
                if (cPad.IsButtonUp(Buttons.A) && prevPad.IsButtonDown(Buttons.A))
                {
                    errorCode = 0;
                    soundBank.PlayCue("select");
                }
                else if (cPad.IsButtonUp(Buttons.B) && prevPad.IsButtonDown(Buttons.B))
                {
                    errorCode = 0;
                    soundBank.PlayCue("select");
                }
               

               

            }
            else
            {
                // Up and down act on the press, so holding the button does not repeat. The row is
                // kept within 0..7 whatever the current page holds.
                if ((cPad.IsButtonDown(Buttons.LeftThumbstickUp) && prevPad.IsButtonUp(Buttons.LeftThumbstickUp)) || (cPad.IsButtonDown(Buttons.DPadUp) && prevPad.IsButtonUp(Buttons.DPadUp)))
                {
                    if (numSelected != 0)
                    {
                        numSelected--;
                        soundBank.PlayCue("move");
                    }
                }
                else if (cPad.IsButtonDown(Buttons.LeftThumbstickDown) && prevPad.IsButtonUp(Buttons.LeftThumbstickDown) || (cPad.IsButtonDown(Buttons.DPadDown) && prevPad.IsButtonUp(Buttons.DPadDown)))
                {
                    if (numSelected != 7)
                    {
                        numSelected++;
                        soundBank.PlayCue("move");
                    }
                }
                else if ((cPad.IsButtonUp(Buttons.LeftThumbstickRight) && prevPad.IsButtonDown(Buttons.LeftThumbstickRight) && cPad.IsButtonUp(Buttons.LeftThumbstickDown) && cPad.IsButtonUp(Buttons.LeftThumbstickUp)) || (cPad.IsButtonUp(Buttons.DPadRight) && prevPad.IsButtonDown(Buttons.DPadRight)))
                {
                    // Right was released. A stick release counts only while the stick is not also
                    // up or down, so a diagonal moves the row instead of the page. The page
                    // advances up to 3 in the deck or 9 in the box, and the row resets to the top.
                    if (yourDeck)
                    {
                        if (pageNum != 3)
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
                else if ((cPad.IsButtonUp(Buttons.LeftThumbstickLeft) && prevPad.IsButtonDown(Buttons.LeftThumbstickLeft) && cPad.IsButtonUp(Buttons.LeftThumbstickDown) && cPad.IsButtonUp(Buttons.LeftThumbstickUp)) || (cPad.IsButtonUp(Buttons.DPadLeft) && prevPad.IsButtonDown(Buttons.DPadLeft)))
                {
                    // Left follows the same release and diagonal rule and stops at page 1.
                    if (pageNum != 1)
                    {
                        pageNum--;
                        numSelected = 0;
                        soundBank.PlayCue("move");
                    }
                }

                //Switch decks/box
                else if ((cPad.IsButtonUp(Buttons.RightShoulder) && prevPad.IsButtonDown(Buttons.RightShoulder)) || (cPad.IsButtonUp(Buttons.RightTrigger) && prevPad.IsButtonDown(Buttons.RightTrigger)) || (cPad.IsButtonUp(Buttons.LeftShoulder) && prevPad.IsButtonDown(Buttons.LeftShoulder)) || (cPad.IsButtonUp(Buttons.LeftTrigger) && prevPad.IsButtonDown(Buttons.LeftTrigger)))
                {
                    // A release of either shoulder or either trigger swaps between deck and box
                    // and returns to the first row of page 1, since the old page may not exist in
                    // the other view.
                    pageNum = 1;
                    numSelected = 0;
                    yourDeck = !yourDeck;
                    soundBank.PlayCue("move");
                }
                else if (cPad.IsButtonUp(Buttons.B) && prevPad.IsButtonDown(Buttons.B))
                {
                    // Leaving needs exactly 24 cards, and on success the view is reset so the
                    // screen reopens on the deck's first row. Over 24 plays the error cue with no
                    // message, because only a short deck sets code 1.
                    if (player.Cards.Cards.Count == 24)
                    {
                        leave = true;
                        pageNum = 1;
                        numSelected = 0;
                        yourDeck = true;
                        soundBank.PlayCue("select");
                    }
                    else
                    {
                        soundBank.PlayCue("error");
                        if (player.Cards.Cards.Count < 24)
                            errorCode = 1;

                    }
                }
                else if (cPad.IsButtonUp(Buttons.A) && prevPad.IsButtonDown(Buttons.A))
                {

                    if (yourDeck)
                    {
                        // In the deck view, the selected index must hold a card and the box must
                        // have room below 72. The card is appended to the box and sorted into
                        // place after this branch.
                        if (player.Cards.Cards.Count > 0 && (numSelected + ((pageNum - 1) * 8) < player.Cards.Cards.Count) && player.BoxCards.Count < 72)
                        {
                            player.BoxCards.Add(player.Cards.Cards[numSelected + ((pageNum - 1) * 8)]);
                            player.Cards.Cards.RemoveAt(numSelected + ((pageNum - 1) * 8));
                            soundBank.PlayCue("select");
                            // If the removed card was the last one, the index now equals Count,
                            // and the row moves up one so it lands on the new last card unless it
                            // is already row 0. Example: with 10 cards, page 2 row 1 is index 9;
                            // after removal Count is 9, so the row becomes 0, which is index 8.
                            if (numSelected + ((pageNum - 1) * 8) == player.Cards.Cards.Count && numSelected != 0)
                                numSelected--;
                        }
                        else if(player.BoxCards.Count == 72)
                        {
                            // With the box full, the move is refused with message 4. An empty row
                            // with room left in the box does nothing.
                            soundBank.PlayCue("error");
                            errorCode = 4;

                        }
                    }
                    else
                    {
                        // In the box view, a card can join the deck only from a filled row and
                        // only while the deck holds fewer than 24.
                        if (player.BoxCards.Count > 0 && (numSelected + ((pageNum - 1) * 8) < player.BoxCards.Count) && player.Cards.Cards.Count < 24)
                        {
                            // Counts the deck cards whose Name matches the selected box card,
                            // which caps the deck at three copies of any name. A fourth copy is
                            // refused with message 2.
                            int used = 0;
                            for (int i = 0; i < player.Cards.Cards.Count; i++)
                            {
                                if (player.Cards.Cards[i].Name.Equals(player.BoxCards[numSelected + ((pageNum - 1) * 8)].Name))
                                    used++;
                            }
                            if (used < 3)
                            {
                                soundBank.PlayCue("select");
                                player.Cards.Cards.Add(player.BoxCards[numSelected + ((pageNum - 1) * 8)]);
                                player.BoxCards.RemoveAt(numSelected + ((pageNum - 1) * 8));
                                // Applies the same last-row adjustment as in the deck view, this
                                // time to the shrunken box.
                                if (numSelected + ((pageNum - 1) * 8) == player.BoxCards.Count && numSelected != 0)
                                    numSelected--;
                            }
                            else
                            {
                                soundBank.PlayCue("error");
                                errorCode = 2;
                            }
                        }
                        else
                        {
                            // A full deck gives message 3 only when the selected row holds a card.
                            // An empty row is ignored silently.
                            if (player.Cards.Cards.Count == 24 && numSelected + ((pageNum - 1) * 8) < player.BoxCards.Count)
                            {
                                errorCode = 3;
                                soundBank.PlayCue("error");

                            }
                        }



                    }

                    // Re-sorting runs after every A release, whether or not a card moved, so both
                    // lists stay in name order for paging.
                    player.Cards.Cards = abcSort(player.Cards.Cards);
                    player.BoxCards = abcSort(player.BoxCards);





                }

            }

            // Stored on every path, including while a message is shown, so the next frame compares
            // against this one.
            prevPad = cPad;



        }

        /// <summary>
        /// Sorts the list in place by name. The names are copied out and sorted with the default
        /// string comparison, then the list is cleared and each slot is refilled with
        /// allCards.FindCard's result for that name, one entry per original card. The same list
        /// object is returned, so callers assigning it back keep the same reference.
        /// </summary>
        public List<Card> abcSort(List<Card> c)
        {
            List<string> sorter = new List<string>();

            for (int i = 0; i < c.Count; i++)
                sorter.Add(c[i].Name);

            sorter.Sort();
            c.Clear();

            for (int i = 0; i < sorter.Count; i++)
            {
                c.Add(allCards.FindCard(sorter[i]));
            }

            return c;
        }

        /// <summary>
        /// Paints the background, the highlight bar at y = 150 + 50 * numSelected, the eight rows
        /// of the current page at y = 160 + 50 * i, and a detail panel for the selected card. Any
        /// message overlay is drawn last so it sits on top.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(textures[59], new Rectangle(0, 0, 800, 600), Color.White);
            spriteBatch.Draw(textures[60], new Rectangle(50, 150 + (50 * numSelected), 500, 50), Color.White);

            if (yourDeck)
            {
                for (int i = 0; i < 8; i++)
                {
                    // Rows past the end of the list are left blank, so a short last page shows
                    // fewer names.
                    if (player.Cards.Cards.Count > i + ((pageNum - 1) * 8))
                    {
                        spriteBatch.DrawString(font, player.Cards.Cards[i + ((pageNum - 1) * 8)].Name, new Vector2(62, 160 + (50 * i)), Color.White);

                        // Only monsters show POW and TAX columns; every other type shows dashes.
                        if (player.Cards.Cards[i + ((pageNum - 1) * 8)].CardType.Equals("Monster"))
                        {
                            spriteBatch.DrawString(font, player.Cards.Cards[i + ((pageNum - 1) * 8)].Atk.ToString(), new Vector2(290, 160 + (50 * i)), Color.White);
                            spriteBatch.DrawString(font, player.Cards.Cards[i + ((pageNum - 1) * 8)].Tax.ToString(), new Vector2(390, 160 + (50 * i)), Color.White);
                        }
                        else
                        {
                            spriteBatch.DrawString(font, "-", new Vector2(290, 160 + (50 * i)), Color.White);
                            spriteBatch.DrawString(font, "-", new Vector2(390, 160 + (50 * i)), Color.White);
                        }

                        // Shows half the card's Price using integer division, so a price of 75
                        // shows as 37 z.
                        spriteBatch.DrawString(font, player.Cards.Cards[i + ((pageNum - 1) * 8)].Price / 2 + " z", new Vector2(470, 160 + (50 * i)), Color.White);
                    }
                    
                }

                // The same bounds check as the A handler keeps an empty row from indexing past the
                // list. Heal and Tax cards reuse Atk as the amount they add.
                if (player.Cards.Cards.Count > 0 && numSelected + ((pageNum - 1) * 8) < player.Cards.Cards.Count)
                {
                    spriteBatch.Draw(player.Cards.Cards[numSelected + ((pageNum - 1) * 8)].CardTex, new Rectangle(652, 228, 50, 50), Color.White);

                    if (player.Cards.Cards[numSelected + ((pageNum - 1) * 8)].CardType.Equals("Monster"))
                    {
                        spriteBatch.DrawString(font, "POW: " + player.Cards.Cards[numSelected + ((pageNum - 1) * 8)].Atk, new Vector2(637, 279), Color.White);
                        spriteBatch.DrawString(font, "TAX: " + player.Cards.Cards[numSelected + ((pageNum - 1) * 8)].Tax, new Vector2(637, 306), Color.White);

                    }
                    else if (player.Cards.Cards[numSelected + ((pageNum - 1) * 8)].CardType.Equals("Heal"))
                    {
                        spriteBatch.DrawString(font, "HP: +" + player.Cards.Cards[numSelected + ((pageNum - 1) * 8)].Atk, new Vector2(637, 279), Color.White);
                    }
                    else if (player.Cards.Cards[numSelected + ((pageNum - 1) * 8)].CardType.Equals("Tax"))
                    {
                        spriteBatch.DrawString(font, "CP: +" + player.Cards.Cards[numSelected + ((pageNum - 1) * 8)].Atk, new Vector2(634, 279), Color.White);
                    }
                }

                // The cursor icon sits at x 550, 8 pixels below the top edge of the highlight bar.
                spriteBatch.Draw(textures[14], new Rectangle(550, 158 + (50 * numSelected), 41, 34), Color.White);
                spriteBatch.DrawString(font, player.Cards.Cards.Count.ToString() + " Cards", new Vector2(618, 435), Color.White);
                // The page total is fixed at 3 for the deck, matching the page limit in
                // controller().
                spriteBatch.DrawString(font, pageNum.ToString() + " of 3", new Vector2(290, 62), Color.White);
                spriteBatch.DrawString(font, "Deck", new Vector2(195, 57), Color.White);
                spriteBatch.DrawString(font, "Remove", new Vector2(598, 54), Color.White);
                spriteBatch.DrawString(font, "Box", new Vector2(598, 88), Color.White);
                spriteBatch.DrawString(font, "Move/Change", new Vector2(602, 122), Color.White);
                spriteBatch.DrawString(font, "Page", new Vector2(702, 142), Color.White);

            }
            else
            {
                // The box view repeats the deck layout against BoxCards, with a page total of 9.
                for (int i = 0; i < 8; i++)
                {
                    if (player.BoxCards.Count > i + ((pageNum - 1) * 8))
                    {
                        spriteBatch.DrawString(font, player.BoxCards[i + ((pageNum - 1) * 8)].Name, new Vector2(62, 160 + (50 * i)), Color.White);

                        if (player.BoxCards[i + ((pageNum - 1) * 8)].CardType.Equals("Monster"))
                        {
                            spriteBatch.DrawString(font, player.BoxCards[i + ((pageNum - 1) * 8)].Atk.ToString(), new Vector2(290, 160 + (50 * i)), Color.White);
                            spriteBatch.DrawString(font, player.BoxCards[i + ((pageNum - 1) * 8)].Tax.ToString(), new Vector2(390, 160 + (50 * i)), Color.White);
                        }
                        else
                        {
                            spriteBatch.DrawString(font, "-", new Vector2(290, 160 + (50 * i)), Color.White);
                            spriteBatch.DrawString(font, "-", new Vector2(390, 160 + (50 * i)), Color.White);
                        }

                        spriteBatch.DrawString(font, player.BoxCards[i + ((pageNum - 1) * 8)].Price / 2 + " z", new Vector2(470, 160 + (50 * i)), Color.White);
                    }
                }

                if (player.BoxCards.Count > 0 && numSelected + ((pageNum - 1) * 8) < player.BoxCards.Count)
                {
                    spriteBatch.Draw(player.BoxCards[numSelected + ((pageNum - 1) * 8)].CardTex, new Rectangle(652, 228, 50, 50), Color.White);

                    if (player.BoxCards[numSelected + ((pageNum - 1) * 8)].CardType.Equals("Monster"))
                    {
                        spriteBatch.DrawString(font, "POW: " + player.BoxCards[numSelected + ((pageNum - 1) * 8)].Atk, new Vector2(637, 279), Color.White);
                        spriteBatch.DrawString(font, "TAX: " + player.BoxCards[numSelected + ((pageNum - 1) * 8)].Tax, new Vector2(637, 306), Color.White);

                    }
                    else if (player.BoxCards[numSelected + ((pageNum - 1) * 8)].CardType.Equals("Heal"))
                    {
                        spriteBatch.DrawString(font, "HP: +" + player.BoxCards[numSelected + ((pageNum - 1) * 8)].Atk, new Vector2(637, 279), Color.White);
                    }
                    else if (player.BoxCards[numSelected + ((pageNum - 1) * 8)].CardType.Equals("Tax"))
                    {
                        spriteBatch.DrawString(font, "CP: +" + player.BoxCards[numSelected + ((pageNum - 1) * 8)].Atk, new Vector2(634, 279), Color.White);
                    }
                }

                spriteBatch.Draw(textures[14], new Rectangle(550, 158 + (50 * numSelected), 41, 34), Color.White);
                spriteBatch.DrawString(font, player.BoxCards.Count.ToString() + " Cards", new Vector2(618, 435), Color.White);
                spriteBatch.DrawString(font, pageNum.ToString() + " of 9", new Vector2(290, 62), Color.White);
                spriteBatch.DrawString(font, "Box", new Vector2(195, 57), Color.White);
                spriteBatch.DrawString(font, "Add", new Vector2(598, 54), Color.White);
                spriteBatch.DrawString(font, "Deck", new Vector2(598, 88), Color.White);
                spriteBatch.DrawString(font, "Move/Change", new Vector2(602, 122), Color.White);
                spriteBatch.DrawString(font, "Page", new Vector2(702, 142), Color.White);

            }

            // Codes 1 to 4 map to textures 100, 101, 102 and 105 in that order, drawn in a centred
            // 310x175 box.
            if (errorCode == 1)
                spriteBatch.Draw(textures[100], new Rectangle(245, 200, 310, 175), Color.White);
            else if (errorCode == 2)
                spriteBatch.Draw(textures[101], new Rectangle(245, 200, 310, 175), Color.White);
            else if (errorCode == 3)
                spriteBatch.Draw(textures[102], new Rectangle(245, 200, 310, 175), Color.White);
            else if (errorCode == 4)
                spriteBatch.Draw(textures[105], new Rectangle(245, 200, 310, 175), Color.White);

        }


    }
}
