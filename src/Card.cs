/*
 * Holds one card's two textures, stats and type string, and draws the card with XNA's SpriteBatch.
 * The first Draw places the card in a numbered slot of a row and animates its height by changing
 * the stored y on every call, so it has to be called each frame for the card to move. The second
 * Draw puts the card at a given position with no animation. Both draw the stat text black when CP
 * covers the tax and in the transparency gray otherwise.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace Sample
{
    class Card
    {

        /// <summary>
        /// tex is drawn as the 115x158 card frame and cardTex as the 50x50 picture inside it.
        /// </summary>
        Texture2D tex, cardTex;
        string name;
        /// <summary>
        /// Shown as POW on Monster cards and as the amount gained on Tax and Heal cards.
        /// </summary>
        int atk;
        /// <summary>
        /// Compared with the CP passed to Draw to pick the text color, and shown as TAX on Monster
        /// cards.
        /// </summary>
        int tax;
        string cardType;
        /// <summary>
        /// Only exposed through Health; neither Draw reads it.
        /// </summary>
        int HP;
        SpriteFont font;
        int price;

        /// <summary>
        /// Starting at 600, an unselected card moves up the screen 5 pixels per first-Draw call and
        /// reaches 450 after 30 calls.
        /// </summary>
        int y = 600;
        /// <summary>
        /// Added to every position in the first Draw to shift the whole card; the second Draw
        /// ignores both modifiers.
        /// </summary>
        int xModifier = 0;
        int yModifier = 0;

        public Card(Texture2D tex, Texture2D cardTex, string name, int tax, int atk, string cardType, int HP, SpriteFont font, int price)
        {
            this.tex = tex;
            this.cardTex = cardTex;
            this.name = name;
            this.atk = atk;
            this.tax = tax;
            this.cardType = cardType;
            this.HP = HP;
            this.font = font;
            this.price = price;
        }

        public Texture2D Tex
        {
            get { return tex; }
        }

        public SpriteFont Font
        {
            get { return font; }
        }

        public Texture2D CardTex
        {
            get { return cardTex; }
        }

        public String Name
        {
            get { return name; }
        }

        public int Health
        {
            get { return HP; }
        }

        public int Y
        {
            get { return y; }
            set { y = value; }
        }

        public int YModifier
        {
            get { return yModifier; }
            set { yModifier = value; }
        }

        public int XModifier
        {
            get { return xModifier; }
            set { xModifier = value; }
        }

        public int Atk
        {
            get { return atk; }
        }

        public int Tax
        {
            get { return tax; }
        }

        public int Price
        {
            get { return price; }
        }

        public String CardType
        {
            get { return cardType; }
        }

        /// <summary>
        /// cardNum is this card's slot, 125 pixels wide starting at x 90, and selected is the slot
        /// of the selected card. timer and transparency are value parameters, so the changes below
        /// last only for this call.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, int cardNum, int selected, int timer, int transparency, int CP)
        {
            if (selected == cardNum)
            {
                // y moves in steps of 5, so it stops at 400 only when its distance from 400 is a
                // multiple of 5; this holds for the 600 and 450 values the class sets itself.
                if (y != 400)
                {
                    y -= 5;
                }
            }
            else
            {
                // An unselected card settles back at 450 from either side. For example, from 400
                // it takes 10 calls of +5 to get there.
                if (y != 450 && y < 451)
                {
                    y += 5;
                }
                else if(y > 450)
                {
                    y -= 5;
                }
            }

            // Only the part of timer above 50 lifts the card, by 5 pixels per unit. For example,
            // timer 60 leaves 10, which draws the card 50 pixels higher.
            if (timer < 50)
            {
                timer = 0;
            }
            else
            {
                timer -= 50;
            }

            // Cards that are not selected get no lift and are drawn at full opacity, whatever was
            // passed in.
            if (selected != cardNum)
            {
                transparency = 255;
                timer = 0;
            }

            // Every color channel gets the same value, so a lower transparency dims the whole card
            // evenly.
            spriteBatch.Draw(tex, new Rectangle
                (
                xModifier + 90 + cardNum * 125,
                yModifier + y - timer * 5,
                115,
                158),
                new Color(transparency,transparency,transparency, transparency)
                );

            // The picture is inset 33 pixels right and 29 pixels down inside the frame, and
            // follows the frame's lift.
            spriteBatch.Draw(cardTex, new Rectangle
                (
                xModifier + 33 + 90 + cardNum * 125,
                yModifier + 29 + y - timer * 5,
                50,
                50),
                new Color(transparency,transparency,transparency, transparency)
                );

            // Place and Options cards show no text. Other types besides Monster, Tax and Heal show
            // none either.
            if (!cardType.Equals("Place") && !cardType.Equals("Options"))
            {
                // A card the player can afford (CP >= tax) gets black text. Otherwise the text
                // uses the transparency gray, which is white at 255.
                if (CP >= tax)
                {
                    if (cardType.Equals("Monster"))
                    {
                        spriteBatch.DrawString(font, "POW: " + atk, new Vector2(xModifier + 78 + (cardNum * 125) + 30, yModifier + y + 80 - (timer * 5)), new Color(0, 0, 0, transparency));
                        spriteBatch.DrawString(font, "TAX: " + tax, new Vector2(xModifier + 78 + (cardNum * 125) + 30, yModifier + y + 107 - (timer * 5)), new Color(0, 0, 0, transparency));
                    }
                    else if (cardType.Equals("Tax"))
                    {
                        spriteBatch.DrawString(font, "CP: +" + atk, new Vector2(xModifier + 78 + (cardNum * 125) + 30, yModifier + y + 80 - (timer * 5)), new Color(0, 0, 0, transparency));
                    }
                    else if (cardType.Equals("Heal"))
                    {
                        spriteBatch.DrawString(font, "HP: +" + atk, new Vector2(xModifier + 78 + (cardNum * 125) + 30, yModifier + y + 80 - (timer * 5)), new Color(0, 0, 0, transparency));
                    }

                }
                else
                {
                    if (cardType.Equals("Monster"))
                    {
                        spriteBatch.DrawString(font, "POW: " + atk, new Vector2(xModifier + 78 + (cardNum * 125) + 30, yModifier + y + 80 - (timer * 5)), new Color(transparency, transparency, transparency, transparency));
                        spriteBatch.DrawString(font, "TAX: " + tax, new Vector2(xModifier + 78 + (cardNum * 125) + 30, yModifier + y + 107 - (timer * 5)), new Color(transparency, transparency, transparency, transparency));
                    }
                    else if (cardType.Equals("Tax"))
                    {
                        spriteBatch.DrawString(font, "CP: +" + atk, new Vector2(xModifier + 78 + (cardNum * 125) + 30, yModifier + y + 80 - (timer * 5)), new Color(transparency, transparency, transparency, transparency));
                    }
                    else if (cardType.Equals("Heal"))
                    {
                        spriteBatch.DrawString(font, "HP: +" + atk, new Vector2(xModifier + 78 + (cardNum * 125) + 30, yModifier + y + 80 - (timer * 5)), new Color(transparency, transparency, transparency, transparency));
                    }
                }
            }
        }

        /// <summary>
        /// Draws at x2 + 90 and y2 without touching y, the modifiers or any timer lift. Only
        /// Monster cards get text here.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, int transparency, int CP, int y2, int x2)
        {
            spriteBatch.Draw(tex, new Rectangle
                (
                x2 + 90,
                y2,
                115,
                158),
                new Color(transparency,transparency,transparency, transparency)
                );

            spriteBatch.Draw(cardTex, new Rectangle
                (
                x2 + 33 + 90,
                y2 + 29,
                50,
                50),
                new Color(transparency,transparency,transparency, transparency)
                );

            if (CP >= tax)
            {
                if (cardType.Equals("Monster"))
                {
                    spriteBatch.DrawString(font, "POW: " + atk, new Vector2(x2 + 78 + 30, y2 + 80), new Color(0, 0, 0, transparency));
                    spriteBatch.DrawString(font, "TAX: " + tax, new Vector2(x2 + 78 + 30, y2 + 107), new Color(0, 0, 0, transparency));
                }
            }
            else
            {
                if (cardType.Equals("Monster"))
                {
                    spriteBatch.DrawString(font, "POW: " + atk, new Vector2(x2 + 78 + 30, y2 + 80), new Color(transparency, transparency, transparency, transparency));
                    spriteBatch.DrawString(font, "TAX: " + tax, new Vector2(x2 + 78 + 30, y2 + 107), new Color(transparency, transparency, transparency, transparency));
                }
            }
        }
    }
}
