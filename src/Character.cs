/*
 * Moves a player sprite on a side-scrolling map from gamepad input. It first walks in until X is
 * 300, then walks and jumps, scrolling the map or, once the map is at an end, moving itself.
 * Update clears jump state when no jump is active, runs Controller, then picks the sheet frame
 * from spriteNum. Reaching the right screen edge turns straight into LeaveNext, while the left
 * edge shows a yes/no prompt that can set LeaveBack. While the dimension flag is true, steps and
 * jump starts add to BattleCount, which other screens can read or set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Sample
{
    class Character : Sprite
    {
        /// <summary>
        /// Source rectangle in the sprite sheet. Frames are 118 by 153, laid side by side, so frame
        /// 9 starts at x 1062.
        /// </summary>
        Rectangle spriteLoc = new Rectangle(0, 0, 118, 153);
        /// <summary>
        /// Frames 0–8 form the walk cycle, 9 is standing, 12 is rising and 13 is falling.
        /// </summary>
        int spriteNum = 0;
        /// <summary>
        /// The walk frame advances once every 5 updates.
        /// </summary>
        int count = 0;
        SpriteEffects flip = SpriteEffects.None;

        /// <summary>
        /// Map scroll offset. X moves from 0 down toward endWidth as the character heads right, and
        /// Y grows while a jump rises.
        /// </summary>
        Vector2 mapPosition = new Vector2(0, -200);
        PlayerIndex index;
        GamePadState prevPad;
        private bool jump = false, falling = false;
        private int jumpTimer = 0;
        /// <summary>
        /// superX counts 6-pixel steps the sprite has walked left of where scrolling stopped at the
        /// map's left end, and superX2 the steps right of the right-end stop. The map scrolls again
        /// only while the counter for the other side is zero, so the sprite first walks back to the
        /// stop.
        /// </summary>
        private int superX = 0;
        private int battleCount = 0;
        private bool leaveBack = false;
        private bool leaveNext = false;
        /// <summary>
        /// yesLeave is the prompt's highlighted answer, true for yes; leave means the sprite hit a
        /// screen edge.
        /// </summary>
        private bool yesLeave = true, leave = false;
        private int superX2 = 0;
        /// <summary>
        /// Lowest map X; rightward moves scroll the map only while mapPosition.X is above it.
        /// </summary>
        private int endWidth = 0;
        /// <summary>
        /// While true the sprite walks right on its own and input is ignored.
        /// </summary>
        private bool runIn = true;
        private Texture2D[] otherPics;
        private SoundBank soundBank;

        public Character(Texture2D[] tex, Vector2 location, PlayerIndex index,int width, SoundBank soundBank)
            : base (tex[2], location)
        {
            this.index = index;
            if (index == PlayerIndex.One)
                prevPad = GamePad.GetState(PlayerIndex.Three);
            else
                prevPad = GamePad.GetState(PlayerIndex.One);
            otherPics = tex;
            endWidth = width;
            this.soundBank = soundBank;
        }

        public Vector2 MapPosition
        {
            get { return this.mapPosition; }
            set { this.mapPosition = value; }
        }

        public float MapPositionX
        {
            get { return this.mapPosition.X; }
            set { this.mapPosition.X = value; }
        }

        public float MapPositionY
        {
            get { return this.mapPosition.Y; }
            set { this.mapPosition.Y = value; }
        }

        public bool Leave
        {
            get { return this.leave; }
        }

        public int SuperX
        {
            get { return this.superX; }
            set { this.superX = value; }
        }

        /// <summary>
        /// Reads falling but writes jump. In this class jump is cleared only through this setter,
        /// after which the next Update resets jumpTimer and falling.
        /// </summary>
        public bool fall
        {
            get { return falling; }
            set { jump = value; }

        }

        public bool RunIn
        {
            get { return this.runIn; }
            set { this.runIn = value; }
        }

        public bool Jump
        {
            get { return this.jump; }
        }

        public bool LeaveBack
        {
            get { return this.leaveBack; }
            set { this.leaveBack = value; }
        }

        public bool LeaveNext
        {
            get { return leaveNext; }
            set { this.leaveNext = value; }
        }

        public int BattleCount
        {
            get { return this.battleCount;}
            set { this.battleCount = value; }
        }

        public void Update(GameTime gameTime, bool dimension)
        {
            // Resetting here makes each new jump start from timer 0 once the jump flag has been
            // cleared.
            if (!jump)
            {
                jumpTimer = 0;
                falling = false;
            }
            Controller(dimension);
            // Built after Controller so the frame chosen this tick is the one drawn.
            spriteLoc = new Rectangle(spriteNum * 118, 0, 118, 153);

            base.Update(gameTime);
        }

        public void Controller(bool dimension)
        {
            GamePadState currentPad = GamePad.GetState(index);
            // prevPad is updated only in this branch, so edge detection starts after the run-in
            // ends.
            if (!runIn)
            {
                if (leave)
                {
                    // At the right edge leave becomes leaveNext at once; the prompt only appears
                    // at the left edge.
                    if (position.X > 50)
                    {
                        leave = false;
                        leaveNext = true;
                    }
                    // Confirm is an A release when grounded, or an A press mid-jump. Yes chooses
                    // by the edge the sprite is at; no closes the prompt and resets the highlight
                    // to yes.
                    if ((currentPad.IsButtonUp(Buttons.A) && prevPad.IsButtonDown(Buttons.A) && !jump))
                    {
                        soundBank.PlayCue("select");
                        if (yesLeave)
                        {
                            if (position.X < 50)
                            {
                                leave = false;
                                leaveBack = true;
                            }
                            else
                            {
                                leave = false;
                                leaveNext = true;
                            }
                        }
                        else
                        {
                            yesLeave = true;
                            this.leave = false;
                        }
                    }
                    if ((currentPad.IsButtonDown(Buttons.A) && prevPad.IsButtonUp(Buttons.A) && jump))
                    {
                        soundBank.PlayCue("select");
                        if (yesLeave)
                        {
                            if (position.X < 50)
                            {
                                leave = false;
                                leaveBack = true;
                            }
                            else
                            {
                                leave = false;
                                leaveNext = true;
                            }
                        }
                        else
                        {
                            yesLeave = true;
                            this.leave = false;
                        }
                    }
                    else if ((currentPad.IsButtonUp(Buttons.DPadUp) && prevPad.IsButtonDown(Buttons.DPadUp))
                        || (currentPad.IsButtonUp(Buttons.DPadLeft) && prevPad.IsButtonDown(Buttons.DPadLeft)))
                    {
                        if (!yesLeave)
                        {
                            yesLeave = true;
                            soundBank.PlayCue("move");
                        }
                    }
                    else if ((currentPad.IsButtonUp(Buttons.DPadDown) && prevPad.IsButtonDown(Buttons.DPadDown))
                        || (currentPad.IsButtonUp(Buttons.DPadRight) && prevPad.IsButtonDown(Buttons.DPadRight)))
                    {
                        if (yesLeave)
                        {
                            yesLeave = false;
                            soundBank.PlayCue("move");
                        }
                    }
                }
                else
                {
                    // Up and Left both walk left; Right and Down walk right.
                    if (currentPad.IsButtonDown(Buttons.DPadLeft) || currentPad.IsButtonDown(Buttons.DPadUp))
                    {
                        if (!jump)
                        {
                            count++;
                            if (count > 4)
                            {
                                count = 0;
                                spriteNum++;
                            }
                            if (spriteNum > 8)
                                spriteNum = 0;
                        }
                        // Horizontal moves are allowed on the ground, while rising and early in a
                        // fall. Falling counts jumpTimer down, so steering stops once it reaches
                        // 15.
                        if (!falling || jumpTimer > 15)
                        {
                            // The map scrolls while it isn't at its left end and the sprite hasn't
                            // walked right of the scroll stop; otherwise the sprite itself moves
                            // by 6.
                            if (mapPosition.X < 0 && superX2 == 0)
                            {
                                mapPosition.X += 6;
                            }
                            else if (position.X > 6)
                            {
                                if (superX2 == 0)
                                    superX++;
                                else
                                    superX2--;

                                position.X -= 6;
                                // A step that would take X below 7 is undone and raises leave,
                                // keeping the sprite at the edge.
                                if (position.X < 7)
                                {
                                    leave = true;
                                    position.X += 6;
                                    superX--;
                                }
                            }
                            // Each grounded walking step adds 1 to battleCount while dimension is
                            // true.
                            if (dimension && !jump)
                                battleCount++;
                            flip = SpriteEffects.FlipHorizontally;
                        }
                    }
                    else if (currentPad.IsButtonDown(Buttons.DPadRight) || currentPad.IsButtonDown(Buttons.DPadDown))
                    {
                        if (!jump)
                        {
                            count++;
                            if (count > 4)
                            {
                                count = 0;
                                spriteNum++;
                            }
                            if (spriteNum > 8)
                                spriteNum = 0;
                        }

                        if (!falling || jumpTimer > 15)
                        {
                            if (superX == 0 && mapPosition.X > endWidth)
                            {
                                mapPosition.X -= 6;
                            }
                            else
                            {
                                if (superX == 0)
                                    superX2++;
                                else
                                    superX--;

                                position.X += 6;

                                // A step past X 600 is undone in the same way and raises leave.
                                if (position.X > 600)
                                {
                                    leave = true;
                                    position.X -= 6;
                                    superX2--;
                                }
                            }
                            if (dimension && !jump)
                                battleCount++;
                            flip = SpriteEffects.None;
                        }
                    }
                    else
                    {
                        // With no direction held, a grounded sprite shows the standing frame.
                        if (!jump)
                            spriteNum = 9;
                    }


                    // A jump starts on A while not falling. Once started it keeps rising until
                    // jumpTimer reaches 28 even if A is let go, and holding A extends it up to
                    // tick 38. Example: a tap rises 28 ticks × 7 = 196 map pixels; a full hold
                    // adds one more tick of 7 plus 8 ticks of 6, for 251 in all.
                    if ((currentPad.IsButtonDown(Buttons.A) && !falling) || (jumpTimer < 28 && jumpTimer > 0 && !falling))
                    {
                        // The jump cue and the 10-point battleCount bonus come only on the first
                        // tick.
                        if (!jump)
                        {
                            soundBank.PlayCue("jump");
                            if (dimension)
                                battleCount += 10;
                        }
                        jump = true;
                        jumpTimer++;

                        if (jumpTimer < 15)
                            spriteNum = 12;

                        if (jumpTimer < 23)
                        {
                            mapPosition.Y += 7;
                        }
                        else if (jumpTimer > 22 && jumpTimer < 30)
                        {
                            mapPosition.Y += 7;
                        }
                        else if (jumpTimer > 29 && jumpTimer < 38)
                        {
                            mapPosition.Y += 6;

                        }
                        else if (jumpTimer == 38)
                            falling = true;
                    }
                    else if (jump)
                    {
                        // Falling begins when A is released after the minimum rise, or when the
                        // hold reaches tick 38. Each falling tick counts jumpTimer down.
                        falling = true;
                        spriteNum = 13;
                        jumpTimer--;
                    }
                }
                prevPad = currentPad;
            }
            else
            {
                // During run-in the walk cycle plays while the sprite moves 6 per frame until X
                // equals 300 exactly, so the start X must be 300 minus a multiple of 6. From 0
                // this takes 50 frames.
                count++;
                if (count > 4)
                {
                    count = 0;
                    spriteNum++;
                }
                if (spriteNum > 8)
                    spriteNum = 0;
                position.X += 6;
                flip = SpriteEffects.None;
                if (X == 300)
                    runIn = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Draws the sheet frame from spriteLoc at center, with flip setting the facing.
            spriteBatch.Draw(texture, center, spriteLoc, Color.White, rotation, origin, 1.0f, flip, 0f);

            // The yes/no prompt appears only for the left-edge leave; the cursor sits at 198 for
            // yes and 298 for no.
            if (leave)
            {
                if (position.X < 50)
                {
                    spriteBatch.Draw(otherPics[15], new Rectangle(200, 300, 200, 100), Color.White);
                    if (yesLeave)
                        spriteBatch.Draw(otherPics[14], new Rectangle(198, 358, 41, 34), Color.White);
                    else
                        spriteBatch.Draw(otherPics[14], new Rectangle(298, 358, 41, 34), Color.White);
                }
            }
        }
    }
}
