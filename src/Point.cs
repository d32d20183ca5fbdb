/*
 * Score popup placed where a leaf was eaten: each Update rebuilds its tint from colorFactor and,
 * after more than 25 updates, sets Delete so Jumpy starts fading it. Draw does nothing; theColor
 * exposes the tint to callers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Sample
{
    class Point : Sprite
    {

        private Texture2D[] texs;

        private Color col;
        private int c = 255;
        private bool hitGround = false;
        private int count = 0;
        private bool delete = false;


        public Point(Texture2D[] tex, Vector2 pos)
            : base(tex[0], pos)
        {
            velocity = new Vector2(0, 1f);
            texs = tex;
        }

        //Accessors
        public int colorFactor
        {
            get { return c; }
            set { c = value; }
        }

        public Color theColor
        {
            get { return col; }
        }

        public bool Delete
        {
            get { return delete; }
            set { delete = value; }
        }

        public override void Update(GameTime gameTime)
        {
            col = new Color(c, c, c, c);

            count++;

            // Delete turns true on the 26th Update and stays true.
            if (count > 25)
                delete = true;

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
        }//end draw

    }
}
