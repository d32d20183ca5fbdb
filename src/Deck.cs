/*
 * Holds the cards that can still be drawn and a pile of cards already drawn. Each draw takes a
 * random card out of the first list and appends it to the second, so drawing moves a card instead
 * of copying or dropping it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Sample
{
    class Deck
    {
        protected List<Card> cards = new List<Card>();
        protected Random rndGen = new Random();
        protected List<Card> deadPile = new List<Card>();

        public Deck()
        {
        }

        public int CardsLeft
        {
            get { return cards.Count; }
        }

        public List<Card> DeadPile
        {
            get { return deadPile; }
            set { deadPile = value; }
        }

        public List<Card> Cards
        {
            get { return cards; }
            set { cards = value; }
        }

        /// <summary>
        /// Needs at least one card. On an empty list Next(0, 0) returns 0 and cards[0] throws,
        /// which is why Player.canDraw checks CardsLeft first.
        /// </summary>
        public Card draw()
        {
            int num = rndGen.Next(0, cards.Count);
            Card temp = cards[num];
            deadPile.Add(temp);
            cards.RemoveAt(num);

            return temp;
        }

        public void addCard(Card card)
        {
            cards.Add(card);
        }

    }
}
