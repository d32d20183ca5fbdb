/*
 * Fills an enemy's deck with monster cards chosen by enemyNum, adding them to the inherited cards
 * list in the order shown. enemyNum 0, 1 and 2 give 8, 9 and 13 cards, and any other value adds
 * none here.
 */
namespace Sample
{
    class Enemy1Deck : Deck
    {
        public Enemy1Deck(int enemyNum, MonsterCards mc)
        {
            if (enemyNum == 0)
            {            
                
                // Each entry is a separate call on mc, and some kinds appear in more than one
                // deck: Tooth is in all three, Tect in decks 0 and 2, and Drake in decks 1 and 2.
                cards.Add(mc.Tect());
                cards.Add(mc.Blud());
                cards.Add(mc.Bot());
                cards.Add(mc.Tiny());
                cards.Add(mc.Spike());
                cards.Add(mc.Tox());
                cards.Add(mc.Waer());
                cards.Add(mc.Tooth());
            }
            else if (enemyNum == 1)
            {
                cards.Add(mc.Orc());
                cards.Add(mc.Doom());
                cards.Add(mc.Shock());
                cards.Add(mc.Gator());
                cards.Add(mc.Tooth());
                cards.Add(mc.Wing());
                cards.Add(mc.Storm());
                cards.Add(mc.Spin());
                cards.Add(mc.Drake());
            }
            else if (enemyNum == 2)
            {
                cards.Add(mc.Sting());
                cards.Add(mc.RedSting());
                cards.Add(mc.Dig());
                cards.Add(mc.Liom());
                cards.Add(mc.Horn());
                cards.Add(mc.Tooth());
                cards.Add(mc.Drake());
                cards.Add(mc.Tect());
                cards.Add(mc.Toad());
                cards.Add(mc.Toise());
                cards.Add(mc.Dino());
                cards.Add(mc.Grizz());
                cards.Add(mc.Vine());
            }
        }
    }
}
