/*
 * Plays a looping sprite-sheet animation in which frames of one square size sit side by side in a
 * texture. A source rectangle steps one frame to the right every animationTime calls to Update,
 * then wraps back to the first frame. Update also keeps center in step with position. Draw renders
 * the current frame at center, turning it about origin, which is the frame's middle. One Update
 * overload has to run each frame for the animation to advance.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sample
{
    //Animation sprite base class, frames are laid out side by side in the texture
    class AnimationSprite1
    {
        protected Texture2D texture2;
        protected Vector2 position;
        protected Vector2 velocity;
        protected Vector2 center;
        protected Vector2 origin;
        protected float rotation;
        protected int spriteLoc;         //spriteLoc stores the width of one frame so that the animation can loop
        protected int animationTime;
        protected Rectangle rect;
        protected int width;             //your sprite without animation
        /// <summary>
        /// Counts Update calls since the last frame step and goes back to 0 each time it reaches
        /// animationTime.
        /// </summary>
        protected int Acount = 0;
        protected bool defeated = false;

        public Vector2 Center
        {
            get { return center; }
            set { center = value; }
        }

        public bool Defeated
        {
            get { return defeated; }
            set { defeated = value; }
        }

        public AnimationSprite1(int width, Vector2 pos, Texture2D tex2, int animateTime)
        {
            this.width = width;
            position = pos;
            velocity = Vector2.Zero;
            // Integer division halves width, so with width 33 the center sits 16 pixels in from
            // position on both axes; origin uses the same half, which puts the drawn frame's
            // top-left back on position.
            center = new Vector2(position.X + width / 2, position.Y + width / 2);
            origin = new Vector2(width / 2, width / 2);
            animationTime = animateTime;
            texture2 = tex2;
            spriteLoc = width;

            rect = new Rectangle(0, 0, width, width);
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public float X
        {
            get { return position.X; }
            set { position.X = value; }
        }

        public float Y
        {
            get { return position.Y; }
            set { position.Y = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Vector2 Origin
        {
            get { return origin; }
            set { origin = value; }
        }

        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }

        //Update animation and move the sprite to the new position
        public virtual void Update(GameTime gameTime, Vector2 newPosition)
        {
            // The counter starts at 0 and is incremented before the test, so an animationTime of 0
            // or less is never matched and the frame never advances.
            Acount++;
            if (Acount == animationTime)
            {
                rect.X += spriteLoc;

                // Wraps once the new left edge plus 15 passes the texture width: with width 32 on
                // a 96-wide texture, rect.X runs 0, 32, 64, then 96, and 111 > 96 sends it back to
                // 0.
                if (rect.X + 15 > texture2.Width)
                    rect.X = 0;

                Acount = 0;
            }

            // The new position replaces the old one outright, and center is recomputed from it so
            // Draw uses this frame's location.
            position = newPosition;
            center = new Vector2(position.X + width / 2, position.Y + width / 2);
        }

        //Update animation without setting/updating velocity and position values
        public virtual void Update(GameTime gameTime)
        {
            Acount++;
            if (Acount == animationTime)
            {
                rect.X += spriteLoc;


                if (rect.X + 15 > texture2.Width)
                {
                    rect.X = 0;
                }
                Acount = 0;
            }

            // Recomputed on every call so that changes made through Position, X or Y show in the
            // next Draw; any value set through Center is overwritten here.
            center = new Vector2(position.X + width / 2, position.Y + width / 2);
        }

        //draw animation 
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // Drawn at center with origin at the frame's middle, so rotation turns the frame about
            // its own center, at scale 1.
            spriteBatch.Draw(texture2, center, rect, Color.White, rotation, origin, 1.0f, SpriteEffects.None, 0f);
        }

         //same draw method except for an added parameter: color
        public virtual void Draw(SpriteBatch spriteBatch, Color color)
        {
            spriteBatch.Draw(texture2, center, rect, color, rotation, origin, 1.0f, SpriteEffects.None, 0f);
        }
    }
}
