/*
 * Gamepad-driven player sprite that walks, jumps and lands on falling leaves, scoring when the
 * button pressed before landing matches the leaf's colour code. Each frame Update calls Controller
 * to read the pad, walk and start jumps, then advances the jump animation, fades and removes score
 * popups and leaves, and tests the feet against the leaves still above the ground line. The leaf
 * list passed in is edited in place and kept for the Leaves property. drawButton and drawTounge
 * draw the hint and tongue from the state Update leaves behind.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using EasyStorage;
using Microsoft.Xna.Framework.Input.Touch;

namespace Sample
{
    class Jumpy : Sprite
    {
        //Fields
        private PlayerIndex index;
        /// <summary>
        /// Frame textures by index: 0-2 facing or walking left, 3-5 right, 6-8 jumping left, 9-11
        /// jumping right, 12 and 13 tongue, so at least 14 entries are needed.
        /// </summary>
        private Texture2D[] allTexs;
        private GamePadState prevpad;
        /// <summary>
        /// Last leaf list passed to Update or Update2 and returned by Leaves; null until one of
        /// them runs.
        /// </summary>
        private List<Leaf> leafs;
        /// <summary>
        /// Hint textures for drawButton: index 0 for drawA, 1 for drawB, 2 for drawX, 3 for drawY.
        /// </summary>
        private Texture2D[] buttontexs;


        /// <summary>
        /// Set once the feet touch a leaf and cleared on game over; while set, reaching
        /// animationCount 10 bounces and scores.
        /// </summary>
        private bool jumpedYet = false;
        /// <summary>
        /// Set by Controller on the first colour button press; apart from that only the jump
        /// property setter changes it.
        /// </summary>
        private bool jumped = false;
        /// <summary>
        /// Colour code of the last button pressed (A 0, B 2, Y 4, X 6), compared with
        /// Leaf.getColorNum on landing.
        /// </summary>
        private int color = 0;
        /// <summary>
        /// Frames spent standing on wrong-colour leaves; once past 40 the leaf underfoot is
        /// removed.
        /// </summary>
        private int count = 0;
        private int score = 0;
        /// <summary>
        /// Bounce count; the n-th bounce awards n*10, so the first three give 10, 20 and 30 for a
        /// score of 60.
        /// </summary>
        private int jumps = 0;

        /// <summary>
        /// Score popups spawned at eaten leaves; pointGainStr holds the award texts and is trimmed
        /// at the same index.
        /// </summary>
        private List<Point> pointGain = new List<Point>();
        private List<string> pointGainStr = new List<string>();

        private Sprite tounge1;
        private Sprite tounge2;

        private int animationCount = 0;//used to animate character
        /// <summary>
        /// Index into allTexs; Update applies it to texture right after Controller, so frames
        /// picked by the jump animation show one update later.
        /// </summary>
        private int frame = 0;
        /// <summary>
        /// 0 faces left, 1 faces right; selects which frame of each pair is used.
        /// </summary>
        private int direction = 0;

        /// <summary>
        /// 0 when idle; a button press sets it to 1, then Update increments it each jump frame
        /// until animationCount reaches 20, which resets it to 0.
        /// </summary>
        private int jumpCount = 0;

        /// <summary>
        /// The leaf last landed on, if it matched; read when animationCount reaches 10 to award
        /// points and remove that leaf, if it is still in the list.
        /// </summary>
        private Leaf x;
        /// <summary>
        /// Button hints for the nearby leaf's colour; at most one is true, since all four are set
        /// from the same colour code.
        /// </summary>
        private bool drawA = false;
        private bool drawB = false;
        private bool drawX = false;
        private bool drawY = false;

        //Constructor
        public Jumpy(Texture2D[] tex, Vector2 pos, PlayerIndex padNum, Texture2D[] buttonTexs)
            : base(tex[0], pos)
        {
            this.index = padNum;
            prevpad = GamePad.GetState(padNum);
            this.allTexs = tex;
            this.buttontexs = buttonTexs;

            // Tongue sprites start at the origin; Update moves tounge1 beside the body each frame.
            tounge1 = new Sprite(tex[12], new Vector2(0, 0));
            tounge2 = new Sprite(tex[13], new Vector2(0, 0));
        }


        //Accessors
        public List<Leaf> Leaves
        {
            get { return leafs; }
        }

        public List<Point> showPoints
        {
            get { return pointGain; }
        }

        public List<string> showPointsStr
        {
            get { return pointGainStr; }
        }

        public int Score
        {
            get { return score; }
        }

        public int Count
        {
            get { return jumpCount; }
        }

        /// <summary>
        /// Reading returns jumpedYet (whether a leaf has been landed on), while writing sets
        /// jumped, the press flag Controller checks.
        /// </summary>
        public bool jump
        {
            get { return jumpedYet; }
            set { jumped = value; }
        }


        //Methods

        public void Update(GameTime gametime, List<Leaf> leaves, Sprite background, bool gameOver, bool hitByApple)
        {
            // Keeps the tongue at offset 32, 41 from the body, using the position from before this
            // frame's movement.
            tounge1.Position = new Vector2(position.X + 32, position.Y + 41);

            if (gameOver)
                jumpedYet = false;

            // Horizontal position before input, restored while standing on a leaf so input and
            // edge pushes do not move the player there.
            float tpx = position.X;

            Controller();//controls

            // Soft side walls: beyond 130 or 830 the player is pushed back 6 per frame, cancelling
            // a 6-pixel walk step.
            if (position.X < 130)
                position.X += 6;

            if (position.X > 830)
                position.X -= 6;

            texture = allTexs[frame];

            if (jumped || jumpedYet)
            {
                // Vertical velocity decreases by 0.075 per frame only while Y is above 0.
                if (position.Y > 0)//jumping
                    velocity.Y -= .075f;

                animationCount++;

                // jumpCount only counts after Controller has started it at 1 on a button press.
                if (jumpCount != 0)
                    jumpCount++;

                // Ten frames into a jump that has not landed on a leaf, velocity is forced to (0,
                // 4).
                if (animationCount == 10 && !jumpedYet)
                {
                    velocity = new Vector2(0, 4);
                }
                else if (animationCount == 10 && jumpedYet)
                {
                    // After a landing, the tenth frame adds 7 to vertical velocity and, if the
                    // game is not over and leaf x is still listed, swaps that leaf for a score
                    // popup at its position.
                    velocity.Y += 7;
                    if (!gameOver && leaves.Contains(x))
                    {
                        pointGain.Add(new Point(allTexs, x.Position));
                        leaves.Remove(x);
                    }

                    // The bounce resets the wrong-colour counter and bumps jumps even when x is
                    // null or the game is over; game over only skips the award. With jumps at 2
                    // this bounce adds 30.
                    count = 0;
                    jumps++;
                    if (!gameOver)
                    {
                        pointGainStr.Add((jumps * 10).ToString());
                        score += (jumps * 10);
                    }
                }


                //Animation
                if (animationCount < 10)
                {

                    // Jump frames by animationCount: under 10 use 6 or 9, 10-19 use 7 or 10,
                    // 20-109 use 8 or 11, then 7 or 10 again; from 20 on jumpCount is held at 0.
                    if (direction == 0)
                        frame = 6;
                    else if (direction == 1)
                        frame = 9;
                }
                else if (animationCount > 9 && animationCount < 20)
                {

                    if (direction == 0)
                        frame = 7;
                    else if (direction == 1)
                        frame = 10;
                }
                else if (animationCount > 19 && animationCount < 110)
                {

                    if (direction == 0)
                        frame = 8;
                    else if (direction == 1)
                        frame = 11;

                    jumpCount = 0;
                }
                else
                {

                    if (direction == 0)
                        frame = 7;
                    else if (direction == 1)
                        frame = 10;
                    jumpCount = 0;
                }
            }//end jump animation

            // Once a popup flags Delete it loses 3 per frame; from 255 it reaches exactly 0 after
            // 85 frames, when it and its text are removed and i steps back so the next entry is
            // not skipped.
            for (int i = 0; i < pointGain.Count; i++)
            {
                pointGain[i].Update(gametime);

                if (pointGain[i].Delete)
                {
                    pointGain[i].colorFactor -= 3;//decrement alpha value to cause fading
                    if (pointGain[i].colorFactor == 0)
                    {
                        pointGain.RemoveAt(i);
                        pointGainStr.RemoveAt(i);
                        i--;
                    }
                }//end if
            }//end for


            bool draw = false;


            for (int i = 0; i < leaves.Count; i++)
            {

                // Leaves past Y 1300 are dropped outright.
                if (leaves[i].Position.Y > 1300)
                {
                    leaves.RemoveAt(i);
                    i--;
                }
                else if (leaves[i].Position.Y > background.Y + 840)
                {

                    // Below the ground line, 840 under the background's Y, a leaf fades like a
                    // popup (85 frames from 255) and HitGround stops its own movement.
                    leaves[i].colorFactor -= 3;
                    leaves[i].HitGround = true;

                    if (leaves[i].colorFactor == 0)
                    {
                        leaves.RemoveAt(i);
                        i--;
                    }

                }
                else
                {


                    // Feet are a 50 by 2 strip 78 pixels below the top; the leaf box is inset 2
                    // pixels per side; jumpyBox is a 150 by 150 area around the player used only
                    // for the button hint.
                    Rectangle surface = new Rectangle((int)position.X, (int)position.Y + 78, 50, 2);
                    Rectangle leaf = new Rectangle((int)leaves[i].Position.X + 2, (int)leaves[i].Position.Y,
                                        leaves[i].Texture.Width - 4, leaves[i].Texture.Height);

                    Rectangle jumpyBox = new Rectangle((int)position.X - 35, (int)position.Y - 25, 150, 150);

                    if (jumpyBox.Intersects(leaf) && !hitByApple)
                    {
                        // Each nearby leaf overwrites all four flags, so the last one in the list
                        // wins; colour codes 0, 2, 4 and 6 select the A, B, X and Y hints.
                        draw = true;
                        if (leaves[i].getColorNum == 0)
                            drawA = true;
                        else drawA = false;
                        if (leaves[i].getColorNum == 2)
                            drawB = true;
                        else drawB = false;
                        if (leaves[i].getColorNum == 4)
                            drawX = true;
                        else drawX = false;
                        if (leaves[i].getColorNum == 6)
                            drawY = true;
                        else drawY = false;




                    }

                    if (surface.Intersects(leaf) && !hitByApple)
                    {

                        // Standing on a leaf cancels this frame's horizontal movement and any
                        // upward speed.
                        position.X = tpx;

                        if (velocity.Y < 0)
                            velocity.Y = 0;

                        // After more than 40 frames on wrong-colour leaves, the leaf underfoot is
                        // removed and the counter reset.
                        if (count > 40)
                        {
                            leaves.RemoveAt(i);
                            i--;
                            count = 0;
                        }
                        else if (color == leaves[i].getColorNum)
                        {
                            // Matching colour: restarting animationCount at 0 makes the bounce and
                            // scoring branch above run when it climbs back to 10, using x.
                            animationCount = 0;
                            x = leaves[i];

                        }
                        else
                        {
                            // Wrong colour: no bounce is set up, upward speed is stopped, x is
                            // cleared so a later bounce scores nothing, and count grows.
                            if (velocity.Y < 0)
                            {
                                velocity = new Vector2(0, 0);
                            }

                            count++;
                            x = null;

                        }

                        // Any touch marks the player as landed until game over.
                        jumpedYet = true;

                    }
                }
            }//end for


            // No leaf inside jumpyBox this frame, so all hints are hidden.
            if (!draw)
            {
                drawA = false;
                drawB = false;
                drawX = false;
                drawY = false;
            }

            // Caps vertical velocity at 10.
            if (velocity.Y > 10)
                velocity.Y = 10;

            leafs = leaves;

            base.Update(gametime);

        }

        /// <summary>
        /// Reduced update: the same velocity decrease, without the Y &gt; 0 check, and the same
        /// cap, but no input, collisions, scoring or animation.
        /// </summary>
        public void Update2(GameTime gametime, List<Leaf> leaves, Sprite background)
        {
            if (jumped || jumpedYet)
            {
                velocity.Y -= .075f;
            }

            if (velocity.Y > 10)
                velocity.Y = 10;

            leafs = leaves;
            base.Update(gametime);
        }

        public void Controller()
        {
            // Right is checked before left, so only one direction applies per frame; walking
            // shares animationCount with the jump animation.
            GamePadState pad = GamePad.GetState(index);

            if (pad.IsButtonDown(Buttons.LeftThumbstickRight) || pad.IsButtonDown(Buttons.DPadRight))
            {
                if (!jumped)
                {//continue walking
                    // Walk cycle from a fresh press: the count jumps to 10 with no step this
                    // frame, values 11-19 use frame 4 and 20-29 frame 5, each moving 6; at 30 it
                    // resets to 1 with frame 3 and a 3-pixel step, then holds still for counts 2-9
                    // before the next stride.
                    if (animationCount == 0)
                        animationCount = 10;
                    else if (animationCount > 9 && animationCount < 20)
                    {
                        frame = 4;
                        position.X += 6;
                    }
                    else if (animationCount > 19 && animationCount < 30)
                    {
                        frame = 5;
                        position.X += 6;
                    }
                    else if (animationCount > 29)
                    {
                        animationCount = 1;
                        frame = 3;
                        position.X += 3;
                    }

                    animationCount++;
                }
                else
                    position.X += 6;

                direction = 1;
            }
            else if (pad.IsButtonDown(Buttons.LeftThumbstickLeft) || pad.IsButtonDown(Buttons.DPadLeft))
            {
                if (!jumped)
                {//continue walking
                    // This is a separate if, so unlike the right branch the first frame already
                    // takes a 6-pixel step with frame 1; the rest mirrors the right cycle with
                    // frames 1, 2 and 0.
                    if (animationCount == 0)
                        animationCount = 10;

                    if (animationCount > 9 && animationCount < 20)
                    {
                        frame = 1;
                        position.X -= 6;
                    }
                    else if (animationCount > 19 && animationCount < 30)
                    {
                        frame = 2;
                        position.X -= 6;
                    }
                    else if (animationCount > 29)
                    {
                        animationCount = 1;
                        frame = 0;
                        position.X -= 3;
                    }

                    animationCount++;
                }
                else
                    position.X -= 6;

                direction = 0;
            }
            else
            {//character is 'standing'
                // Standing resets animationCount only when no jump has begun; mid-jump the jump
                // animation keeps it.
                if (!jumped)
                {
                    if (direction == 0)
                        frame = 0;
                    else if (direction == 1)
                        frame = 3;
                    animationCount = 0;
                }
            }


            // Colour buttons in priority A, B, Y, X: the first press starts the jump and its
            // counters, while later presses only change color, so the last button held before
            // landing decides the match.
            if (pad.IsButtonDown(Buttons.A))
            {
                if (!jumped)
                {
                    jumped = true;
                    animationCount++;
                    jumpCount++;
                }

                color = 0;
            }
            else if (pad.IsButtonDown(Buttons.B))
            {
                if (!jumped)
                {
                    jumped = true;
                    animationCount++;
                    jumpCount++;
                }

                color = 2;
            }
            else if (pad.IsButtonDown(Buttons.Y))
            {
                if (!jumped)
                {
                    jumped = true;
                    animationCount++;
                    jumpCount++;
                }

                color = 4;
            }
            else if (pad.IsButtonDown(Buttons.X))
            {
                if (!jumped)
                {
                    jumped = true;
                    animationCount++;
                    jumpCount++;
                }

                color = 6;
            }


            prevpad = pad;
        }


        /// <summary>
        /// Draws the hint 110 pixels left of the player at 87 by 78.
        /// </summary>
        public void drawButton(SpriteBatch spriteBatch)
        {

            if (drawA)
                spriteBatch.Draw(buttontexs[0], new Rectangle((int)position.X - 110, (int)position.Y, 87, 78), Color.White);
            if (drawB)
                spriteBatch.Draw(buttontexs[1], new Rectangle((int)position.X - 110, (int)position.Y, 87, 78), Color.White);
            if (drawX)
                spriteBatch.Draw(buttontexs[2], new Rectangle((int)position.X - 110, (int)position.Y, 87, 78), Color.White);
            if (drawY)
                spriteBatch.Draw(buttontexs[3], new Rectangle((int)position.X - 110, (int)position.Y, 87, 78), Color.White);

        }

        /// <summary>
        /// Draws tounge1 where Update last placed it.
        /// </summary>
        public void drawTounge(SpriteBatch spriteBatch)
        {
            tounge1.Draw(spriteBatch);
        }

    }
}
