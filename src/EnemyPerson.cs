/*
 * Draws an enemy as a picture with its HP and CP values beside it, all placed relative to the
 * card's X and Y modifiers and faded by one shared transparency value.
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
    class EnemyPerson : Enemy
    {
        Texture2D tex;

        public EnemyPerson(Card card, int health, Texture2D tex, int cp) :
            base(card)
        {
            this.cp = cp;
            this.tex = tex;
            this.health = health;



        }

        /// <summary>
        /// The sums resolve to a 300x188 picture at (XModifier + 195, YModifier + 56), with HP text
        /// at y offset 106 and CP text at 170. The transparency value fills all four colour
        /// channels of every tint.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, int transparency)
        {
            spriteBatch.Draw(tex, new Rectangle(card.XModifier + 275 - 150 + 70, card.YModifier + 20 + (30 + 6), 300, 188), new Color(transparency, transparency, transparency, transparency));
            spriteBatch.DrawString(card.Font, "HP: " + health, new Vector2(card.XModifier + 210, card.YModifier + 35 + 71), new Color(transparency, transparency, transparency, transparency));
            spriteBatch.DrawString(card.Font, "CP: " + cp, new Vector2(card.XModifier + 210, card.YModifier + 12 + 158), new Color(transparency, transparency, transparency, transparency));
       

        }
    }
}
