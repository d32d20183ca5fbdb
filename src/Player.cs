/*
 * Holds a player's stats and cards: a Deck used for play plus a separate box list of owned cards
 * not in the deck. The properties store and return values exactly as given. Drawing goes through
 * the deck, and canDraw reports whether a card remains so callers can check before drawCard, which
 * needs a nonempty deck.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Sample{
    class Player
    {

        /// <summary>
        /// Starting values are 15 health out of 15, 100 zen, 6 card power out of 6, and level 1.
        /// </summary>
        private int health = 15;
        private int zen = 100;
        Deck deck;
        int maxhealth = 15;
        int cardPower = 6;
        int maxcardPower = 6;
        int level = 1;
        int HPlevel = 1;
        int CPlevel = 1;
        int nextHp = 5;
        int nextCP = 5;
        /// <summary>
        /// Cards owned but not in the deck. ManageDeck moves cards between this list and the deck's
        /// Cards.
        /// </summary>
        List<Card> boxCards = new List<Card>();
        int exp = 0;
        int battlesWon = 0;

       

        public Player()
        {
            deck = new Deck();
        }

        public int Health
        {
            get { return health; }
            set { health = value; }
        }

        public int Wins
        {
            get { return battlesWon; }
            set { battlesWon = value; }
        }

        public int HpLvl
        {
            get { return HPlevel; }
            set { HPlevel = value; }
        }

        public int CpLvl
        {
            get { return CPlevel; }
            set { CPlevel = value; }
        }

        public int CpNext
        {
            get { return nextCP; }
            set { nextCP = value; }
        }

        public int HpNext
        {
            get { return nextHp; }
            set { nextHp = value; }
        }

        public int EXP
        {
            get { return exp; }
            set { exp = value; }
        }

        public int Lvl
        {
            get { return level; }
            set { level = value; }
        }

        public int Zen
        {
            get { return zen; }
            set { zen = value; }
        }

        /// <summary>
        /// Exposes the Deck object itself, so changes made through it act on the same deck that
        /// drawCard uses.
        /// </summary>
        public Deck Cards
        {
            get { return deck; }
            set { deck = value; }
        }

        public List<Card> BoxCards
        {
            get { return boxCards; }
            set { boxCards = value; }
        }

        public int MaxHealth
        {
            get { return maxhealth; }
            set { maxhealth = value; }
        }

        public int CardPower
        {
            get { return cardPower; }
            set { cardPower = value; }
        }

        public int MaxCardPower
        {
            get { return maxcardPower; }
            set { maxcardPower = value; }
        }

        /// <summary>
        /// Adds the card to the deck's drawable cards, not to the box.
        /// </summary>
        public void addCard(Card c)
        {
            deck.addCard(c);
        }

        public Card drawCard()
        {
            return deck.draw();
        }

        /// <summary>
        /// True while the deck has at least one card left to draw; cards in DeadPile are not
        /// counted.
        /// </summary>
        public bool canDraw()
        {
            if (deck.CardsLeft > 0)
                return true;
            else
                return false;
        }



    }
}
