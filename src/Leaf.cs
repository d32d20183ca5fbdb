/*
 * Falling leaf with a random colour that sways left and right along a fixed, repeating path until
 * Jumpy marks it as having hit the ground. The constructor picks one of four colours, each owning
 * four consecutive textures, and stores a colour code of 0, 2, 4 or 6 for Jumpy to compare with
 * its button code. Update steps a movement state machine every second frame and adds velocity to
 * position itself, while colorFactor sets a grey-and-alpha tint so fading from Jumpy shows in
 * Draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Sample
{
    class Leaf : Sprite
    {

        private Texture2D[] texs;

        private Color col;
        private Random rndGen;
        /// <summary>
        /// Sway step, starting at -1 so the first advance gives 0; it wraps from 87 back to -1, an
        /// 88-step cycle.
        /// </summary>
        private int count = -1;
        /// <summary>
        /// Tint level for all four colour channels; 255 is fully opaque, and Jumpy lowers it to
        /// fade the leaf.
        /// </summary>
        private int c = 255;
        private bool hitGround = false;
        private int color = 0;
        /// <summary>
        /// Colour code 0, 2, 4 or 6 for colours 0-3.
        /// </summary>
        private int colorNum = 0;
        /// <summary>
        /// Colour index 0-3; its textures sit at colorLeaf*4 through colorLeaf*4+3.
        /// </summary>
        private int colorLeaf = 0;
        /// <summary>
        /// Frame counter that advances count on every second Update.
        /// </summary>
        private int count2 = 0;


        public Leaf(Texture2D[] tex, Vector2 pos, Random rnd)
            : base(tex[0], pos)
        {
            rndGen = rnd;
            velocity = new Vector2(0, 1f);
            texs = tex;

            // Next(0, 4) yields 0-3, so tex needs at least 16 entries; colour 2, for example,
            // starts with tex[8] and gets code 4.
            color = rndGen.Next(0, 4);

            colorLeaf = color;
            texture = tex[colorLeaf * 4];

            if (color == 1)
                color = 2;
            else if (color == 2)
                color = 4;
            else if (color == 3)
                color = 6;

            colorNum = color;
        }

        public int colorFactor
        {
            get { return c; }
            set { c = value; }
        }

        public bool HitGround
        {
            get { return hitGround; }
            set { hitGround = value; }
        }

        public int getColorNum
        {
            get { return colorNum; }
            set { colorNum = value; }
        }

        public override void Update(GameTime gametime)
        {
            // Rebuilt every frame so changes to colorFactor show on the next Draw.
            col = new Color(c, c, c, c);

            base.Update(gametime);

            if (!hitGround)
            {


                count2++;

                // count advances every 2 frames, so each step lasts 2 frames and the whole cycle
                // 176 frames.
                if (count2 == 2)
                {
                    count2 = 0;
                    count++;

                    // Every third step changes velocity: from 3 it drifts down, then arcs right
                    // and back up through 30, rests from 39, falls from 48, arcs left through 75
                    // and rests again from 84.
                    if (count == 3)
                    {
                        velocity = new Vector2(0, 2);
                    }
                    else if (count == 6)
                    {
                        velocity = new Vector2(1, 3);
                        // Texture offsets follow the sway: +2 for the rightward arc, +1 rising,
                        // the base texture for the leftward arc, +3 rising again.
                        texture = texs[colorLeaf * 4 + 2];
                    }
                    else if (count == 9)
                    {
                        velocity = new Vector2(2, 3);
                    }
                    else if (count == 12)
                    {
                        velocity = new Vector2(2, 2);
                    }
                    else if (count == 15)
                    {
                        velocity = new Vector2(2, 1);
                    }
                    else if (count == 18)
                    {
                        velocity = new Vector2(2, 0);
                    }
                    else if (count == 21)
                    {
                        velocity = new Vector2(2, -1);
                    }
                    else if (count == 24)
                    {
                        velocity = new Vector2(2, -2);
                    }
                    else if (count == 27)
                    {
                        velocity = new Vector2(1, -2);
                    }//end 8th state
                    else if (count == 30)
                    {
                        velocity = new Vector2(0, -1);
                        texture = texs[colorLeaf * 4 + 1];
                    }

                    else if (count == 39)
                    {
                        velocity = new Vector2(0, 0);
                    }

                    else if (count == 48)
                    {
                        velocity = new Vector2(0, 2);
                    }
                    else if (count == 51)
                    {
                        velocity = new Vector2(-1, 3);
                        texture = texs[colorLeaf * 4];
                    }
                    else if (count == 54)
                    {
                        velocity = new Vector2(-2, 3);
                    }
                    else if (count == 57)
                    {
                        velocity = new Vector2(-2, 2);
                    }
                    else if (count == 60)
                    {
                        velocity = new Vector2(-2, 1);
                    }
                    else if (count == 63)
                    {
                        velocity = new Vector2(-2, 0);
                    }
                    else if (count == 66)
                    {
                        velocity = new Vector2(-2, -1);
                    }
                    else if (count == 69)
                    {
                        velocity = new Vector2(-2, -2);
                    }
                    else if (count == 72)
                    {
                        velocity = new Vector2(-1, -2);
                    }//end 8th state
                    else if (count == 75)
                    {
                        velocity = new Vector2(0, -1);
                        texture = texs[colorLeaf * 4 + 3];
                    }
                    else if (count == 84)
                    {
                        velocity = new Vector2(0, 0);
                    }

                    else if (count == 87)
                    {
                        // Back to -1, so the next step is 0 and velocity stays (0, 0) until step
                        // 3.
                        count = -1;
                    }

                }
                // Moves by velocity every frame, not just on state steps; once hitGround is set
                // the leaf no longer moves here.
                this.position = this.position + velocity;
            }

        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Draws with col so fading through colorFactor takes effect.
            base.Draw(spriteBatch, col);
        }//end draw

    }
}
