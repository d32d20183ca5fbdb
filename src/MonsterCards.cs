/*
 * Builds the game's card catalogue on demand. Each factory method constructs a fresh Card from the
 * shared texture array, the first font and fixed values, and FindCard maps a card's display name
 * to its factory. The texture array and both fonts are handed in once through the constructor and
 * kept for the object's life, so every card made afterwards draws from the same texture set. The
 * shop uses FindCard to turn stored names back into cards, both to fill its stock and to rebuild a
 * player's lists after sorting them by name.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Sample
{
    /// <summary>
    /// A name-keyed card factory with no per-card state. Every call to a factory runs `new`, so
    /// calling the same factory twice yields two separate Card objects with equal values, and
    /// changing one never affects the other.
    /// </summary>
    class MonsterCards
    {
        /// <summary>
        /// Texture table that every factory indexes. Slot 00 goes to all cards, and slots 01
        /// through 52 each go to exactly one card in listing order. The array therefore needs at
        /// least 53 entries; with fewer, the later factories throw IndexOutOfRangeException when
        /// called.
        /// </summary>
        Texture2D[] texs;
        /// <summary>
        /// The font passed into every Card built by this class.
        /// </summary>
        SpriteFont font;
        /// <summary>
        /// Second font; this class only stores it and hands it out through Font2.
        /// </summary>
        SpriteFont font2;

        /// <summary>
        /// Stores the caller's references as given, so the array is shared rather than copied, and
        /// later changes to its slots show up in cards built afterwards. Nothing is checked here,
        /// so a null or short array only fails when a factory indexes it.
        /// </summary>
        public MonsterCards(Texture2D[] texs, SpriteFont font, SpriteFont font2)
        {
            this.texs = texs;
            this.font = font;
            this.font2 = font2;
        }

        /// <summary>
        /// Read-only access to the font the cards are built with.
        /// </summary>
        public SpriteFont Font
        {
            get { return font; }
        }

        /// <summary>
        /// Read-only access to the second font for code that needs it.
        /// </summary>
        public SpriteFont Font2
        {
            get { return font2; }
        }

        /// <summary>
        /// Resolves a name by testing it against each card's display string with string.Equals,
        /// which is ordinal and case-sensitive, so "rott" or "Red sting" do not match. A null name
        /// throws NullReferenceException on the first comparison.
        /// </summary>
        public Card FindCard(string name)
        {
            // The keys are the same strings the factories put on their cards, including the space
            // in "Red Sting", so feeding a card's Name back in returns an equal card. A string
            // with no branch, such as a misspelled name, falls through to the final else and
            // yields Zom; "Zom" itself is resolved the same way.
            if (name.Equals("Rott"))
                return Rott();
            else if (name.Equals("Ponchy"))
                return Ponchy();
            else if (name.Equals("Grizz"))
                return Grizz();
            else if (name.Equals("Sting"))
                return Sting();
            else if (name.Equals("Red Sting"))
                return RedSting();
            else if (name.Equals("Wing"))
                return Wing();
            else if (name.Equals("Blob"))
                return Blob();
            else if (name.Equals("Brainy"))
                return Brainy();
            else if (name.Equals("Storm"))
                return Storm();
            else if (name.Equals("Tiny"))
                return Tiny();
            else if (name.Equals("Goop"))
                return Goop();
            else if (name.Equals("Yelo"))
                return Yelo();
            else if (name.Equals("Spike"))
                return Spike();
            else if (name.Equals("Blud"))
                return Blud();
            else if (name.Equals("Uni"))
                return Uni();
            else if (name.Equals("Dino"))
                return Dino();
            else if (name.Equals("Drake"))
                return Drake();
            else if (name.Equals("Gold"))
                return Gold();
            else if (name.Equals("Tox"))
                return Tox();
            else if (name.Equals("Gorf"))
                return Gorf();
            else if (name.Equals("Toad"))
                return Toad();
            else if (name.Equals("Gator"))
                return Gator();
            else if (name.Equals("Poof"))
                return Poof();
            else if (name.Equals("Ghois"))
                return Ghois();
            else if (name.Equals("Doom"))
                return Doom();
            else if (name.Equals("Shock"))
                return Shock();
            else if (name.Equals("Tect"))
                return Tect();
            else if (name.Equals("Liom"))
                return Liom();
            else if (name.Equals("Zile"))
                return Zile();
            else if (name.Equals("Mole"))
                return Mole();
            else if (name.Equals("Mok"))
                return Mok();
            else if (name.Equals("Dap"))
                return Dap();
            else if (name.Equals("OctaB"))
                return OctaB();
            else if (name.Equals("OctaG"))
                return OctaG();
            else if (name.Equals("Orc"))
                return Orc();
            else if (name.Equals("Pixy"))
                return Pixy();
            else if (name.Equals("Vine"))
                return Vine();
            else if (name.Equals("Squeek"))
                return Squeek();
            else if (name.Equals("Horn"))
                return Horn();
            else if (name.Equals("Bot"))
                return Bot();
            else if (name.Equals("Mech"))
                return Mech();
            else if (name.Equals("Tooth"))
                return Tooth();
            else if (name.Equals("Ratle"))
                return Ratle();
            else if (name.Equals("Web"))
                return Web();
            else if (name.Equals("Buck"))
                return Buck();
            else if (name.Equals("Suny"))
                return Suny();
            else if (name.Equals("Spin"))
                return Spin();
            else if (name.Equals("Toise"))
                return Toise();
            else if (name.Equals("Wiz"))
                return Wiz();
            else if (name.Equals("Waer"))
                return Waer();
            else if (name.Equals("Dig"))
                return Dig();
            else
                return Zom();
        }
        /// <summary>
        /// The argument order is: shared back texture, card texture, name, two integers, the type
        /// string, one more integer, the font and a final integer. Shop reads Name, CardType, Atk,
        /// Tax, Price and CardTex back from the result. Rott takes texture slot 01, and each later
        /// factory takes the next slot.
        /// </summary>
        public Card Rott()
        {
            return new Card(
                   texs[00], texs[01],
                   "Rott",
                   1, 1,
                   "Monster", 5
                   , font, 10);
        }
        public Card Ponchy()
        {
            return new Card(
                   texs[00], texs[02],
                   "Ponchy",
                   2, 2,
                   "Monster", 6
                   , font, 35);
        }
        /// <summary>
        /// One of the eight cards in the non-castle shop stock.
        /// </summary>
        public Card Grizz()
        {
            return new Card(
                   texs[00], texs[03],
                   "Grizz",
                   4, 5,
                   "Monster", 5
                   , font, 400);
        }
        public Card Sting()
        {
            return new Card(
                   texs[00], texs[04],
                   "Sting",
                   1, 3,
                   "Monster", 4
                   , font, 175);
        }
        /// <summary>
        /// The method name drops the space, but the card name and FindCard's key both keep it as
        /// "Red Sting". Abbreviating either string would send this card to Zom when a list is
        /// rebuilt by name.
        /// </summary>
        public Card RedSting()
        {
            return new Card(
                   texs[00], texs[05],
                   "Red Sting",
                   2, 4,
                   "Monster", 6
                   , font, 225);
        }
        public Card Wing()
        {
            return new Card(
                   texs[00], texs[06],
                   "Wing",
                   1, 3,
                   "Monster", 5
                   , font, 185);
        }
        /// <summary>
        /// Blob, Goop and Yelo share the same four leading numbers and the "Monster" type; Blob
        /// differs from the other two only in its final value.
        /// </summary>
        public Card Blob()
        {
            return new Card(
                   texs[00], texs[07],
                   "Blob",
                   0, 1,
                   "Monster", 3
                   , font, 20);
        }
        public Card Brainy()
        {
            return new Card(
                   texs[00], texs[08],
                   "Brainy",
                   1, 1,
                   "Monster", 3
                   , font, 10);
        }
        public Card Storm()
        {
            return new Card(
                   texs[00], texs[09],
                   "Storm",
                   2, 2,
                   "Monster", 6
                   , font, 50);
        }
        public Card Tiny()
        {
            return new Card(
                   texs[00], texs[10],
                   "Tiny",
                   1, 2,
                   "Monster", 4
                   , font, 75);
        }
        public Card Goop()
        {
            return new Card(
                   texs[00], texs[11],
                   "Goop",
                   0, 1,
                   "Monster", 3
                   , font, 24);
        }
        /// <summary>
        /// Yelo matches Goop value for value; the two differ only in name and card texture.
        /// </summary>
        public Card Yelo()
        {
            return new Card(
                   texs[00], texs[12],
                   "Yelo",
                   0, 1,
                   "Monster", 3
                   , font, 24);
        }
        public Card Spike()
        {
            return new Card(
                   texs[00], texs[13],
                   "Spike",
                   3, 4,
                   "Monster", 7
                   , font, 300);
        }
        public Card Blud()
        {
            return new Card(
                   texs[00], texs[14],
                   "Blud",
                   0, 1,
                   "Monster", 5
                   , font, 30);
        }
        public Card Uni()
        {
            return new Card(
                   texs[00], texs[15],
                   "Uni",
                   0, 1,
                   "Monster", 4
                   , font, 30);
        }
        public Card Dino()
        {
            return new Card(
                   texs[00], texs[16],
                   "Dino",
                   1, 3,
                   "Monster", 7
                   , font, 200);
        }
        public Card Drake()
        {
            return new Card(
                   texs[00], texs[17],
                   "Drake",
                   0, 3,
                   "Monster", 32
                   , font, 400);
        }
        /// <summary>
        /// One of three "Tax" cards here, with Gorf and Mok. Each passes 0 in the slot after the
        /// type string. Shop shows such cards with dashes in its table columns and with "CP: +" and
        /// their Atk value in the detail panel.
        /// </summary>
        public Card Gold()
        {
            return new Card(
                   texs[00], texs[18],
                   "Gold",
                   0, 5,
                   "Tax", 0
                   , font, 100);
        }
        /// <summary>
        /// Tox and Horn share 1000, the largest final value of any card here.
        /// </summary>
        public Card Tox()
        {
            return new Card(
                   texs[00], texs[19],
                   "Tox",
                   5, 8,
                   "Monster", 10
                   , font, 1000);
        }
        /// <summary>
        /// A "Tax" card that is part of the non-castle shop stock.
        /// </summary>
        public Card Gorf()
        {
            return new Card(
                   texs[00], texs[20],
                   "Gorf",
                   0, 6,
                   "Tax", 0
                   , font, 120);
        }
        public Card Toad()
        {
            return new Card(
                   texs[00], texs[21],
                   "Toad",
                   1, 2,
                   "Monster", 6
                   , font, 70);
        }
        public Card Gator()
        {
            return new Card(
                   texs[00], texs[22],
                   "Gator",
                   2, 3,
                   "Monster", 7
                   , font, 150);
        }
        public Card Poof()
        {
            return new Card(
                   texs[00], texs[23],
                   "Poof",
                   0, 1,
                   "Monster", 3
                   , font, 30);
        }
        public Card Ghois()
        {
            return new Card(
                   texs[00], texs[24],
                   "Ghois",
                   0, 1,
                   "Monster", 4
                   , font, 20);
        }
        public Card Doom()
        {
            return new Card(
                   texs[00], texs[25],
                   "Doom",
                   2, 4,
                   "Monster", 6
                   , font, 300);
        }
        public Card Shock()
        {
            return new Card(
                   texs[00], texs[26],
                   "Shock",
                   1, 3,
                   "Monster", 4
                   , font, 200);
        }
        public Card Tect()
        {
            return new Card(
                   texs[00], texs[27],
                   "Tect",
                   0, 2,
                   "Monster", 7
                   , font, 160);
        }
        public Card Liom()
        {
            return new Card(
                   texs[00], texs[28],
                   "Liom",
                   2, 4,
                   "Monster", 7
                   , font, 400);
        }
        public Card Zile()
        {
            return new Card(
                   texs[00], texs[29],
                   "Zile",
                   0, 1,
                   "Monster", 2
                   , font, 30);
        }
        public Card Mole()
        {
            return new Card(
                   texs[00], texs[30],
                   "Mole",
                   0, 1,
                   "Monster", 5
                   , font, 20);
        }
        /// <summary>
        /// A "Tax" card that is part of the second castle stock list.
        /// </summary>
        public Card Mok()
        {
            return new Card(
                   texs[00], texs[31],
                   "Mok",
                   0, 10,
                   "Tax", 0
                   , font, 300);
        }
        public Card Dap()
        {
            return new Card(
                   texs[00], texs[32],
                   "Dap",
                   1, 1,
                   "Monster", 3
                   , font, 10);
        }
        /// <summary>
        /// OctaB and OctaG pass identical values, so only their names and card textures tell them
        /// apart.
        /// </summary>
        public Card OctaB()
        {
            return new Card(
                   texs[00], texs[33],
                   "OctaB",
                   1, 1,
                   "Monster", 4
                   , font, 15);
        }
        public Card OctaG()
        {
            return new Card(
                   texs[00], texs[34],
                   "OctaG",
                   1, 1,
                   "Monster", 4
                   , font, 15);
        }
        public Card Orc()
        {
            return new Card(
                   texs[00], texs[35],
                   "Orc",
                   2, 5,
                   "Monster", 10
                   , font, 600);
        }
        /// <summary>
        /// One of two "Heal" cards, with Suny. Shop shows these with "HP: +" and their Atk value
        /// instead of POW and TAX, and with dashes in its table columns.
        /// </summary>
        public Card Pixy()
        {
            return new Card(
                   texs[00], texs[36],
                   "Pixy",
                   0, 10,
                   "Heal", 0
                   , font, 500);
        }
        public Card Vine()
        {
            return new Card(
                   texs[00], texs[37],
                   "Vine",
                   1, 3,
                   "Monster", 18
                   , font, 300);
        }
        public Card Squeek()
        {
            return new Card(
                   texs[00], texs[38],
                   "Squeek",
                   0, 1,
                   "Monster", 3
                   , font, 22);
        }
        public Card Horn()
        {
            return new Card(
                   texs[00], texs[39],
                   "Horn",
                   3, 7,
                   "Monster", 10
                   , font, 1000);
        }
        public Card Bot()
        {
            return new Card(
                   texs[00], texs[40],
                   "Bot",
                   3, 3,
                   "Monster", 4
                   , font, 150);
        }
        public Card Mech()
        {
            return new Card(
                   texs[00], texs[41],
                   "Mech",
                   1, 1,
                   "Monster", 5
                   , font, 14);
        }
        public Card Tooth()
        {
            return new Card(
                   texs[00], texs[42],
                   "Tooth",
                   1, 3,
                   "Monster", 6
                   , font, 250);
        }
        public Card Ratle()
        {
            return new Card(
                   texs[00], texs[43],
                   "Ratle",
                   1, 2,
                   "Monster", 5
                   , font, 75);
        }
        public Card Web()
        {
            return new Card(
                   texs[00], texs[44],
                   "Web",
                   0, 2,
                   "Monster", 4
                   , font, 90);
        }
        public Card Buck()
        {
            return new Card(
                   texs[00], texs[45],
                   "Buck",
                   1, 1,
                   "Monster", 2
                   , font, 5);
        }
        /// <summary>
        /// A "Heal" card that is part of the non-castle shop stock.
        /// </summary>
        public Card Suny()
        {
            return new Card(
                   texs[00], texs[46],
                   "Suny",
                   0, 5,
                   "Heal", 0
                   , font, 150);
        }
        public Card Spin()
        {
            return new Card(
                   texs[00], texs[47],
                   "Spin",
                   0, 2,
                   "Monster", 4
                   , font, 90);
        }
        public Card Toise()
        {
            return new Card(
                   texs[00], texs[48],
                   "Toise",
                   3, 6,
                   "Monster", 25
                   , font, 600);
        }
        public Card Wiz()
        {
            return new Card(
                   texs[00], texs[49],
                   "Wiz",
                   2, 2,
                   "Monster", 5
                   , font, 60);
        }
        public Card Waer()
        {
            return new Card(
                   texs[00], texs[50],
                   "Waer",
                   3, 4,
                   "Monster", 6
                   , font, 200);
        }
        public Card Dig()
        {
            return new Card(
                   texs[00], texs[51],
                   "Dig",
                   1, 3,
                   "Monster", 12
                   , font, 300);
        }
        /// <summary>
        /// The last factory. It reads slot 52, the highest index used, and it is also what FindCard
        /// returns for any name it does not recognise.
        /// </summary>
        public Card Zom()
        {
            return new Card(
                   texs[00], texs[52],
                   "Zom",
                   2, 2,
                   "Monster", 3
                   , font, 50);
        }

    }
}
