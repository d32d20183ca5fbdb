/*
 * Falling object sprite that starts with a downward velocity of 1 and draws exactly as its base
 * Sprite does.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Sample
{
    class Apple : Sprite
    {

        private Texture2D tex;

        public Apple(Texture2D texs, Vector2 pos)
            : base(texs, pos)
        {
            velocity = new Vector2(0, 1f);

            tex = texs;
        }


        public override void Update(GameTime gametime)
        {

            // Adds a fixed 4-pixel drop on every Update before the base update runs.
            position += new Vector2(0, 4);

            base.Update(gametime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            base.Draw(spriteBatch);
        }
    }
}
