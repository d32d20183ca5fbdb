/*
 * Holds a textured object's top-left position, rotation, velocity, and the center and origin used
 * to draw it. Update recomputes center from position, so a change to position shows in drawing
 * only after Update runs. Draw places the texture's middle on center and rotates about it, which
 * puts the unrotated top-left corner on position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Sample
{
    class Sprite
    {
        protected Texture2D texture;
        protected Vector2 position;
        protected Vector2 velocity;
        protected Vector2 center;
        protected Vector2 origin;
        protected float rotation;

        public Vector2 Center
        {
            get { return this.center; }
            set { this.center = value; }
        }

        public Sprite(Texture2D tex, Vector2 pos)
        {
            texture = tex;
            position = pos;
            velocity = Vector2.Zero;
            // Halves use integer division: a 64×33 texture at (10,20) gets center (42,36) and
            // origin (32,16).
            center = new Vector2(position.X + texture.Width / 2, position.Y + texture.Height / 2);
            origin = new Vector2(texture.Width / 2,texture.Height / 2);
        }

        public Vector2 Position
        {
            get { return this.position; }
            set { this.position = value; }
        }

        public float X
        {
            get { return this.position.X; }
            set { this.position.X = value; }
        }

        public float Y
        {
            get { return this.position.Y; }
            set { this.position.Y = value; }
        }

        public float Rotation
        {
            get { return this.rotation; }
            set { this.rotation = value; }
        }

        public Texture2D Texture
        { 
            get { return this.texture; } 
            set { this.texture = value; }
        }

        public Vector2 Origin
        {
            get { return this.origin; }
            set { origin = value; }
        }

        public Vector2 Velocity
        {
            get { return this.velocity; }
            set { this.velocity = value; }
        }

        public virtual void Update(GameTime gameTime)
        {
            center = new Vector2(position.X + texture.Width / 2, position.Y + texture.Height / 2);
        }

        /// <summary>
        /// Both center and origin use the scaled size, so a 64-wide texture at scale 2 gets origin
        /// X 64.
        /// </summary>
        public virtual void Update(GameTime gameTime, float scale)
        {
            center = new Vector2(position.X + texture.Width * scale / 2f, position.Y + texture.Height * scale / 2f);
            origin = new Vector2(texture.Width * scale / 2, texture.Height * scale / 2);
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // With the origin at the texture's middle, rotation pivots about center.
            spriteBatch.Draw(texture, center, null, Color.White, rotation, origin, 1.0f, SpriteEffects.None, 0f);

        }

        public virtual void Draw(SpriteBatch spriteBatch, Color color)
        {
            spriteBatch.Draw(texture, center, null, color, rotation, origin, 1.0f, SpriteEffects.None, 0f);
        }

        public virtual void Draw(SpriteBatch spriteBatch, Color color, float scale)
        {
            // Draws at the scaled center kept by the scaled Update, so the top-left corner lands on
            // position.
            // Origin is divided by scale; this assumes the origin was scaled by the scaled Update.
            spriteBatch.Draw(texture, center, null, color, rotation, origin / scale, scale, SpriteEffects.None, 0f);
        }
    }
}
