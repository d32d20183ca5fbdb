/*
 * Runs the overworld map, which is a set of numbered nodes the player walks between, and hands off
 * into levels, random and boss battles, and screen fades. Update first checks signals raised by
 * the current level (InBattle, BattleCount, LeaveBack, LeaveNext). It then runs exactly one mode
 * from a fixed priority chain: battle intro, fade out of a battle, fade between map and level,
 * battle, level, intro text slide, cloud clearing, walking, and finally map input in Controller.
 * Draw follows the same modes and paints the battle strips and the fade overlay over everything.
 * Progress shared with levels lives in the unlock arrays and flag fields, which the public
 * properties expose.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Sample
{
    /// <summary>
    /// Owns the player, the current level and the current battle, and makes every switch between
    /// them; the properties below are the only access to this state from outside the class.
    /// </summary>
    class Map
    {
        /// <summary>
        /// Pad whose input is read, passed on to every level and battle the map creates.
        /// </summary>
        PlayerIndex index;
        /// <summary>
        /// Pad state from the previous Controller call; a button counts as pressed only on an
        /// up-to-down change between two calls, so holding it down fires once.
        /// </summary>
        GamePadState prevPad;
        /// <summary>
        /// The active player object; replaced by the level's copy when a level ends, by the
        /// battle's RecycleCards result, or by the snapshot after some losses.
        /// </summary>
        Player player;
        /// <summary>
        /// Passed through unchanged to every level, battle and enemy deck the map builds.
        /// </summary>
        MonsterCards mC;
        /// <summary>
        /// Texture table shared with levels and battles; Draw indexes it at fixed positions, so
        /// reordering the loaded textures changes what appears on the map.
        /// </summary>
        Texture2D[] texs;
        List<Card> cards = new List<Card>();
        /// <summary>
        /// Set by the quit menu entry, by the level's QUITgame request or by a loss that cannot be
        /// continued; the owner reads it through Quit.
        /// </summary>
        bool endGame = false;
        bool menu = false;
        /// <summary>
        /// Pause menu cursor, kept between 0 and 2 by Controller.
        /// </summary>
        int menuNum = 0;
        /// <summary>
        /// True while a level rather than the map is active; flipped by transition and transition2
        /// at full black, or through PLAYINGLEVEL.
        /// </summary>
        bool playingLvl = true;
        /// <summary>
        /// Map node the player stands on or walks to: 0 builds a Town, 1 a Meadow, 3 a Mountain, 4
        /// a Castle, 5 a Forest, 6 a Beach; 2 is a junction that A cannot enter.
        /// </summary>
        int numberSelected = 0;
        /// <summary>
        /// Current battle, null between fights; also briefly holds a throwaway instance that is
        /// built only to recycle the player's cards.
        /// </summary>
        Battle battle;
        /// <summary>
        /// Declared as Meadow, yet Town, Mountain, Castle, Forest and Beach instances are all
        /// stored here, so every level type must be assignable to Meadow.
        /// </summary>
        Meadow level;
        Random rndGen = new Random();
        int shopListNum = 0; 
        /// <summary>
        /// Step threshold for a random encounter: a fight starts once the level character's
        /// BattleCount exceeds it. The constructor sets it to 0, so the first count above zero
        /// triggers; after that it is redrawn from 35 to 699.
        /// </summary>
        int battleNum = 100;
        bool inbattle = false;
        /// <summary>
        /// Brightness and alpha of the full-screen fade, counted from 0 to 255 and back to 0 by
        /// transition or transition2.
        /// </summary>
        int transitionColor = 0;
        /// <summary>
        /// True while the fade is rising toward 255; cleared at the peak, after which the colour
        /// counts back down.
        /// </summary>
        bool transitionGoing = false;
        SpriteFont font;
        Song[] songs;
        /// <summary>
        /// Map position of the walking sprite; 221,161 is also the spot move and moveBack walk to
        /// for node 0.
        /// </summary>
        Vector2 charPosMap = new Vector2(221, 161);
        /// <summary>
        /// Frame counter running 0 to 27; it picks the walking sprite frame and paces cloud drift.
        /// </summary>
        int animateTimer = 0;
        /// <summary>
        /// Unlock flags indexed by node for 0 to 5. Index 4 is set together with index 2, and in
        /// this class it is read only in Draw, where it gates the clouds over area 5; node 6 uses
        /// beatBeach instead.
        /// </summary>
        bool[] areasUnlocked = new bool[6];
        /// <summary>
        /// Road sprites drawn on the map: 0 from the start, 1 after node 1 is first cleared, 2
        /// after node 3, 3 after node 5, each set when its cloud fade in newAreaHappen reaches 0.
        /// </summary>
        bool[] roadsUnlocked = new bool[4];
        SoundBank soundBank;
        bool newArea = false;
        bool moving = false;
        bool movingBack = false;
        /// <summary>
        /// Sideways cloud offsets; cloudX bounces between -8 and 8 in Update, and cloudX2 takes the
        /// same steps but can drift apart after a reveal in newAreaHappen.
        /// </summary>
        int cloudX = 0;
        int cloudX2 = 0;
        /// <summary>
        /// Cloud tints for the two cloud groups; 255 means fully shown, and newAreaHappen counts
        /// them to 0 to fade clouds out.
        /// </summary>
        int cloudTransition1 = 255;
        int cloudTransition2 = 255;
        bool cloudMoveRight = false;
        /// <summary>
        /// Chooses moveBack's route into junction node 2: true when coming from node 3, false when
        /// coming from node 5.
        /// </summary>
        bool direction = false;
        bool item1 = false;
        /// <summary>
        /// Twenty sliding strips for the battle intro, ten entering from each side.
        /// </summary>
        Rectangle[] rndBattleRectRight = new Rectangle[10];
        Rectangle[] rndBattleRectLeft = new Rectangle[10];
        /// <summary>
        /// True while the battle intro strips are sliding; Update calls startRandomBattle instead
        /// of battle.Update during that time.
        /// </summary>
        bool battleIntro = false;
        bool beatBeach = false;
        bool wonGame = false;
        /// <summary>
        /// Exp granted on the next win; recomputed before each battle and added to player.EXP when
        /// the battle ends.
        /// </summary>
        int exp = 100;
        /// <summary>
        /// X of the sliding text on the map; it slides in from -217 and map input waits until it
        /// passes 154.
        /// </summary>
        int indieTextX = -217;
        bool foundStone = false;
        /// <summary>
        /// Castle fights won so far; it picks the castle opponent and reward, and a value above 2
        /// sets wonGame.
        /// </summary>
        int battleCharNum = 0;
        /// <summary>
        /// Song queued when a battle is set up and played by startRandomBattle once the strips
        /// meet.
        /// </summary>
        Song s;
        /// <summary>
        /// Passed to the Mountain level; selectLevel sets it false after the first Mountain is
        /// built.
        /// </summary>
        bool playedMountain = true;
        bool saveGame = false;
        bool saveComp = false; 
        bool firstTime = true; 
        /// <summary>
        /// Copy of the player's stats taken by selectLevel on entering a level, restored after a
        /// continued loss at level 4 or above.
        /// </summary>
        Player prevPlayer;
        /// <summary>
        /// Passed to each new level; selectLevel clears it after the first Meadow is built.
        /// </summary>
        bool playingFirstTime = true;


        /// <summary>
        /// Starts the game inside a Town level with a 24-card deck, areas 0 and 1 and road 0
        /// unlocked, and the intro strips parked off-screen; playingLvl starts true, so the first
        /// frames run the town rather than the map.
        /// </summary>
        public Map(Texture2D[] texs, MonsterCards mC, PlayerIndex index, SpriteFont font, Song[] songs,
            SoundBank soundBank)
        {
           
            this.soundBank = soundBank;
            this.songs = songs;
            this.font = font;
            this.index = index;

            player = new Player();

            // Placeholder until selectLevel stores the first real snapshot.
            prevPlayer = new Player();

            this.mC = mC;
            this.texs = texs;

            //STARTING AREAS
            areasUnlocked[0] = true;
            areasUnlocked[1] = true;

            //NEW AREAS
            areasUnlocked[2] = false;
            areasUnlocked[3] = false;
            areasUnlocked[4] = false;
            areasUnlocked[5] = false;

            //STARTING ROADS
            roadsUnlocked[0] = true;

            roadsUnlocked[1] = false;
            roadsUnlocked[2] = false;
            roadsUnlocked[3] = false;
         
            // Twenty-four addCard calls form the starting deck, one mC call per card.
            player.addCard(mC.Blob());
            player.addCard(mC.Blob());
            player.addCard(mC.Blob());
            player.addCard(mC.Brainy());
            player.addCard(mC.Brainy());
            player.addCard(mC.Brainy());
            player.addCard(mC.Blud());
            player.addCard(mC.Blud());
            player.addCard(mC.Buck());
            player.addCard(mC.Buck());
            player.addCard(mC.Buck());
            player.addCard(mC.Dap());
            player.addCard(mC.Dap());
            player.addCard(mC.Dap());
            player.addCard(mC.Goop());
            player.addCard(mC.OctaB());

            player.addCard(mC.OctaB());
            player.addCard(mC.OctaB());
            player.addCard(mC.Mech());
            player.addCard(mC.Mech());
            player.addCard(mC.Mech());
            player.addCard(mC.Ponchy());
            player.addCard(mC.Pixy());
            player.addCard(mC.Wing());


            // The opening Town is built with its eighth argument true, whereas the Town built by
            // selectLevel passes false there.
            level = new Town(texs, index, player, font, mC, soundBank, areasUnlocked, true, beatBeach, wonGame, foundStone, item1, false, playingFirstTime);

            // Replaces the field's initial 100, so the first random encounter fires as soon as the
            // level's BattleCount exceeds 0.
            battleNum = 0;
            // Parks the strips off-screen: left strips span x -800 to 0 and right strips 800 to
            // 1600, so Draw can paint them every frame without them showing on the 800-wide
            // screen.
            for (int i = 0; i < 10; i++)
            {
                rndBattleRectLeft[i] = new Rectangle(-800, i * 30, 800, 30);
                rndBattleRectRight[i] = new Rectangle(800, i * 30, 800, 30);
            }
                
        }

        /// <summary>
        /// Accessors over the progress fields; AREAS and ROADS return the arrays themselves, so
        /// writes made through them change what Draw and Controller read.
        /// </summary>
        public PlayerIndex playerInddex { get { return index; } set { index = value; } }
        public Player thePlayer { get { return player; } set { player = value; } }
        public bool[] AREAS { get { return areasUnlocked; } set { areasUnlocked = value; } }
        public bool[] ROADS { get { return roadsUnlocked; } set { roadsUnlocked = value; } }
        public bool ITEM { get { return item1; } set { item1 = value; } }
        public bool NEWPLAYING { get { return playingFirstTime; } set { playingFirstTime = value; } }
        public int BCOUNT { get { return battleNum; } set { battleNum = value; } }
        public bool FIRST { get { return firstTime; } set { firstTime = value; } }
        public bool BEATBEACH { get { return beatBeach; } set { beatBeach = value; } }
        public bool PLAYEDMOUNTAIN { get { return playedMountain; } set { playedMountain = value; } }
        public bool FOUNSTONE { get { return foundStone; } set { foundStone = value; } }  
        public int BATTLECHARNUM { get { return battleCharNum; } set { battleCharNum = value; } }
        public bool SAVING { get { return saveGame; } set { saveGame = value; } }
        public bool PLAYINGLEVEL { get { return playingLvl; } set { playingLvl = value; } }
        /// <summary>
        /// Read-only: only the map itself raises the quit request.
        /// </summary>
        public bool Quit { get { return endGame; } }
        public bool SaveComp { get { return saveComp; } set { saveComp = value; } }

        /// <summary>
        /// Advances one frame. The battle triggers run before the mode chain, so a fight set up
        /// this frame already starts its strip intro in the same frame. Exp is computed before the
        /// battle is built because it is passed into the Battle constructor.
        /// </summary>
        public void Update(GameTime gameTime)
        {

            // Three castle wins (battleCharNum 3) mark the game as won; the flag reaches the
            // player through each new Town.
            if (battleCharNum > 2)
                wonGame = true;

            // Wraps at 28, so the counter runs 0 to 27.
            animateTimer++;
            if (animateTimer == 28)
            {
                animateTimer = 0;
            }

            // Clouds move one pixel on even ticks and reverse at ±8, so a full sweep from -8 to 8
            // takes 16 steps, or 32 frames; the turn is decided by cloudX alone.
            if (animateTimer % 2 == 0)
            {
                if (cloudMoveRight)
                {
                    cloudX++;
                    cloudX2++;

                    if (cloudX >= 8)
                        cloudMoveRight = false;
                }

                else
                {
                    cloudX--;
                    cloudX2--;

                    if (cloudX <= -8)
                        cloudMoveRight = true;
                }
            }




            // A quit request from inside a level ends the game through Quit.
            if (level.QUITgame)
                endGame = true;

            // Boss fight requested by the level. exp starts at 100 and is trimmed until exp plus
            // player.EXP is at most 100: with EXP 70 the loop stops at 30, and with EXP 0 exp
            // stays 100.
            if (level.InBattle)
            {
                exp = 100;

                if (player.EXP + exp > 100)
                {
                    while (exp + player.EXP > 100)
                        exp--;
                }
                
                // Rows alternate: left strips sit at y 0, 60 … 540 and right strips at 30, 90 …
                // 570, each 30 tall, so together they cover all 600 pixels as they slide in from
                // opposite sides.
                for (int i = 0; i < 10; i++)
                {
                    rndBattleRectLeft[i] = new Rectangle(-800, i * 60, 800, 30);
                    rndBattleRectRight[i] = new Rectangle(800, i * 60 + 30, 800, 30);
                }

                battleIntro = true;

                // Clears the request so the boss is set up once only.
                level.InBattle = false;

             
                // Node 1 boss. Before area 2 is unlocked it is a first clear: full exp, the
                // argument 100, and battle.Name from the enemy card. On a repeat exp becomes 100 /
                // Lvl trimmed the same way (Lvl 3 with EXP 80 gives 33, trimmed to 20; EXP 100 or
                // more gives 0), the argument is 20 and Name is "None".
                if (numberSelected == 1)
                {
                    if (areasUnlocked[2])
                    {
                        exp = 0;

                        if (player.EXP < 100)
                        {
                            exp = 100 / player.Lvl;
                            while (exp + player.EXP > 100)
                                exp--;
                        }
                    }

                    if(!areasUnlocked[2]){ 
                    battle = new Battle(player, texs, "PlainsBoss", index, rndGen,
                        mC, soundBank, exp, 100, false);
                    // Update runs once right after construction, before enemyCardGet is read.
                    battle.Update();
                    battle.Name = battle.enemyCardGet().Name;
                    }

                    else
                    {
                        battle = new Battle(player, texs, "PlainsBoss", index, rndGen,
                        mC, soundBank, exp, 20, false);
                    battle.Update();
                    battle.Name = "None";
                    }
                }

                else if (numberSelected == 3)
                {
                    // Node 3 boss, same pattern keyed to areasUnlocked[3].
                    if (areasUnlocked[3])
                    {
                        exp = 0;

                        if (player.EXP < 100)
                        {
                            exp = 100 / player.Lvl;
                            while (exp + player.EXP > 100)
                                exp--;
                        }
                    }

                    if (!areasUnlocked[3]){
                        battle = new Battle(player, texs, "MountainBoss", index, rndGen,
                        mC, soundBank, exp, 100, false);
                    battle.Update();
                    battle.Name = battle.enemyCardGet().Name;
                    }

                    else
                    {
                        battle = new Battle(player, texs, "MountainBoss", index, rndGen,
                       mC, soundBank, exp, 20, false);
                    battle.Update();
                    battle.Name = "None";
                    }
                }

                else if (numberSelected == 5)
                {
                    // Node 5 boss, same pattern keyed to areasUnlocked[5].
                    if (areasUnlocked[5])
                    {
                        exp = 0;

                        if (player.EXP < 100)
                        {
                            exp = 100 / player.Lvl;
                            while (exp + player.EXP > 100)
                                exp--;
                        }
                    }

                    if (!areasUnlocked[5]){
                        battle = new Battle(player, texs, "ForestBoss", index, rndGen,
                        mC, soundBank, exp, 100, false);
                    battle.Update();
                    battle.Name = battle.enemyCardGet().Name;
                    }
                    else
                    {
                        battle = new Battle(player, texs, "ForestBoss", index, rndGen,
                        mC, soundBank, exp, 20, false);
                    battle.Update();
                    battle.Name = "None";
                    }
                }

                else if (numberSelected == 6)
                {
                    // Node 6 boss keys its first-clear check on beatBeach, since areasUnlocked has
                    // no index 6.
                    if (beatBeach)
                    {
                        exp = 0;

                        if (player.EXP < 100)
                        {
                            exp = 100 / player.Lvl;
                            while (exp + player.EXP > 100)
                                exp--;
                        }
                    }
                    
                    if (!beatBeach){
                        battle = new Battle(player, texs, "BeachBoss", index, rndGen,
                        mC, soundBank, exp, 100, false);
                    battle.Update();
                    battle.Name = battle.enemyCardGet().Name;
                    }

                    else
                    {
                        battle = new Battle(player, texs, "BeachBoss", index, rndGen,
                       mC, soundBank, exp, 20, false);
                    battle.Update();
                    battle.Name = "None";
                    }
                }
                
                
                // Zeroing BattleCount keeps the random-encounter test below from firing in this
                // same frame; songs[7] is queued for the strips and the current music stops now.
                level.Character.BattleCount = 0;
                s = songs[7];
                MediaPlayer.Stop();
                soundBank.PlayCue("Dimension");
            }

            // Random encounter: fires when the steps counted by the level pass the threshold, but
            // not while the level reports CardRemove or is in its own transition.
            if ((level.Character.BattleCount > battleNum) && !(level.CardRemove == true) 
                && !level.transitioning)
            {

                // Ordinary fights give 100 / Lvl trimmed to the 100 cap: Lvl 2 with EXP 60 gives
                // 50, trimmed to 40; at EXP 100 or more exp stays 0.
                exp = 0;

                if (player.EXP < 100)
                {
                    exp = 100 / player.Lvl;
                    while (exp + player.EXP > 100)
                        exp--;
                }
                soundBank.PlayCue("Dimension");
                s = songs[1];
                MediaPlayer.Stop();

                for (int i = 0; i < 10; i++)
                {
                    rndBattleRectLeft[i] = new Rectangle(-800, i * 60, 800, 30);
                    rndBattleRectRight[i] = new Rectangle(800, i * 60 + 30, 800, 30);
                }

                battleIntro = true;

                // Next(35, 700) returns 35 to 699 inclusive, so the next encounter needs at least
                // 36 counted steps.
                battleNum = rndGen.Next(35, 700);

                // Until the first win every encounter is a FirstBattle on Plains, whatever node is
                // selected.
                if (player.Wins == 0)
                    battle = new FirstBattle(player, texs, "Plains", index, rndGen, mC, soundBank, exp, 5, false);

                else if (numberSelected == 1)
                    battle = new Battle(player, texs, "Plains", index, rndGen,
                        mC, soundBank, exp, 5, false);

                else if (numberSelected == 3)
                    battle = new Battle(player, texs, "Mountain", index, rndGen,
                        mC, soundBank, exp, 5, false);

                else if (numberSelected == 5)
                    battle = new Battle(player, texs, "Forest", index, rndGen,
                        mC, soundBank, exp, 5, false);

                else if (numberSelected == 6)
                    battle = new Battle(player, texs, "Beach", index, rndGen,
                        mC, soundBank, exp, 5, false);

                else if (numberSelected == 4 && battleCharNum == 0)
                {
                    // Castle fights are chosen by battleCharNum: each uses Enemy1Deck for that
                    // index, full exp trimmed to the cap and songs[7]; the two integer arguments
                    // and the texture differ per opponent.
                    s = songs[7];
                    MediaPlayer.Stop();

                    exp = 100;

                    if (player.EXP + exp > 100)
                    {
                        while (exp + player.EXP > 100)
                            exp--;
                    }

                    battle = new BattleEnemy(player, texs, "Castle", index, rndGen,
                        mC, soundBank, exp, 100, new Enemy1Deck(battleCharNum,mC).Cards, 28, 16, texs[84], false);
                }

                else if (numberSelected == 4 && battleCharNum == 1)
                {
                    s = songs[7];
                    MediaPlayer.Stop();

                    exp = 100;

                    if (player.EXP + exp > 100)
                    {
                        while (exp + player.EXP > 100)
                            exp--;
                    }

                    battle = new BattleEnemy(player, texs, "Castle", index, rndGen,
                        mC, soundBank, exp, 100, new Enemy1Deck(battleCharNum, mC).Cards, 34, 24
                        , texs[88], false);
                }

                else if (numberSelected == 4 && battleCharNum == 2)
                {
                    s = songs[7];
                    MediaPlayer.Stop();

                    exp = 100;

                    if (player.EXP + exp > 100)
                    {
                        while (exp + player.EXP > 100)
                            exp--;
                    }

                    battle = new BattleEnemy(player, texs, "Castle", index, rndGen,
                        mC, soundBank, exp, 100, new Enemy1Deck(battleCharNum, mC).Cards, 40, 35, texs[83], false);
                }

                // As with bosses, the battle is updated once before its enemy card is read.
                battle.Update();

                // Next(0, 100) yields 0 to 99 and 70 to 99 is 30 values, so a card drop is named
                // 30% of the time; castle fights always get "None", which later means no card is
                // awarded.
                if (rndGen.Next(0, 100) >= 70 && !(numberSelected == 4))
                {
                    battle.Name = battle.enemyCardGet().Name;
                }
                else
                    battle.Name = "None";

                // Restarts the step count toward the new threshold.
                level.Character.BattleCount = 0;
            }

            // From here exactly one mode runs per frame, in priority order; the intro comes first,
            // so battle.Update is not called while the strips slide.
            if (battleIntro)
            {
                startRandomBattle();
            }

            else if((transitionGoing == true || transitionColor != 0) && battle != null && battle.Continue)
            {
                // Fade used while the current battle reports Continue; it is called twice a frame,
                // so a full rise and fall of 510 steps takes 255 frames.
                transition2();
                    if (transitionGoing == true || transitionColor != 0)
                    {
                        transition2();
                    }
            }

            else if (transitionGoing == true || transitionColor != 0)
            {
                // Map-to-level fade, also stepped twice per frame; level updates and map input
                // wait until the colour is back to 0.
                transition();
                    if (transitionGoing == true || transitionColor != 0)
                    {
                        transition();
                    }
            }

            else if (inbattle == true)
            {
                battle.Update();
         

                // On a win the map leaves battle mode, restarts the node's song and adds the
                // prepared exp, then pays the reward for the kind of fight.
                if (battle.EndBattle == true)
                {
                    player.Wins += 1;
                    inbattle = false;

                    // The node-to-song table here is the same one transition and transition2 use.
                    if (numberSelected == 0)
                    {
                        MediaPlayer.Play(songs[3]);
                    }

                    else if (numberSelected == 1)
                    {
                        MediaPlayer.Play(songs[4]);
                    }

                    else if (numberSelected == 3)
                    {
                        MediaPlayer.Play(songs[9]);
                    }

                    else if (numberSelected == 4)
                    {
                        MediaPlayer.Play(songs[5]);
                    }

                    else if (numberSelected == 5)
                    {
                        MediaPlayer.Play(songs[2]);
                    }

                    else if (numberSelected == 6)
                    {
                        MediaPlayer.Play(songs[8]);
                    }

                    player.EXP += exp;

                    // A boss win is told apart from a random fight in the same area by
                    // battle.Area. The unlock flag is still false at this point, because areas
                    // unlock only when the level later raises LeaveNext; so a first clear pays 100
                    // Zen plus the enemy card and a repeat pays 20.
                    if (numberSelected == 1 && battle.Area.Equals("PlainsBoss"))
                    {
                        if (!areasUnlocked[2])
                        {
                            player.Zen += 100;
                            player.BoxCards.Add(battle.enemyCardGet());
                        }

                        else
                            player.Zen += 20;
                    
                    }

                    else if (numberSelected == 3 && battle.Area.Equals("MountainBoss"))
                    {
                        if (!areasUnlocked[3])
                        {
                            player.BoxCards.Add(battle.enemyCardGet());
                            player.Zen += 100;
                        }
                        else
                            player.Zen += 20;
                    
                    }


                    else if (numberSelected == 4)
                    {
                        // A castle win always pays 100 Zen and the card for that opponent,
                        // advances battleCharNum, and unlike other wins recycles the deck and
                        // refills health and card power at once.
                        player.Zen += 100;
                        if (battleCharNum == 0)
                            player.BoxCards.Add(mC.Tox());

                        else if (battleCharNum == 1)
                            player.BoxCards.Add(mC.Orc());

                        else if (battleCharNum == 2)
                        {
                            player.BoxCards.Add(mC.Horn());
                        }

                        battleCharNum++;

                        if (battle != null)
                            player = battle.RecycleCards(player);

                        player.Health = player.MaxHealth;
                        player.CardPower = player.MaxCardPower;
                    }

                    else if (numberSelected == 5 && battle.Area.Equals("ForestBoss"))
                    {
                        if (!areasUnlocked[5])
                        {
                            player.Zen += 100;
                            player.BoxCards.Add(battle.enemyCardGet());
                        }

                        else
                            player.Zen += 20;
                    }

                    else if (numberSelected == 6 && battle.Area.Equals("BeachBoss"))
                    {
                        if (!beatBeach)
                        {
                            player.Zen += 100;
                            player.BoxCards.Add(battle.enemyCardGet());
                        }

                        else
                            player.Zen += 20;
                    }

                    else
                    {
                        // Random fights (and anything not matched above): a card only when the 30%
                        // roll named one, plus 5 Zen.
                        if (!(battle.Name == "None"))
                            player.BoxCards.Add(battle.enemyCardGet());

                        player.Zen += 5;
                    }

                    // With battle null, the GAMEOVER test below is skipped for this frame.
                    battle = null;
                }

                if (battle != null && battle.GAMEOVER == true)
                {
                    // Below level 4 a loss is forgiven: the player returns to node 0 at 221,161 in
                    // a fresh Town (built with its thirteenth argument true) with cards recycled
                    // and health and card power refilled, keeping EXP, Zen and unlocks.
                    if (player.Lvl < 4)
                    {
                        inbattle = false;
                        MediaPlayer.Play(songs[3]);

                        level = new Town(texs, index, player, font, mC, soundBank, areasUnlocked,
                            false, beatBeach, wonGame, foundStone, item1, true, playingFirstTime);
                        soundBank.PlayCue("hey");

                        // Throwaway battle whose only use is RecycleCards; every such throwaway in
                        // this class passes true as its last argument, while real fights pass
                        // false.
                        battle = new Battle(player, texs, "Plains", index, rndGen, mC,
                            soundBank, exp, 5, true);

                        battle.Update();
                        player.Health = player.MaxHealth;
                        player.CardPower = player.MaxCardPower;
                        player = battle.RecycleCards(player);
                        charPosMap.X = 221;
                        charPosMap.Y = 161;
                        numberSelected = 0;
                    }

                    else if (battle.Continue && !transitionGoing)
                    {
                        // From level 4 on, a loss with Continue (and no fade already running)
                        // restores the selectLevel snapshot but keeps the current Zen; the
                        // snapshot's EXP is 0. The current node's level is rebuilt and a fade
                        // started. Any other loss at level 4 or above ends the game.
                        int z = player.Zen;
                        player = prevPlayer;
                        player.Zen = z;

                        battle = new Battle(player, texs, "Plains", index, rndGen, mC,
                            soundBank, exp, 5, true);
                        battle.Update();
                        player = battle.RecycleCards(player);
                        player.Health = player.MaxHealth;
                        player.CardPower = player.MaxCardPower;

                        // Rebuilds the level as selectLevel does, but leaves playingFirstTime and
                        // playedMountain unchanged.
                        if (numberSelected == 0)
                        {
                            transitionGoing = true;
                            level = new Town(texs, index, player, font, mC, soundBank, areasUnlocked,
                                false, beatBeach, wonGame, foundStone, item1, false, playingFirstTime);

                                if (rndGen.Next(0, 10) < 5)
                                    soundBank.PlayCue("letsgo");

                                else
                                    soundBank.PlayCue("alright");
                        }
                        else if (numberSelected == 1)
                        {
                            transitionGoing = true;
                            level = new Meadow(texs, index, player, mC, item1, soundBank, playingFirstTime);
                            if (rndGen.Next(0, 10) < 5)
                                soundBank.PlayCue("letsgo");

                            else
                                soundBank.PlayCue("alright");
                        }
                        else if (numberSelected == 3)
                        {
                            transitionGoing = true;
                            level = new Mountain(texs, index, player, mC, item1, soundBank, playedMountain, playingFirstTime);
                            if (rndGen.Next(0, 10) < 5)
                                soundBank.PlayCue("letsgo");

                            else
                                soundBank.PlayCue("alright");
                        }

                        else if (numberSelected == 4)
                        {
                            transitionGoing = true;
                            level = new Castle(texs, index, player, font, mC, shopListNum,
                                soundBank, battleCharNum, playingFirstTime);
                            if (rndGen.Next(0, 10) < 5)
                                soundBank.PlayCue("letsgo");

                            else
                                soundBank.PlayCue("alright");
                        }

                        else if (numberSelected == 5)
                        {
                            transitionGoing = true;
                            level = new Forest(texs, index, player, mC, item1, soundBank, foundStone, playingFirstTime);
                            if (rndGen.Next(0, 10) < 5)
                                soundBank.PlayCue("letsgo");

                            else
                                soundBank.PlayCue("alright");
                        }

                        else if (numberSelected == 6)
                        {
                            transitionGoing = true;
                            level = new Beach(texs, index, player, mC, item1, soundBank, playingFirstTime);
                            if (rndGen.Next(0, 10) < 5)
                                soundBank.PlayCue("letsgo");

                            else
                                soundBank.PlayCue("alright");
                        }
                    }

                    else
                        endGame = true;
                }
            }

            else if (playingLvl)
            {
                // Level flags are latched into map fields before level.Update, so a flag raised
                // during this frame's update is picked up on the next frame.
                if (level.FoundStone)
                    foundStone = true;

                if (level.AlreadyTalked)
                    item1 = true;
                level.Update(gameTime);

                // Leaving without clearing: the map takes the level's player, starts the fade back
                // to the map, recycles the cards through a throwaway battle and refills health and
                // card power.
                if (level.Character.LeaveBack == true)
                {
                    player = level.thePlayer;
                    transitionGoing = true;
                    level.Character.LeaveBack = false;
                    battle = new Battle(player, texs, "Beach", index, rndGen, mC,
                                                soundBank, exp, 5, true);
                    battle.Update();

                    if (battle != null)
                        player = battle.RecycleCards(player);

                    battle = null;
                    player.Health = player.MaxHealth;
                    player.CardPower = player.MaxCardPower;
                }

                else if(level.Character.LeaveNext == true)
                {
                    // Leaving after clearing: the same clean-up as leaving back, then the
                    // first-clear unlocks.
                    player = level.thePlayer;

                    battle = new Battle(player, texs, "Beach", index, rndGen, mC,
                                                soundBank, exp, 5, true);
                    battle.Update();

                    if (battle != null)
                        player = battle.RecycleCards(player);

                    battle = null;
                    player.Health = player.MaxHealth;
                    player.CardPower = player.MaxCardPower;

                    // Node 1 opens areas 2 and 4, node 3 opens 3, node 5 opens 5, and each sets
                    // newArea so the cloud reveal plays on the map; node 6 only sets beatBeach,
                    // with no reveal.
                    if (numberSelected == 1 && !areasUnlocked[2])
                    {
                        newArea = true;
                        areasUnlocked[2] = true;
                        areasUnlocked[4] = true; //used to access back door
                    }

                    else if (numberSelected == 3 && !areasUnlocked[3])
                    {
                        newArea = true;
                        areasUnlocked[3] = true;
                    }

                    else if (numberSelected == 5 && !areasUnlocked[5])
                    {
                        newArea = true;
                        areasUnlocked[5] = true;
                    }

                    else if(numberSelected == 6 && !beatBeach)
                    {
                        beatBeach = true;
                    }


                    // The LeaveBack reset does not touch LeaveNext; this flag is reset by the
                    // level itself or by the rebuilt level.
                    transitionGoing = true;
                    level.Character.LeaveBack = false;
                }
            }
           
            //intro credits shows
            else if (indieTextX < 154)
                indieTextX += 8;

            else if(newArea == true)
            {
                // Reached only after the fade and the text slide have finished: from -217 in steps
                // of 8 the text passes 154 after 47 frames, at x 159. Three reveal steps per frame
                // run the 255-step cloud fade in 85 frames.
                newAreaHappen();
                newAreaHappen(); // makes it go faster
                newAreaHappen();
            }

            else if (moving == true)
            {
                // Three one-pixel steps per frame; the walk from node 0 to node 1 covers 106 + 76
                // = 182 pixels, about 61 frames.
                move();
                move();// makes it move faster
                move();
            }

            else if(movingBack == true)
            {
                // Same three-steps-per-frame pace for walking back along an edge.
                moveBack();
                moveBack();
                moveBack();
            }

            else
                Controller();
        }

        //includes all the controls needed wtihout going into a level
        public void Controller()
        {
            // Reads the pad once per call, and only one input screen is handled: title,
            // save-complete panel, pause menu, then map navigation.
            GamePadState currentPad = GamePad.GetState(index);
            // CONTROLS
            if (firstTime == true)
            {
                // On the title screen only Start works; it dismisses the title and opens the pause
                // menu.
                if (currentPad.IsButtonDown(Buttons.Start) && prevPad.IsButtonUp(Buttons.Start))
                {
                    soundBank.PlayCue("select");
                    firstTime = false;
                    menu = true;


                }
            }

            else if (saveComp)
            {
                // The save-complete panel blocks other input until A is pressed.
                if (currentPad.IsButtonDown(Buttons.A) && prevPad.IsButtonUp(Buttons.A))
                {
                    soundBank.PlayCue("select");
                    saveComp = false;

                }
            }

            else if (menu)
            {
                // Down and up move the cursor, clamped to 0 to 2, with a sound only when it
                // actually moves.
                if (currentPad.IsButtonDown(Buttons.DPadDown) && prevPad.IsButtonUp(Buttons.DPadDown) ||
                        currentPad.IsButtonDown(Buttons.LeftThumbstickDown) && prevPad.IsButtonUp(Buttons.LeftThumbstickDown))
                {
                    if (menuNum != 2)
                    {
                        menuNum++;
                        soundBank.PlayCue("move");
                    }
                }

                else if (currentPad.IsButtonDown(Buttons.DPadUp) && prevPad.IsButtonUp(Buttons.DPadUp) ||
                         currentPad.IsButtonDown(Buttons.LeftThumbstickUp) && prevPad.IsButtonUp(Buttons.LeftThumbstickUp))
                {
                    if (menuNum != 0)
                    {
                        menuNum--;
                        soundBank.PlayCue("move");
                    }
                }

                else if (currentPad.IsButtonDown(Buttons.A) && prevPad.IsButtonUp(Buttons.A))
                {
                    // Entry 0 closes the menu, 1 sets saveGame for the owner to read through
                    // SAVING, and 2 ends the game.
                    if (menuNum == 0)
                    {
                        soundBank.PlayCue("select");
                        menu = false;
                    }
                    else if (menuNum == 1)
                    {
                        soundBank.PlayCue("select");
                        saveGame = true;
                    }
                    else if (menuNum == 2)
                        endGame = true;

                }

                else if (currentPad.IsButtonDown(Buttons.Start) && prevPad.IsButtonUp(Buttons.Start) ||
                        currentPad.IsButtonDown(Buttons.B) && prevPad.IsButtonUp(Buttons.B))
                {
                    // Start or B also close the menu, whatever entry the cursor is on.
                    soundBank.PlayCue("select");
                    menu = false;
                }
            }

            else
            {
                // Map nodes form a small graph. Forward edges set moving and most check an unlock
                // flag first; backward edges set movingBack. Every step rerolls shopListNum, 0 or
                // 1 with even odds, because Next(0, 10) > 4 is true for 5 to 9.
                if (currentPad.IsButtonDown(Buttons.DPadLeft) && prevPad.IsButtonUp(Buttons.DPadLeft) ||
                     currentPad.IsButtonDown(Buttons.LeftThumbstickLeft) && prevPad.IsButtonUp(Buttons.LeftThumbstickLeft))
                {
                    // Node 1 back to node 0 uses move, whose node 0 case walks X down to 221 and
                    // then Y down to 161.
                    if (numberSelected == 1)
                    {
                        numberSelected--;
                        moving = true;
                        soundBank.PlayCue("move");

                        if (rndGen.Next(0, 10) > 4)
                            shopListNum = 0;

                        else
                            shopListNum = 1;
                    }
                    else if (numberSelected == 5)
                    {
                        // Node 5 back to junction 2 with direction false, so moveBack takes the
                        // lower route; node 3 back to 2 below sets true.
                        numberSelected = 2;
                        direction = false;
                        movingBack = true;
                        soundBank.PlayCue("move");

                        if (rndGen.Next(0, 10) > 4)
                            shopListNum = 0;

                        else
                            shopListNum = 1;
                    }

                    else if (numberSelected == 3)
                    {
                        numberSelected--;
                        direction = true;
                        movingBack = true;
                        soundBank.PlayCue("move");

                        if (rndGen.Next(0, 10) > 4)
                            shopListNum = 0;

                        else
                            shopListNum = 1;
                    }

                    else if (numberSelected == 2)
                    {
                        numberSelected--;
                        movingBack = true;
                        soundBank.PlayCue("move");

                        if (rndGen.Next(0, 10) > 4)
                            shopListNum = 0;

                        else
                            shopListNum = 1;
                    }

                    else if (numberSelected == 6)
                    {
                        numberSelected--;
                        movingBack = true;
                        soundBank.PlayCue("move");

                        if (rndGen.Next(0, 10) > 4)
                            shopListNum = 0;

                        else
                            shopListNum = 1;
                    }
                }

                else if (currentPad.IsButtonDown(Buttons.DPadRight) && prevPad.IsButtonUp(Buttons.DPadRight) ||
                    currentPad.IsButtonDown(Buttons.LeftThumbstickRight) && prevPad.IsButtonUp(Buttons.LeftThumbstickRight))
                {
                    // Right: 0→1 needs area 1, 1→2 needs area 2, 3→4 needs area 3, 5→6 needs area
                    // 5.
                    if (numberSelected == 0)
                    {
                        if (areasUnlocked[1])
                        {
                            numberSelected++;
                            moving = true;
                            soundBank.PlayCue("move");

                            if (rndGen.Next(0, 10) > 4)
                                shopListNum = 0;

                            else
                                shopListNum = 1;
                        }
                    }

                    else if (numberSelected == 1)
                    {
                        if (areasUnlocked[2])
                        {
                            numberSelected++;
                            moving = true;
                            soundBank.PlayCue("move");

                            if (rndGen.Next(0, 10) > 4)
                                shopListNum = 0;

                            else
                                shopListNum = 1;
                        }
                    }

                    else if (numberSelected == 3)
                    {
                        if (areasUnlocked[3])
                        {
                            numberSelected++;
                            moving = true;
                            soundBank.PlayCue("move");

                            if (rndGen.Next(0, 10) > 4)
                                shopListNum = 0;

                            else
                                shopListNum = 1;
                        }
                    }

                    else if (numberSelected == 5)
                    {
                        if (areasUnlocked[5])
                        {
                            numberSelected++;
                            moving = true;
                            soundBank.PlayCue("move");

                            if (rndGen.Next(0, 10) > 4)
                                shopListNum = 0;

                            else
                                shopListNum = 1;
                        }
                    }
                }

                else if (currentPad.IsButtonDown(Buttons.DPadUp) && prevPad.IsButtonUp(Buttons.DPadUp) ||
                     currentPad.IsButtonDown(Buttons.LeftThumbstickUp) && prevPad.IsButtonUp(Buttons.LeftThumbstickUp))
                {
                    // Up: 1→0, 2→3 (needs area 2), 3→4 (needs area 3) walk forward; 5→2 and 6→5
                    // walk back.
                    if (numberSelected == 1)
                    {
                        numberSelected--;
                        moving = true;
                        soundBank.PlayCue("move");

                        if (rndGen.Next(0, 10) > 4)
                            shopListNum = 0;

                        else
                            shopListNum = 1;
                    }

                    else if (numberSelected == 2)
                    {
                        if (areasUnlocked[2])
                        {
                            numberSelected = 3;
                            moving = true;
                            soundBank.PlayCue("move");

                            if (rndGen.Next(0, 10) > 4)
                                shopListNum = 0;

                            else
                                shopListNum = 1;
                        }
                    }

                    else if (numberSelected == 5)
                    {
                        numberSelected = 2;
                        direction = false;
                        movingBack = true;
                        soundBank.PlayCue("move");

                        if (rndGen.Next(0, 10) > 4)
                            shopListNum = 0;

                        else
                            shopListNum = 1;
                    }

                    else if (numberSelected == 3)
                    {
                        if (areasUnlocked[3])
                        {
                            numberSelected++;
                            moving = true;
                            soundBank.PlayCue("move");

                            if (rndGen.Next(0, 10) > 4)
                                shopListNum = 0;

                            else
                                shopListNum = 1;
                        }
                    }

                    else if (numberSelected == 6)
                    {
                        numberSelected--;
                        movingBack = true;
                        soundBank.PlayCue("move");

                        if (rndGen.Next(0, 10) > 4)
                            shopListNum = 0;

                        else
                            shopListNum = 1;
                    }

                }

                else if (currentPad.IsButtonDown(Buttons.DPadDown) && prevPad.IsButtonUp(Buttons.DPadDown) ||
              currentPad.IsButtonDown(Buttons.LeftThumbstickDown) && prevPad.IsButtonUp(Buttons.LeftThumbstickDown))
                {
                    // Down: 0→1 (needs area 1), 2→5 (needs area 2), 5→6 (needs area 5) walk
                    // forward; 3→2 and 4→3 walk back.
                    if (numberSelected == 0)
                    {
                        if (areasUnlocked[1])
                        {
                            numberSelected++;
                            moving = true;
                            soundBank.PlayCue("move");

                            if (rndGen.Next(0, 10) > 4)
                                shopListNum = 0;

                            else
                                shopListNum = 1;
                        }
                    }

                    else if (numberSelected == 2)
                    {
                        if (areasUnlocked[2])
                        {
                            numberSelected = 5;
                            moving = true;
                            soundBank.PlayCue("move");

                            if (rndGen.Next(0, 10) > 4)
                                shopListNum = 0;

                            else
                                shopListNum = 1;
                        }
                    }

                    else if (numberSelected == 3)
                    {
                        numberSelected--;
                        direction = true;
                        movingBack = true;
                        soundBank.PlayCue("move");

                        if (rndGen.Next(0, 10) > 4)
                            shopListNum = 0;

                        else
                            shopListNum = 1;
                    }

                    else if (numberSelected == 4)
                    {
                        numberSelected--;
                        movingBack = true;
                        soundBank.PlayCue("move");

                        if (rndGen.Next(0, 10) > 4)
                            shopListNum = 0;

                        else
                            shopListNum = 1;
                    }

                    else if (numberSelected == 5)
                    {
                        if (areasUnlocked[5])
                        {
                            numberSelected++;
                            moving = true;
                            soundBank.PlayCue("move");

                            if (rndGen.Next(0, 10) > 4)
                                shopListNum = 0;

                            else
                                shopListNum = 1;
                        }
                    }

                }

                else if (currentPad.IsButtonDown(Buttons.A) && prevPad.IsButtonUp(Buttons.A))
                {
                    // A enters the level for the current node, except at junction 2, which has no
                    // level.
                    if (!(numberSelected == 2))
                    {
                        selectLevel();

                        soundBank.PlayCue("select");
                    }
                }

                // we are currently going to buy game
                else if (currentPad.IsButtonDown(Buttons.Y) && prevPad.IsButtonUp(Buttons.Y))
                {
                    // Y opens the marketplace only in trial mode and when no Guide screen is
                    // already showing.
                    if (Guide.IsTrialMode)
                    {

                        if (!Guide.IsVisible)
                        {

                            if (CanPurchaseContent(index))
                            {

                                // A failure to open the marketplace is written to the debug output
                                // and otherwise ignored.
                                try { Guide.ShowMarketplace(index); }
                                catch (Exception e)
                                {
                                    System.Diagnostics.Debug.WriteLine("Purchase fail: " + e.Message);
                                }

                            }
                            else
                            {
                                // With no gamer signed in on this pad, the sign-in prompt opens
                                // with one pane and online profiles only; a signed-in gamer
                                // without purchase rights gets no prompt.
                                if (Gamer.SignedInGamers[index] == null)
                                {
                                    Guide.ShowSignIn(1, true);
                                }

                            }
                        }
                    }
                }
                //else opens the menu
                else if (currentPad.IsButtonDown(Buttons.Start) && prevPad.IsButtonUp(Buttons.Start))
                {
                    soundBank.PlayCue("select");

                    // Opening the menu always resets the cursor to its first entry.
                    menu = true;
                    menuNum = 0;
                }
            }

            // Stored last, so every branch above compares against the pad as it was on the
            // previous Controller call.
            prevPad = currentPad;
            
        }

        /// <summary>
        /// True only when a gamer is signed in on that pad and their privileges allow purchasing
        /// content.
        /// </summary>
        private bool CanPurchaseContent(PlayerIndex player)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];

            return gamer != null && gamer.Privileges.AllowPurchaseContent;
        }

        /// <summary>
        /// Takes the stats snapshot used to restore after a continued loss, then builds the level
        /// for the current node and starts the fade into it.
        /// </summary>
        public void selectLevel()
        {

            prevPlayer = new Player();
            prevPlayer.BoxCards = player.BoxCards;
            prevPlayer.CardPower = player.CardPower;
            prevPlayer.Cards = player.Cards;
            // EXP is stored as 0, so a restore after a later loss starts EXP over; the other stats
            // are taken as they are on entry.
            prevPlayer.EXP = 0;
            prevPlayer.Health = player.Health;
            prevPlayer.Wins = player.Wins;
            prevPlayer.Zen = player.Zen;
            prevPlayer.CpLvl = player.CpLvl;
            prevPlayer.CpNext = player.CpNext;
            prevPlayer.HpLvl = player.HpLvl;
            prevPlayer.HpNext = player.HpNext;
            prevPlayer.Lvl = player.Lvl;
            prevPlayer.MaxCardPower = player.MaxCardPower; 
            prevPlayer.MaxHealth = player.MaxHealth;

            if (numberSelected == 0)
            {
                transitionGoing = true;
                level = new Town(texs, index, player, font, mC, soundBank, areasUnlocked,
                    false, beatBeach, wonGame, foundStone, item1, false, playingFirstTime);

                // One of two voice cues, each 50%: Next(0, 10) < 5 is true for 0 to 4.
                if (rndGen.Next(0, 10) < 5)
                    soundBank.PlayCue("letsgo");

                else
                    soundBank.PlayCue("alright");
            }


            else if (numberSelected == 1)
            {
                transitionGoing = true;
                level = new Meadow(texs, index, player, mC, item1, soundBank, playingFirstTime);
                 // Cleared only after the Meadow is built, so that Meadow and any level built
                 // before it receive true and later levels receive false.
                 playingFirstTime = false;
                if (rndGen.Next(0, 10) < 5)
                    soundBank.PlayCue("letsgo");

                else
                    soundBank.PlayCue("alright");
            }

            else if (numberSelected == 3)
            {
                transitionGoing = true;
                level = new Mountain(texs, index, player, mC, item1, soundBank, playedMountain, playingFirstTime);
                // The first Mountain receives true; later ones receive false.
                playedMountain = false;
                if (rndGen.Next(0, 10) < 5)
                    soundBank.PlayCue("letsgo");

                else
                    soundBank.PlayCue("alright");
            }
            else if (numberSelected == 4)
            {
                transitionGoing = true;
                level = new Castle(texs, index, player, font, mC, shopListNum,
                     soundBank,battleCharNum , playingFirstTime);
                if (rndGen.Next(0, 10) < 5)
                    soundBank.PlayCue("letsgo");

                else
                    soundBank.PlayCue("alright");
            }

            else if (numberSelected == 5)
            {
                transitionGoing = true;
                level = new Forest(texs, index, player, mC, item1, soundBank, foundStone, playingFirstTime);
                if (rndGen.Next(0, 10) < 5)
                    soundBank.PlayCue("letsgo");

                else
                    soundBank.PlayCue("alright");
            }

            else if (numberSelected == 6)
            {
                transitionGoing = true;
                level = new Beach(texs, index, player, mC, item1, soundBank, playingFirstTime);
                if (rndGen.Next(0, 10) < 5)
                    soundBank.PlayCue("letsgo");

                else
                    soundBank.PlayCue("alright");
            }

        }


        //used for leaving a level
        public void transition()
        {
            // Called twice per frame from Update. It steps the colour up while transitionGoing and
            // down otherwise; at exactly 255 (full black) it flips the mode, either from level to
            // map, playing songs[6], or from map to level, playing the node's song. Update keeps
            // calling it until the colour is back to 0.
            if (transitionGoing == true)
                transitionColor++;

            else
                transitionColor--;

            // Exact equality works because the colour moves by 1 per call.
            if (transitionColor == 255)
            {
                transitionGoing = false;

                if (playingLvl == true)
                {
                    playingLvl = false;
                    MediaPlayer.Play(songs[6]);
                }

                else if (playingLvl == false)
                {
                    playingLvl = true;
                    // Resetting the text means it slides in again the next time the map is shown.
                    indieTextX = -217;


                    if (numberSelected == 0)
                    {
                        MediaPlayer.Play(songs[3]);
                    }

                    else if (numberSelected == 1)
                    {
                        MediaPlayer.Play(songs[4]);
                    }

                    else if (numberSelected == 3)
                    {
                        MediaPlayer.Play(songs[9]);
                    }

                    else if (numberSelected == 4)
                    {
                        MediaPlayer.Play(songs[5]);
                    }

                    else if (numberSelected == 5)
                    {
                        MediaPlayer.Play(songs[2]);
                    }

                    else if (numberSelected == 6)
                    {
                        MediaPlayer.Play(songs[8]);
                    }
                }
            }
        }

        //used for going out of battle
        public void transition2()
        {
            // Same fade as transition, but the peak always ends in level mode: the battle is left
            // and the node's song restarts.
            if (transitionGoing == true)
                transitionColor++;

            else
                transitionColor--;

            if (transitionColor == 255)
            {
                transitionGoing = false;
                inbattle = false;
                playingLvl = true;
                indieTextX = -217;

                if (numberSelected == 0)
                {
                    MediaPlayer.Play(songs[3]);
                }

                else if (numberSelected == 1)
                {
                    MediaPlayer.Play(songs[4]);
                }

                else if (numberSelected == 3)
                {
                    MediaPlayer.Play(songs[9]);
                }

                else if (numberSelected == 4)
                {
                    MediaPlayer.Play(songs[5]);
                }

                else if (numberSelected == 5)
                {
                    MediaPlayer.Play(songs[2]);
                }

                else if (numberSelected == 6)
                {
                    MediaPlayer.Play(songs[8]);
                }
            }
        }

        /// <summary>
        /// Steps charPosMap one pixel toward the node in numberSelected, one axis at a time, and
        /// clears moving on arrival. Most cases test with !=, so the walk must start on the side
        /// the step moves toward, as the Controller edges arrange; from node 1 at 297,267, node 2
        /// only needs X to go from 297 to 409.
        /// </summary>
        public void move()
        {
            if (numberSelected == 0)
            {
                if (!(charPosMap.X == 221))
                    charPosMap.X--;

                else if (!(charPosMap.Y == 161))
                    charPosMap.Y--;

                else
                    moving = false;
            }

            else if (numberSelected == 1)
            {
                // Node 1 compares with < and >, so it converges from any direction.
                if (charPosMap.Y < 267)
                    charPosMap.Y++;

                else if (charPosMap.X < 297)
                    charPosMap.X++;

                else if (charPosMap.Y > 267)
                    charPosMap.Y--;

                else if (charPosMap.X > 297)
                    charPosMap.X--;

                else
                    moving = false;
            }
            else if (numberSelected == 2)
            {
                if (!(charPosMap.Y == 267))
                    charPosMap.Y++;

                else if (!(charPosMap.X == 409))
                    charPosMap.X++;

                else
                    moving = false;
            }

            else if (numberSelected == 3)
            {
                if (!(charPosMap.Y == 209))
                    charPosMap.Y--;

                else if (!(charPosMap.X == 421))
                    charPosMap.X++;

                else
                    moving = false;
            }

            else if (numberSelected == 4)
            {
                if (!(charPosMap.X == 442))
                    charPosMap.X++;

                else if (!(charPosMap.Y == 124))
                    charPosMap.Y--;

                else
                    moving = false;
            }
            else if (numberSelected == 5)
            {
                // From the junction at 409,267, Y goes down and stops at 311, then X goes to 497,
                // then Y continues to 354; checking both 311 and 354 stops the first leg at the
                // bend.
                if (!(charPosMap.Y == 311) && !(charPosMap.Y == 354))
                    charPosMap.Y++;

                else if (!(charPosMap.X == 497))
                    charPosMap.X++;

                else if(!(charPosMap.Y == 354))
                    charPosMap.Y++;

                else
                    moving = false;
            }

            else if(numberSelected == 6)
            {
                // From node 5 at 497,354: Y to 422, then X to 573.
                if (!(charPosMap.Y == 422))
                    charPosMap.Y++;

                else if (!(charPosMap.X == 573))
                    charPosMap.X++;

                else
                    moving = false;
            }
        }

        /// <summary>
        /// Walks back along an edge to the node in numberSelected and clears movingBack on arrival;
        /// node 1 only corrects X, since nodes 1 and 2 share Y 267.
        /// </summary>
        public void moveBack()
        {
            if (numberSelected == 0)
            {
                if (!(charPosMap.X == 221))
                    charPosMap.X--;

                else if (!(charPosMap.Y == 161))
                    charPosMap.Y--;

                else
                    movingBack = false;
            }

            else if (numberSelected == 1)
            {
                if (charPosMap.X > 297)
                    charPosMap.X--;

                else
                    movingBack = false;
            }

            else if (numberSelected == 2)
            {
                // From node 3 at 421,209: X back to 409, then Y down to 267.
                if (direction == true)
                {
                    if (!(charPosMap.X == 409))
                        charPosMap.X--;

                    else if (!(charPosMap.Y == 267))
                        charPosMap.Y++;

                    else
                        movingBack = false;
                }

                else
                {
                    // From node 5 at 497,354: Y up to 311, X back to 409, then Y up to 267,
                    // reversing the bend move takes to node 5.
                    if (!(charPosMap.Y == 311) && !(charPosMap.Y == 267))
                        charPosMap.Y--;

                    else if (!(charPosMap.X == 409))
                        charPosMap.X--;

                    else if (!(charPosMap.Y == 267))
                        charPosMap.Y--;

                    else
                        movingBack = false;
                }
            }

            else if (numberSelected == 3)
            {
                if (!(charPosMap.Y == 209))
                    charPosMap.Y++;

                else if (!(charPosMap.X == 421))
                    charPosMap.X--;

                else
                    movingBack = false;
            }

            else if (numberSelected == 5)
            {
                // From node 6 at 573,422: X back to 497, then Y up to 354.
                if (!(charPosMap.X == 497))
                    charPosMap.X--;

                else if (!(charPosMap.Y == 354))
                    charPosMap.Y--;

                else
                    movingBack = false;
            }
        }


        /// <summary>
        /// Strips move 10 pixels per frame each. After 80 frames left[0].X reaches 0, the screen is
        /// fully covered, the queued song plays and inbattle is set; after 160 frames it reaches
        /// 800 and the intro ends. Between those points Draw already shows the battle behind the
        /// strips.
        /// </summary>
        public void startRandomBattle()
        {
            if (battleIntro == true)
            {
                for (int i = 0; i < 10; i++)
                {
                    rndBattleRectLeft[i].X += 10;
                    rndBattleRectRight[i].X -= 10;
                }


                if (rndBattleRectLeft[0].X == 800)
                    battleIntro = false;

                if (rndBattleRectLeft[0].X == 0)
                {
                    MediaPlayer.Play(s);
                    inbattle = true;
                }
            }
        }

        /// <summary>
        /// Node 1 runs both cloud groups, node 3 only the first and node 5 only the second.
        /// Counting from 255 down to 0 hits 128 even values, so each cloud group is pushed 128
        /// pixels sideways while it fades.
        /// </summary>
        public void newAreaHappen()
        {
            if (numberSelected == 1 || numberSelected == 3)
            {
                cloudTransition1--;

                if (cloudTransition1 % 2 == 0)
                    cloudX++;

                // At 0 the road is unlocked, the counter reset for the next reveal and the reveal
                // ended; for node 1 both counters reach 0 in the same call.
                if (cloudTransition1 == 0)
                {
                    if (numberSelected == 1)
                        roadsUnlocked[1] = true;

                    else if (numberSelected == 3)
                        roadsUnlocked[2] = true;


                    cloudTransition1 = 255;

                    newArea = false;
                }

                // Forcing a leftward drift means that after the reveal the idle bounce in Update
                // walks the offset back toward -8.
                cloudMoveRight = false;
            }

            if (numberSelected == 5 || numberSelected == 1)
            {
                cloudTransition2--;

                if (cloudTransition2 % 2 == 0)
                    cloudX2++;

                if (cloudTransition2 == 0)
                {
                    if (numberSelected == 5)
                    {
                        roadsUnlocked[3] = true;
                    }

                    cloudTransition2 = 255;

                    newArea = false;
                }

                cloudMoveRight = false;
            }
        }
        
        /// <summary>
        /// Draws the battle, the level or the map, matching the mode Update ran, and then the
        /// strips and the fade overlay over whichever it was.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {

            if (inbattle == true)
                battle.Draw(spriteBatch, numberSelected);

            //LEVELS
            else if (playingLvl == true)
            {
                level.Draw(spriteBatch);
            }

            // If you are not in battle or in levels
            else
            {
                // Map background, an extra overlay in trial mode, and the sliding text at
                // indieTextX.
                spriteBatch.Draw(texs[13], new Rectangle(0, 0, 800, 600), Color.White);

                if (Guide.IsTrialMode)
                    spriteBatch.Draw(texs[98], new Rectangle(0, 0, 800, 600), Color.White);

                spriteBatch.Draw(texs[77], new Rectangle(indieTextX, 414, 217, 111), Color.White);

                // Road sprites for each unlocked road, at fixed screen rectangles.
                for (int x = 0; x < roadsUnlocked.Length; x++)
                {
                    if (roadsUnlocked[x])
                    {
                        if (x == 0)
                            spriteBatch.Draw(texs[23], new Rectangle(227, 200, 151, 137), Color.White);

                        else if (x == 1)
                            spriteBatch.Draw(texs[25], new Rectangle(328, 220, 242, 230), Color.White);

                        else if (x == 2)
                            spriteBatch.Draw(texs[27], new Rectangle(407, 76, 106, 173), Color.White);

                        else if (x == 3)
                            spriteBatch.Draw(texs[29], new Rectangle(503, 427, 165, 101), Color.White);
                    }
                }
                // Keep each cloud group from being drawn twice during a reveal as the loop visits
                // several unlocked areas.
                bool cloB1front = false;
                bool cloB2front = false;
                for (int x = 0; x < areasUnlocked.Length; x++)
                {
                    // Clouds over a locked area appear only when no reveal is running and only
                    // next to an unlocked area: area 2 and area 4 after area 1, area 3 after area
                    // 2, area 5 after area 4. The tint is 255 outside a reveal, so these are fully
                    // shown.
                    if (!areasUnlocked[x])
                    {
                        if (!newArea)
                        {
                            if (x == 1)
                            {
                                spriteBatch.Draw(texs[22], new Rectangle(221 +
                                    cloudX, 312, 137, 62), new Color(cloudTransition1,
                                    cloudTransition1, cloudTransition1, cloudTransition1));

                                spriteBatch.Draw(texs[22], new Rectangle(241 -
                                    cloudX, 273, 137, 62), new Color(cloudTransition1,
                                    cloudTransition1, cloudTransition1, cloudTransition1));

                                spriteBatch.Draw(texs[22], new Rectangle(283 +
                                    cloudX, 301, 137, 62), new Color(cloudTransition1,
                                    cloudTransition1, cloudTransition1, cloudTransition1));
                            }

                            else if (x == 2 && areasUnlocked[1])
                            {
                                spriteBatch.Draw(texs[22], new Rectangle(338 +
                                    cloudX, 247, 137, 62), new Color(cloudTransition1,
                                    cloudTransition1, cloudTransition1, cloudTransition1));

                                spriteBatch.Draw(texs[22], new Rectangle(358 -
                                    cloudX, 208, 137, 62), new Color(cloudTransition1,
                                    cloudTransition1, cloudTransition1, cloudTransition1));

                                spriteBatch.Draw(texs[22], new Rectangle(400 +
                                    cloudX, 236, 137, 62), new Color(cloudTransition1,
                                    cloudTransition1, cloudTransition1, cloudTransition1));
                            }

                            else if (x == 3 && areasUnlocked[2])
                            {
                                spriteBatch.Draw(texs[22], new Rectangle(361 +
                                    cloudX, 130, 137, 62), new Color(cloudTransition1,
                                    cloudTransition1, cloudTransition1, cloudTransition1));

                                spriteBatch.Draw(texs[22], new Rectangle(381 -
                                    cloudX, 91, 137, 62), new Color(cloudTransition1,
                                    cloudTransition1, cloudTransition1, cloudTransition1));

                                spriteBatch.Draw(texs[22], new Rectangle(423 +
                                    cloudX, 119, 137, 62), new Color(cloudTransition1,
                                    cloudTransition1, cloudTransition1, cloudTransition1));
                            }

                            else if (x == 4 && areasUnlocked[1])
                            {
                                spriteBatch.Draw(texs[22], new Rectangle(414 +
                                    cloudX2, 372, 137, 62), new Color(cloudTransition2,
                                    cloudTransition2, cloudTransition2, cloudTransition2));

                                spriteBatch.Draw(texs[22], new Rectangle(434 -
                                    cloudX2, 333, 137, 62), new Color(cloudTransition2,
                                    cloudTransition2, cloudTransition2, cloudTransition2));

                                spriteBatch.Draw(texs[22], new Rectangle(476 +
                                    cloudX2, 361, 137, 62), new Color(cloudTransition2,
                                    cloudTransition2, cloudTransition2, cloudTransition2));
                            }

                            else if (x == 5 && areasUnlocked[4])
                            {
                                spriteBatch.Draw(texs[22], new Rectangle(517 +
                                    cloudX2, 475, 137, 62), new Color(cloudTransition2,
                                    cloudTransition2, cloudTransition2, cloudTransition2));

                                spriteBatch.Draw(texs[22], new Rectangle(537 -
                                    cloudX2, 436, 137, 62), new Color(cloudTransition2,
                                    cloudTransition2, cloudTransition2, cloudTransition2));

                                spriteBatch.Draw(texs[22], new Rectangle(579 +
                                    cloudX2, 464, 137, 62), new Color(cloudTransition2,
                                    cloudTransition2, cloudTransition2, cloudTransition2));
                            }

                        }

                    }

                    else
                    {
                        // Unlocked areas draw their own sprite; index 4 has none, as it only gates
                        // clouds.
                        if (x == 0)
                            spriteBatch.Draw(texs[20], new Rectangle(212, 161, 50, 54), Color.White);

                        else if (x == 1)
                            spriteBatch.Draw(texs[21], new Rectangle(227, 200, 151, 137), Color.White);

                        else if (x == 2)
                            spriteBatch.Draw(texs[24], new Rectangle(328, 220, 242, 230), Color.White);

                        else if (x == 3)
                            spriteBatch.Draw(texs[26], new Rectangle(407, 76, 106, 173), Color.White);

                        else if (x == 5)
                            spriteBatch.Draw(texs[28], new Rectangle(503, 427, 165, 101), Color.White);
                        

                        // During a reveal the locked branch above draws nothing, so this branch
                        // draws the fading group for the node being cleared and, for nodes 3 and
                        // 5, redraws the other group at its unchanged 255 tint while that area is
                        // still locked. For node 1 both groups fade together.
                        if (newArea)
                        {
                            //draws cloud on opposite side
                            if (x == 2 && !cloB1front && !cloB2front && numberSelected == 1)
                            {
                                cloB1front = true;
                                spriteBatch.Draw(texs[22], new Rectangle(338 +
                                    cloudX, 247, 137, 62), new Color(cloudTransition1,
                                    cloudTransition1, cloudTransition1, cloudTransition1));

                                spriteBatch.Draw(texs[22], new Rectangle(358 -
                                    cloudX, 208, 137, 62), new Color(cloudTransition1,
                                    cloudTransition1, cloudTransition1, cloudTransition1));

                                spriteBatch.Draw(texs[22], new Rectangle(400 +
                                    cloudX, 236, 137, 62), new Color(cloudTransition1,
                                    cloudTransition1, cloudTransition1, cloudTransition1));
                                cloB2front = true;
                                spriteBatch.Draw(texs[22], new Rectangle(414 +
                                    cloudX2, 372, 137, 62), new Color(cloudTransition2,
                                    cloudTransition2, cloudTransition2, cloudTransition2));

                                spriteBatch.Draw(texs[22], new Rectangle(434 -
                                    cloudX2, 333, 137, 62), new Color(cloudTransition2,
                                    cloudTransition2, cloudTransition2, cloudTransition2));

                                spriteBatch.Draw(texs[22], new Rectangle(476 +
                                    cloudX2, 361, 137, 62), new Color(cloudTransition2,
                                    cloudTransition2, cloudTransition2, cloudTransition2));

                            }

                            else if (x == 3 && !cloB1front && numberSelected == 3)
                            {
                                cloB1front = true;
                                spriteBatch.Draw(texs[22], new Rectangle(361 +
                                      cloudX, 130, 137, 62), new Color(cloudTransition1,
                                      cloudTransition1, cloudTransition1, cloudTransition1));

                                spriteBatch.Draw(texs[22], new Rectangle(381 -
                                    cloudX, 91, 137, 62), new Color(cloudTransition1,
                                    cloudTransition1, cloudTransition1, cloudTransition1));

                                spriteBatch.Draw(texs[22], new Rectangle(423 +
                                    cloudX, 119, 137, 62), new Color(cloudTransition1,
                                    cloudTransition1, cloudTransition1, cloudTransition1));

                                if (!cloB2front && !areasUnlocked[5])
                                {
                                    spriteBatch.Draw(texs[22], new Rectangle(517 +
                                       cloudX2, 475, 137, 62), new Color(cloudTransition2,
                                       cloudTransition2, cloudTransition2, cloudTransition2));

                                    spriteBatch.Draw(texs[22], new Rectangle(537 -
                                        cloudX2, 436, 137, 62), new Color(cloudTransition2,
                                        cloudTransition2, cloudTransition2, cloudTransition2));

                                    spriteBatch.Draw(texs[22], new Rectangle(579 +
                                        cloudX2, 464, 137, 62), new Color(cloudTransition2,
                                        cloudTransition2, cloudTransition2, cloudTransition2));
                                }

                            }

                            else if (x == 5 && !cloB2front && numberSelected == 5)
                            {
                                cloB2front = true;
                                spriteBatch.Draw(texs[22], new Rectangle(517 +
                                    cloudX2, 475, 137, 62), new Color(cloudTransition2,
                                    cloudTransition2, cloudTransition2, cloudTransition2));

                                spriteBatch.Draw(texs[22], new Rectangle(537 -
                                    cloudX2, 436, 137, 62), new Color(cloudTransition2,
                                    cloudTransition2, cloudTransition2, cloudTransition2));

                                spriteBatch.Draw(texs[22], new Rectangle(579 +
                                    cloudX2, 464, 137, 62), new Color(cloudTransition2,
                                    cloudTransition2, cloudTransition2, cloudTransition2));

                                if (!cloB1front && !areasUnlocked[3])
                                {
                                    spriteBatch.Draw(texs[22], new Rectangle(361 +
                                      cloudX, 130, 137, 62), new Color(cloudTransition1,
                                      cloudTransition1, cloudTransition1, cloudTransition1));

                                    spriteBatch.Draw(texs[22], new Rectangle(381 -
                                        cloudX, 91, 137, 62), new Color(cloudTransition1,
                                        cloudTransition1, cloudTransition1, cloudTransition1));

                                    spriteBatch.Draw(texs[22], new Rectangle(423 +
                                        cloudX, 119, 137, 62), new Color(cloudTransition1,
                                        cloudTransition1, cloudTransition1, cloudTransition1));
                                }
                            }
                        }
                    }
                }

                // Timer 0–10 shows texs[19], 11–16 texs[17], 17–27 texs[18], so the three frames
                // are held for 11, 6 and 11 frames.
                if (animateTimer > 16)
                    spriteBatch.Draw(texs[18], new Rectangle((int)charPosMap.X, (int)charPosMap.Y,
                        33, 70), Color.White);

                else if (animateTimer > 10)
                    spriteBatch.Draw(texs[17], new Rectangle((int)charPosMap.X, (int)charPosMap.Y,
                       33, 70), Color.White);

                else
                    spriteBatch.Draw(texs[19], new Rectangle((int)charPosMap.X, (int)charPosMap.Y,
                        33, 70), Color.White);

                //GAME MENU
                if (saveComp)
                    spriteBatch.Draw(texs[93], new Rectangle(290, 200,
                   221, 75), Color.White);

                else if (menu)
                {
                    // Menu panel with the cursor placed beside entry 0, 1 or 2; the save-complete
                    // panel takes priority over it.
                    spriteBatch.Draw(texs[92], new Rectangle(295, 200,
                   210, 200), Color.White);

                    if (menuNum == 0)
                        spriteBatch.Draw(texs[14], new Rectangle(412, 263, 41,
                            34), Color.White);

                    else if (menuNum == 1)
                        spriteBatch.Draw(texs[14], new Rectangle(456, 300, 41,
                            34), Color.White);
                    else if (menuNum == 2)
                        spriteBatch.Draw(texs[14], new Rectangle(370, 335, 41,
                            34), Color.White);
                }

                // The title panel waits for the text slide to finish, with a different texture in
                // trial mode.
                if (firstTime && !Guide.IsTrialMode && indieTextX > 153)
                    spriteBatch.Draw(texs[94], new Rectangle(245, 200, 310,
                    175), Color.White);

                else if (firstTime && indieTextX > 153)
                    spriteBatch.Draw(texs[99], new Rectangle(245, 200, 310,
                     175), Color.White);
            }

            // Drawn in every mode and after the scene, so the intro strips cover the battle as it
            // starts; the full-screen fade follows at 1000 by 800, larger than the screen, tinted
            // by transitionColor so it is invisible at 0.
            for(int x = 0; x < 10; x++)
            {
                spriteBatch.Draw(texs[32], rndBattleRectLeft[x], Color.White);

                // The right-hand strips use texs[16], the same texture as the fade overlay.
                spriteBatch.Draw(texs[16], rndBattleRectRight[x], Color.White);
            }

            //transition black screen controlled by transitionColor
            spriteBatch.Draw(texs[16], new Rectangle(0, 0, 1000, 800), new Color(transitionColor, transitionColor, transitionColor, transitionColor));
        }
    }
}
