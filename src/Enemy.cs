/*
 * Turns a Card into an enemy whose combat stats can change during play, and draws it as a card.
 * The constructor takes attack and health from the card. The properties let other code read and
 * change health, CP, the card and attack. Draw places the frame, art and stat text at fixed spots,
 * shifted by the card's modifiers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sample {
    internal class Enemy {
        protected int health;
        private int atk;
        protected Card card;
        /// <summary>
        /// CP starts at zero and changes only through its setter.
        /// </summary>
        protected int cp = 0;

        public Enemy(Card card) {
            // Integer division halves high attack, so Atk 9 becomes 4, while Atk 5 stays 5.
            if (card.Atk > 5) {
                this.atk = card.Atk / 2;
            }
            else
                this.atk = card.Atk;
            this.health = card.Health;
            this.card = card;
        }

        public int Health {
            get {
                return health;
            }
            set {
                health = value;
            }
        }

        public int CP {
            get {
                return cp;
            }
            set {
                cp = value;
            }
        }

        public Card EnemyCard {
            get {
                return card;
            }
            set {
                card = value;
            }
        }

        public int ATK {
            get {
                return atk;
            }
            set {
                atk = value;
            }
        }

        public virtual void Draw(SpriteBatch spriteBatch, int transparency) {
            // The same transparency value goes into all four colour channels, so 0 hides the card
            // and 255 draws it fully.
            spriteBatch.Draw(card.Tex, new Rectangle(343 + card.XModifier, 55 + 15 + card.YModifier, 115, 158), new Color(transparency, transparency, transparency, transparency));
            spriteBatch.Draw(card.CardTex, new Rectangle(376 + card.XModifier, 84 + 15 + card.YModifier, 50, 50), new Color(transparency, transparency, transparency, transparency));
            // The stat text stays black; only its alpha follows transparency.
            spriteBatch.DrawString(card.Font, "POW: " + atk, new Vector2(358 + card.XModifier, 135 + 15 + card.YModifier), new Color(0, 0, 0, transparency));
            spriteBatch.DrawString(card.Font, "HP: " + health, new Vector2(358 + card.XModifier, 162 + 15 + card.YModifier), new Color(0, 0, 0, transparency));
        }
    }
}
