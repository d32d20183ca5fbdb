/*
 * Runs an XNA game's top-level flow: a timed logo animation, an animated title menu, and then a
 * Map object that plays the game. LoadContent builds the texture, song and audio tables that the
 * title screen and every Map built here share. Update moves through three phases in order: the
 * first six seconds of game time step through intro frames, then the title animates and reads the
 * pads, then each frame goes to the map until it reports Quit or asks for a save. Choosing a menu
 * entry creates a SharedSaveDevice and sets a pending flag. Once the device is ready, a new Map is
 * built and, for continuing, filled from a text file with one value per line, which SAVEDATA
 * writes and LOADDATA reads back in the same order. Draw follows Update's state, painting the
 * title or the map, and lays the intro frame over everything while the intro clock is running.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using EasyStorage;
using System.Diagnostics;
using System.Threading;
using System.IO;

using Microsoft.Xna.Framework.Input.Touch;

namespace Sample
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Null until the player confirms a title menu entry. Update only calls into it when
        /// isTitle is false, and a fresh instance replaces it each time a game starts or the map
        /// reports Quit.
        /// </summary>
        Map map;

        /// <summary>
        /// Passed to every Map in the order loaded, so each song's position in the array is fixed
        /// by LoadContent; the title plays its songs by asset name instead.
        /// </summary>
        Song[] allSongs;

        SpriteFont font;
        /// <summary>
        /// Title screen textures read by fixed index in Draw: 0 is the menu cursor, 1 the
        /// full-screen background, 2 the menu panel, 3 the title text, 4 and 5 the two cards, 6 to
        /// 8 the three monsters, 9 the character, 10 the no-data panel and 11 the trial banner.
        /// </summary>
        Texture2D[] TitleTexs;
        /// <summary>
        /// Handed to each Map as one array, so the order of the loads in LoadContent fixes each
        /// texture's index.
        /// </summary>
        Texture2D[] allTexs;
        /// <summary>
        /// XACT engine that owns the wave and sound banks; Update calls its Update first on every
        /// frame, in every phase, so cues keep playing.
        /// </summary>
        AudioEngine audioEngine;
        WaveBank waveBank;
        SoundBank soundBank;

        MonsterCards MC;

        /// <summary>
        /// Stays null until a menu choice or LOADDATA creates the SharedSaveDevice. It is never
        /// cleared afterwards, so later saves and loads reuse the device chosen the first time.
        /// </summary>
        IAsyncSaveDevice saveDevice;
        Texture2D ricolaTex;
        /// <summary>
        /// Intro frames in playback order, 44 entries addressed 0 to 43 by the time thresholds in
        /// Update; ricolaTex holds whichever frame Draw should show.
        /// </summary>
        Texture2D[] ricolatexs;

        /// <summary>
        /// Written by Controller as it walks the pads. Because the loop breaks on a confirm, it is
        /// left naming the pad that confirmed, and that pad is passed to the Map built next (a Map
        /// rebuilt after Quit uses PlayerIndex.One instead).
        /// </summary>
        PlayerIndex index;

        /// <summary>
        /// True while the title screen runs. Update and Draw both branch on it, and it turns false
        /// only after a Map has been created.
        /// </summary>
        bool isTitle = true;
        /// <summary>
        /// Set when the player confirms New or Continue. While it is true, Controller is not
        /// polled, and Update waits for saveDevice to report ready before acting on the choice and
        /// clearing the flag.
        /// </summary>
        bool buttonPressed = false;
        /// <summary>
        /// Menu cursor: 0 starts a new game, 1 loads the save and 2 exits; Controller keeps it
        /// within that range.
        /// </summary>
        int numSelect = 0;
        /// <summary>
        /// Vertical positions of the two title cards. They slide up 5 pixels a frame from these
        /// values, and the same values are restored when the map quits so the title animation
        /// replays.
        /// </summary>
        int cardsY1 = 600;
        int cardsY2 = 656;
        /// <summary>
        /// Each monster's angle in radians, scale factor and fade level (0 to 255). The staged
        /// animation in Update advances them, and the rotated Draw calls read them.
        /// </summary>
        float rotation1 = 0;
        float scale1 = 0;
        int color1 = 0;
        float rotation2 = 0;
        float scale2 = 0;
        int color2 = 0;
        float rotation3 = 0;
        float scale3 = 0;
        int color3 = 0;
        /// <summary>
        /// Y of the title character. It moves up while size (the pixel height shown from the top of
        /// its texture) grows by the same 5 per frame, so the drawn bottom edge stays put.
        /// </summary>
        int charPosition = 436;
        int size = 0;
        /// <summary>
        /// Fade level shared by the title text and the trial banner.
        /// </summary>
        int titleColor = 0;
        /// <summary>
        /// Frames counted after the title finishes fading; the menu appears and input is read only
        /// once it reaches 20.
        /// </summary>
        int delay = 0;
        /// <summary>
        /// Last frame's state for each of the four pads. The default states have every button up,
        /// so the first poll cannot register an A release.
        /// </summary>
        GamePadState[] prevpad = new GamePadState[4];
        /// <summary>
        /// Set by LOADDATA when no save file exists. It swaps the menu for the no-data panel, and
        /// the next A release only clears it.
        /// </summary>
        bool DATANOTFOUND = false;
        /// <summary>
        /// Seconds of game time since start. Update stops adding once it reaches 6, and both the
        /// intro frame choice and the overlay in Draw depend on it.
        /// </summary>
        float time = 0; 

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // The 800 by 600 size matches the rectangles Draw uses to cover the whole screen with
            // the background and the intro frame.
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;
        }

        protected override void Initialize()
        {
            // Tell EasyStorage which language you would like to support.
            EasyStorageSettings.SetSupportedLanguages(Language.English, Language.Spanish);

            // Limits touch gesture recognition to taps.
            TouchPanel.EnabledGestures = GestureType.Tap;
            // The gamer services component must be running for Guide.IsTrialMode, which Controller
            // and Draw both check, and for the storage device prompts.
            Components.Add(new GamerServicesComponent(this));
            Components.Add(new KeyboardPad(this));

            // Components are added before this call so base.Initialize initializes them along with
            // the game; it also calls LoadContent.
            base.Initialize();
        }

        /// <summary>
        /// Code to execute when a Save operation has completed
        /// </summary>
        /// <param name="sender">The calling object</param>
        /// <param name="args">Information for the calling event</param>
        private void saveDevice_SaveCompleted(object sender, FileActionCompletedEventArgs args)
        {
            // We don't really need to do anything here, but we could at least put a Debug statement here to verify
            // that the save operation worked.
            Debug.WriteLine("SaveCompleted!");
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // The XACT engine, wave bank and sound bank are opened from fixed paths under Content,
            // and every cue name played in this class comes from this sound bank.
            audioEngine = new AudioEngine(@"Content\AudioEngine.xgs");
            waveBank = new WaveBank(audioEngine, @"Content\Wave Bank.xwb");
            soundBank = new SoundBank(audioEngine, @"Content\Sound Bank.xsb");

            font = Content.Load<SpriteFont>("gamefont");
            // Used only to build MC, so it stays a local.
            SpriteFont font2 = Content.Load<SpriteFont>("gamefont2");

            // Draw reads these by position only, so the order here must stay in step with the
            // indexes used there.
            TitleTexs = new Texture2D[]
            {
                Content.Load<Texture2D>("icon"),
                Content.Load<Texture2D>("castle"),
                Content.Load<Texture2D>("titlemenu"),
                Content.Load<Texture2D>("titleText"),
                Content.Load<Texture2D>("card1"),
                Content.Load<Texture2D>("card2"),
                Content.Load<Texture2D>("monster1"),
                Content.Load<Texture2D>("monster2"),
                Content.Load<Texture2D>("monster3"),
                Content.Load<Texture2D>("titlechar"),
                Content.Load<Texture2D>("noData"),
                Content.Load<Texture2D>("TrialText")
            };

            // Kept as a local and handed, with both fonts, to MonsterCards.
            Texture2D[] monsterTexs = new Texture2D[]
            {
                Content.Load<Texture2D>("card"),
                Content.Load<Texture2D>("Apple"),
                Content.Load<Texture2D>("Bear"),
                Content.Load<Texture2D>("Bear2"),
                Content.Load<Texture2D>("Bee"),
                Content.Load<Texture2D>("Bee2"),
                Content.Load<Texture2D>("Bird"),
                Content.Load<Texture2D>("Blob"),
                Content.Load<Texture2D>("Brain"),
                Content.Load<Texture2D>("Cloud"),
                Content.Load<Texture2D>("Creature1"),
                Content.Load<Texture2D>("Creature2"),
                Content.Load<Texture2D>("Creature3"),
                Content.Load<Texture2D>("Creature4"),
                Content.Load<Texture2D>("Creature5"),
                Content.Load<Texture2D>("Creature6"),
                Content.Load<Texture2D>("Dino"),
                Content.Load<Texture2D>("Dragon"),
                Content.Load<Texture2D>("Fish"),
                Content.Load<Texture2D>("Fish2"),
                Content.Load<Texture2D>("Frog"),
                Content.Load<Texture2D>("Frog2"),
                Content.Load<Texture2D>("Gator"),
                Content.Load<Texture2D>("Ghost"),
                Content.Load<Texture2D>("Ghost2"),
                Content.Load<Texture2D>("Hound"),
                Content.Load<Texture2D>("Jellyfish"),
                Content.Load<Texture2D>("Knight"),
                Content.Load<Texture2D>("Lion"),
                Content.Load<Texture2D>("Lizard"),
                Content.Load<Texture2D>("Mole"),
                Content.Load<Texture2D>("MonkeyHead"),
                Content.Load<Texture2D>("MonsterHand"),
                Content.Load<Texture2D>("OctopusBoy"),
                Content.Load<Texture2D>("OctopusGirl"),
                Content.Load<Texture2D>("Orc"),
                Content.Load<Texture2D>("Pixie"),
                Content.Load<Texture2D>("Plant"),
                Content.Load<Texture2D>("Rat"),
                Content.Load<Texture2D>("Rhino"),
                Content.Load<Texture2D>("Robot"),
                Content.Load<Texture2D>("RobotHead"),
                Content.Load<Texture2D>("Sabertooth"),
                Content.Load<Texture2D>("Snake"),
                Content.Load<Texture2D>("Spider"),
                Content.Load<Texture2D>("Squirrel"),
                Content.Load<Texture2D>("Sun"),
                Content.Load<Texture2D>("Tornado"),
                Content.Load<Texture2D>("Turtle"),
                Content.Load<Texture2D>("Wizard"),
                Content.Load<Texture2D>("Wolfman"),
                Content.Load<Texture2D>("Worm"),
                Content.Load<Texture2D>("Zombie")
            };

            // Each load here takes the next index of the array passed to Map, as the trailing
            // marker at index 30 counts. Some assets, such as the title textures, are loaded again
            // here, and ContentManager returns the already loaded instance for a repeated asset
            // name.
            allTexs = new Texture2D[]
            {
                Content.Load<Texture2D>("card"),
                Content.Load<Texture2D>("Plains"),
                Content.Load<Texture2D>("Running"),
                Content.Load<Texture2D>("Plains1"),
                Content.Load<Texture2D>("Plains12"),
                Content.Load<Texture2D>("HPBar"),
                Content.Load<Texture2D>("TaxBar"),
                Content.Load<Texture2D>("Bar"),
                Content.Load<Texture2D>("bam"),
                Content.Load<Texture2D>("battlewon"),
                Content.Load<Texture2D>("gameover"),
                Content.Load<Texture2D>("Plains21"),
                Content.Load<Texture2D>("Plains2"),
                Content.Load<Texture2D>("Island"),
                Content.Load<Texture2D>("icon"),
                Content.Load<Texture2D>("Leave"),
                Content.Load<Texture2D>("black"),
                Content.Load<Texture2D>("Stand"),
                Content.Load<Texture2D>("Walk1"),
                Content.Load<Texture2D>("Walk2"),
                Content.Load<Texture2D>("Town1"),
                Content.Load<Texture2D>("Meadow"),
                Content.Load<Texture2D>("Cloud2"),
                Content.Load<Texture2D>("MeadowRoad"),
                Content.Load<Texture2D>("ForestMountain"),
                Content.Load<Texture2D>("ForestMountainRoad"),
                Content.Load<Texture2D>("Castle2"),
                Content.Load<Texture2D>("CastleRoad"),
                Content.Load<Texture2D>("Beach"),
                Content.Load<Texture2D>("BeachRoad"),
                Content.Load<Texture2D>("MeadowDimension"),//30
                Content.Load<Texture2D>("meadowblock"),
                Content.Load<Texture2D>("white"),
                Content.Load<Texture2D>("fence"),
                Content.Load<Texture2D>("Forest1"),
                Content.Load<Texture2D>("Forest2"),
                Content.Load<Texture2D>("forestrock"),
                Content.Load<Texture2D>("forestblock1"),
                Content.Load<Texture2D>("forestblock2"),
                Content.Load<Texture2D>("ForestDimension"),
                Content.Load<Texture2D>("key"),
                Content.Load<Texture2D>("explain1"),
                Content.Load<Texture2D>("explain2"),
                Content.Load<Texture2D>("smallcard"),
                Content.Load<Texture2D>("mountainblock"),
                Content.Load<Texture2D>("mountainrock"),
                Content.Load<Texture2D>("Mountain1"),
                Content.Load<Texture2D>("MountainBack"),
                Content.Load<Texture2D>("MountainDimension"),
                Content.Load<Texture2D>("MountainBattle"),
                Content.Load<Texture2D>("Mountain2"),
                Content.Load<Texture2D>("ForestBattle"),
                Content.Load<Texture2D>("Mountain3"),
                Content.Load<Texture2D>("explain3"),
                Content.Load<Texture2D>("castle"),
                Content.Load<Texture2D>("castlemenu"),
                Content.Load<Texture2D>("meadowtitle"),
                Content.Load<Texture2D>("foresttitle"),
                Content.Load<Texture2D>("mountaintext"),
                Content.Load<Texture2D>("managedeck"),
                Content.Load<Texture2D>("deckselect1"),
                Content.Load<Texture2D>("bossAnimation"),
                Content.Load<Texture2D>("townmenu"),
                Content.Load<Texture2D>("townBG"),
                Content.Load<Texture2D>("gramps"),
                Content.Load<Texture2D>("townmenu2"),
                Content.Load<Texture2D>("BeachBattle"),
                Content.Load<Texture2D>("Beachblock"),
                Content.Load<Texture2D>("beachrock"),
                Content.Load<Texture2D>("beachdimension"),
                Content.Load<Texture2D>("water"),
                Content.Load<Texture2D>("sky"),
                Content.Load<Texture2D>("Beach1"),
                Content.Load<Texture2D>("water2"),
                Content.Load<Texture2D>("beachtext"),
                Content.Load<Texture2D>("rock"),
                Content.Load<Texture2D>("Beach2"),
                Content.Load<Texture2D>("indietext"),
                Content.Load<Texture2D>("stone"),
                Content.Load<Texture2D>("rik"),
                Content.Load<Texture2D>("gramps2"),
                Content.Load<Texture2D>("passedOut"),
                Content.Load<Texture2D>("gameovermenu"),
                Content.Load<Texture2D>("enemyPic1"),
                Content.Load<Texture2D>("enemyPic2"),
                Content.Load<Texture2D>("jefTalk"),
                Content.Load<Texture2D>("jordanTalk"),
                Content.Load<Texture2D>("chadTalk"),
                Content.Load<Texture2D>("enemyPic3"),
                Content.Load<Texture2D>("Credits"),
                Content.Load<Texture2D>("castlemenu2"),
                Content.Load<Texture2D>("JefChar"),
                Content.Load<Texture2D>("saveMenu"),
                Content.Load<Texture2D>("saveComp"),
                Content.Load<Texture2D>("startMenuHelp"),
                Content.Load<Texture2D>("levelMenu"),
                Content.Load<Texture2D>("choice"),
                Content.Load<Texture2D>("profile"),
                Content.Load<Texture2D>("Island2"),
                Content.Load<Texture2D>("startMenuHelpTrial"),
                Content.Load<Texture2D>("deckError1"),
                Content.Load<Texture2D>("deckError2"),
                Content.Load<Texture2D>("deckError3"),
                Content.Load<Texture2D>("gameover2"),
                Content.Load<Texture2D>("pressStart"),
                Content.Load<Texture2D>("deckError4"),
            };

            // Order fixes each song's index for Map. Update separately plays two of these songs by
            // name, and the content cache resolves those names to the same Song objects loaded
            // here.
            allSongs = new Song[]
            {
                Content.Load<Song>("GeoPrism"),
                Content.Load<Song>("This Will Hurt"),
                Content.Load<Song>("Unlikely Places"),
                Content.Load<Song>("Topaz Vale"),
                Content.Load<Song>("Just Passing By"),
                Content.Load<Song>("Fragments"),
                Content.Load<Song>("Super Kukicha"),
                Content.Load<Song>("Dreadnought Machina"),
                Content.Load<Song>("Paper Turtles"),
                Content.Load<Song>("Osiria")
            };

            // Built once and shared by every Map; LOADDATA also passes saved card names to its
            // FindCard.
            MC = new MonsterCards(monsterTexs, font, font2);

            // The frame assets are numbered in their file names, but Update indexes them by
            // position in this array.
            ricolatexs = new Texture2D[]
            {
                Content.Load<Texture2D>("Ricola//1"),
                Content.Load<Texture2D>("Ricola//2"),
                Content.Load<Texture2D>("Ricola//3"),
                Content.Load<Texture2D>("Ricola//4"),
                Content.Load<Texture2D>("Ricola//5"),
                Content.Load<Texture2D>("Ricola//6"),
                Content.Load<Texture2D>("Ricola//7"),
                Content.Load<Texture2D>("Ricola//8"),
                Content.Load<Texture2D>("Ricola//9"),
                Content.Load<Texture2D>("Ricola//10"),
                Content.Load<Texture2D>("Ricola//11"),
                Content.Load<Texture2D>("Ricola//12"),
                Content.Load<Texture2D>("Ricola//13"),
                Content.Load<Texture2D>("Ricola//14"),
                Content.Load<Texture2D>("Ricola//15"),
                Content.Load<Texture2D>("Ricola//16"),
                Content.Load<Texture2D>("Ricola//17"),
                Content.Load<Texture2D>("Ricola//18"),
                Content.Load<Texture2D>("Ricola//19"),
                Content.Load<Texture2D>("Ricola//20"),
                Content.Load<Texture2D>("Ricola//21"),
                Content.Load<Texture2D>("Ricola//22"),
                Content.Load<Texture2D>("Ricola//23"),
                Content.Load<Texture2D>("Ricola//24"),
                Content.Load<Texture2D>("Ricola//25"),
                Content.Load<Texture2D>("Ricola//26"),
                Content.Load<Texture2D>("Ricola//28"),
                Content.Load<Texture2D>("Ricola//29"),
                Content.Load<Texture2D>("Ricola//30"),
                Content.Load<Texture2D>("Ricola//31"),
                Content.Load<Texture2D>("Ricola//32"),
                Content.Load<Texture2D>("Ricola//33"),
                Content.Load<Texture2D>("Ricola//34"),
                Content.Load<Texture2D>("Ricola//35"),
                Content.Load<Texture2D>("Ricola//36"),
                Content.Load<Texture2D>("Ricola//37"),
                Content.Load<Texture2D>("Ricola//38"),
                Content.Load<Texture2D>("Ricola//39"),
                Content.Load<Texture2D>("Ricola//40"),
                Content.Load<Texture2D>("Ricola//41"),
                Content.Load<Texture2D>("Ricola//42"),
                Content.Load<Texture2D>("Ricola//43"),
                Content.Load<Texture2D>("Ricola//44"),
                Content.Load<Texture2D>("Ricola//45")
            };

            // Loaded by name so Draw has a frame to show before Update first picks one, which
            // happens only once time passes 0.05 seconds.
            ricolaTex = Content.Load<Texture2D>(@"Ricola\1");

            // Starts the intro sound together with the first frame, since LoadContent runs before
            // the first Update.
            soundBank.PlayCue("ricolasound");
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            audioEngine.Update();

            // Intro phase: runs until time reaches 6 seconds, and during it neither the title nor
            // any map is updated.
            if (time < 6)
            {
                // Elapsed time adds up here only while below 6, so once it crosses, the value
                // stays just above 6. For example, 5.99 plus a 0.0167-second frame leaves 6.0067
                // for good.
                time += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // True only on the frame whose step crosses 6, as in the example above, because
                // the next frame fails the outer test. That frame starts the title song at quarter
                // volume, on repeat.
                if ((int)time == 6)
                {
                    MediaPlayer.Play(Content.Load<Song>("GeoPrism"));
                    MediaPlayer.Volume = 0.25f;
                    MediaPlayer.IsRepeating = true;
                }
                // Picks the newest threshold passed, one frame per 0.05 seconds. At time 1.03 the
                // first true test is time > 1.0, giving frame 20, and past 2.15 seconds frame 43
                // stays up until the intro ends.
                if (time > 2.15f)
                    ricolaTex = ricolatexs[43];
                else if (time > 2.1f)
                    ricolaTex = ricolatexs[42];
                else if (time > 2.05f)
                    ricolaTex = ricolatexs[41];
                else if (time > 2)
                    ricolaTex = ricolatexs[40];
                else if (time > 1.95f)
                    ricolaTex = ricolatexs[39];
                else if (time > 1.9f)
                    ricolaTex = ricolatexs[38];
                else if (time > 1.85f)
                    ricolaTex = ricolatexs[37];
                else if (time > 1.8f)
                    ricolaTex = ricolatexs[36];
                else if (time > 1.75f)
                    ricolaTex = ricolatexs[35];
                else if (time > 1.7f)
                    ricolaTex = ricolatexs[34];
                else if (time > 1.65f)
                    ricolaTex = ricolatexs[33];
                else if (time > 1.6f)
                    ricolaTex = ricolatexs[32];
                else if (time > 1.55f)
                    ricolaTex = ricolatexs[31];
                else if (time > 1.5f)
                    ricolaTex = ricolatexs[30];
                else if (time > 1.45f)
                    ricolaTex = ricolatexs[29];
                else if (time > 1.4f)
                    ricolaTex = ricolatexs[28];
                else if (time > 1.35f)
                    ricolaTex = ricolatexs[27];
                else if (time > 1.3f)
                    ricolaTex = ricolatexs[26];
                else if (time > 1.25f)
                    ricolaTex = ricolatexs[25];
                else if (time > 1.2f)
                    ricolaTex = ricolatexs[24];
                else if (time > 1.15f)
                    ricolaTex = ricolatexs[23];
                else if (time > 1.1f)
                    ricolaTex = ricolatexs[22];
                else if (time > 1.05f)
                    ricolaTex = ricolatexs[21];
                else if (time > 1.0f)
                    ricolaTex = ricolatexs[20];
                else if (time > 0.95f)
                    ricolaTex = ricolatexs[19];
                else if (time > 0.9f)
                    ricolaTex = ricolatexs[18];
                else if (time > 0.85f)
                    ricolaTex = ricolatexs[17];
                else if (time > 0.8f)
                    ricolaTex = ricolatexs[16];
                else if (time > 0.75f)
                    ricolaTex = ricolatexs[15];
                else if (time > 0.7f)
                    ricolaTex = ricolatexs[14];
                else if (time > 0.65f)
                    ricolaTex = ricolatexs[13];
                else if (time > 0.6f)
                    ricolaTex = ricolatexs[12];
                else if (time > 0.55f)
                    ricolaTex = ricolatexs[11];
                else if (time > 0.5f)
                    ricolaTex = ricolatexs[10];
                else if (time > 0.45f)
                    ricolaTex = ricolatexs[9];
                else if (time > 0.4f)
                    ricolaTex = ricolatexs[8];
                else if (time > 0.35f)
                    ricolaTex = ricolatexs[7];
                else if (time > 0.3f)
                    ricolaTex = ricolatexs[6];
                else if (time > 0.25f)
                    ricolaTex = ricolatexs[5];
                else if (time > 0.2f)
                    ricolaTex = ricolatexs[4];
                else if (time > 0.15f)
                    ricolaTex = ricolatexs[3];
                else if (time > 0.1f)
                    ricolaTex = ricolatexs[2];
                else if (time > 0.05f)
                    ricolaTex = ricolatexs[1];
            }
            else
            {
                // Title phase. The two confirm branches run first, then the staged animation
                // below; Controller is reached only at the end of that chain.
                if (isTitle)
                {
                    // Continue: checked frame after frame until the save device created by
                    // Controller reports ready. IsReady is read only after the null check passes.
                    if (numSelect == 1 && saveDevice != null && saveDevice.IsReady && buttonPressed)
                    {
                        // A fresh Map is built before loading so LOADDATA writes the saved values
                        // into this instance, with the pad that confirmed.
                        map = new Map(allTexs, MC, index, font, allSongs, soundBank);

                        LOADDATA();

                        // On success the title ends and the loaded player starts with health and
                        // card power refilled. When the file is missing, the title stays, the
                        // error cue plays and Draw shows the no-data panel.
                        if (!DATANOTFOUND)
                        {
                            numSelect = 0;
                            isTitle = false;
                            soundBank.PlayCue("select");
                            map.PLAYINGLEVEL = false;
                            map.FIRST = false;
                            map.BCOUNT = 100;
                            // Health and CardPower are not in the save file, so they are set from
                            // the maximums just read.
                            map.thePlayer.Health = map.thePlayer.MaxHealth;
                            map.thePlayer.CardPower = map.thePlayer.MaxCardPower;
                            map.NEWPLAYING = false;
                            MediaPlayer.Play(Content.Load<Song>("Super Kukicha"));
                        }
                        else
                            soundBank.PlayCue("error");

                        // Cleared in both outcomes so Controller runs again, which lets an A
                        // release dismiss the no-data panel.
                        buttonPressed = false;
                    }
                    else if (numSelect == 0 && saveDevice != null && saveDevice.IsReady && buttonPressed)
                    {
                        // New game: the Map keeps its own starting state and nothing is loaded.
                        // The same ready check guards this path because Controller creates the
                        // device for this choice too.
                        map = new Map(allTexs, MC, index, font, allSongs, soundBank);
                        numSelect = 0;
                        isTitle = false;
                        soundBank.PlayCue("select");
                        MediaPlayer.Play(Content.Load<Song>("Super Kukicha"));
                        soundBank.PlayCue("hey");
                        buttonPressed = false;
                    }

                    // Card slide: both cards rise 5 pixels a frame, cardsY1 from 600 to 315 and
                    // cardsY2 from 656 to 371, 57 frames each, so they land together. Only the
                    // cardsY2 test leads into the later stages.
                    if (cardsY1 > 319)
                        cardsY1 -= 5;
                    if (cardsY2 > 375)
                        cardsY2 -= 5;
                    else if ((int)scale1 != 1)
                    {
                        // First monster grows 0.02 per frame until its scale truncates to 1, about
                        // 50 frames. Its fade climbs 5 a frame, and the != 255 test can stop it
                        // because 255 is a multiple of 5.
                        rotation1 += .123f;
                        scale1 += .02f;
                        if (color1 != 255)
                            color1 += 5;

                        // Once the first monster passes 0.6, the second starts in the same frames,
                        // so the two animations overlap. The second keeps growing in the next
                        // stage from wherever this leaves it.
                        if (scale1 > .6f)
                        {
                            rotation2 += .123f;
                            scale2 += .02f;
                            if (color2 != 255)
                                color2 += 5;
                        }
                    }
                    else if ((int)scale2 != 1)
                    {
                        // Second stage: the same growth for monster two, starting monster three
                        // once monster two passes 0.6.
                        rotation2 += .123f;
                        scale2 += .02f;
                        if (color2 != 255)
                            color2 += 5;

                        if (scale2 > .6f)
                        {
                            rotation3 += .123f;
                            scale3 += .02f;
                            if (color3 != 255)
                                color3 += 5;
                        }
                    }
                    else if ((int)scale3 != 1)
                    {
                        // Third stage finishes monster three alone.
                        rotation3 += .123f;
                        scale3 += .02f;
                        if (color3 != 255)
                            color3 += 5;
                    }
                    else if (charPosition > 194)
                    {
                        // Character rise: 49 frames take charPosition from 436 to 191 and size
                        // from 0 to 245, while the title text fades in 3 per frame, up to 147.
                        charPosition -= 5;
                        size += 5;
                        if (titleColor != 255)
                        {
                            titleColor += 3;
                        }
                    }
                    else if (titleColor != 255)
                    {
                        // Finishes the title fade at 5 per frame: from 147 it steps up to 252 and
                        // then 257, which the clamp pulls back to 255 so the test above can end
                        // this stage.
                        titleColor += 5;
                        // Without the clamp the value would pass 255 and never equal it, so this
                        // stage would keep running and the delay and menu would never come.
                        if (titleColor > 255)
                            titleColor = 255;
                    }
                    else if (delay != 20)
                        delay++;
                    else if (!buttonPressed)
                        Controller();
                }
                else
                {
                    // Game phase: the map handles input and state. After its update, this class
                    // checks two flags the map may have raised.
                    map.Update(gameTime);

                    // Quitting resets every title animation field to its starting value so the
                    // cards, monsters and title replay. The intro clock is left alone, so the logo
                    // does not return.
                    if (map.Quit)
                    {
                        isTitle = true;
                        numSelect = 0;
                        cardsY1 = 600;
                        cardsY2 = 656;
                        rotation1 = 0;
                        scale1 = 0;
                        color1 = 0;
                        rotation2 = 0;
                        scale2 = 0;
                        color2 = 0;
                        rotation3 = 0;
                        scale3 = 0;
                        color3 = 0;
                        charPosition = 436;
                        size = 0;
                        titleColor = 0;
                        delay = 0;

                        // The replacement Map uses PlayerIndex.One rather than the last confirming
                        // pad; the next menu confirm builds another one anyway.
                        map = new Map(allTexs, MC, PlayerIndex.One, font, allSongs, soundBank);

                        // Restores the title song, which the game song replaced when play started.
                        MediaPlayer.Play(Content.Load<Song>("GeoPrism"));
                    }

                    // Save handshake: the flag is cleared first so each request is handled once,
                    // the file is written synchronously, and only then is SaveComp set, so the map
                    // sees completion after the write.
                    if (map.SAVING)
                    {
                        map.SAVING = false;

                        SAVEDATA();

                        soundBank.PlayCue("collectCard");

                        map.SaveComp = true;
                    }
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Reads all four pads for menu movement and confirm, using the change between prevpad and
        /// this frame's state. Update calls it only on the finished title with no confirm pending.
        /// </summary>
        public void Controller()
        {
            // Polled in PlayerIndex order, so position i is the pad that the loop assigns to index
            // below.
            GamePadState[] currentpad = new GamePadState[]
            {
                GamePad.GetState(PlayerIndex.One),
                GamePad.GetState(PlayerIndex.Two),
                GamePad.GetState(PlayerIndex.Three),
                GamePad.GetState(PlayerIndex.Four)
            };


            for (int i = 0; i < currentpad.Length; i++)
            {
                // index follows the pad being examined; a break leaves it on the confirming pad.
                if (i == 0)
                    index = PlayerIndex.One;
                else if (i == 1)
                    index = PlayerIndex.Two;
                else if (i == 2)
                    index = PlayerIndex.Three;
                else if (i == 3)
                    index = PlayerIndex.Four;

                // Movement fires on the frame a direction goes down. Each pad gets at most one
                // action per frame through the else-if chain, but two pads pressing down in the
                // same frame move the cursor twice, still capped at 2.
                if ((currentpad[i].IsButtonDown(Buttons.DPadDown) && prevpad[i].IsButtonUp(Buttons.DPadDown)) ||
                        (currentpad[i].IsButtonDown(Buttons.LeftThumbstickDown) && prevpad[i].IsButtonUp(Buttons.LeftThumbstickDown)))
                {
                    if (numSelect != 2)
                    {
                        numSelect += 1;
                        soundBank.PlayCue("move");
                    }
                }
                else if ((currentpad[i].IsButtonDown(Buttons.DPadUp) && prevpad[i].IsButtonUp(Buttons.DPadUp)) ||
                        (currentpad[i].IsButtonDown(Buttons.LeftThumbstickUp) && prevpad[i].IsButtonUp(Buttons.LeftThumbstickUp)))
                {
                    // Moving up stops at 0 without playing the move cue.
                    if (numSelect != 0)
                    {
                        numSelect -= 1;
                        soundBank.PlayCue("move");
                    }
                }
                else if (currentpad[i].IsButtonUp(Buttons.A) && prevpad[i].IsButtonDown(Buttons.A))
                {
                    // Confirm fires when A is released, not pressed. While the no-data panel is
                    // up, that release only closes it and leaves numSelect where it was.
                    if (DATANOTFOUND)
                    {
                        soundBank.PlayCue("select");
                        DATANOTFOUND = false;
                    }
                    else
                    {
                        // New game: creates the save device on first use, so Update can build the
                        // Map once the device reports ready.
                        if (numSelect == 0)
                        {

                            if (saveDevice == null)
                            {
                                SharedSaveDevice sharedSaveDevice = new SharedSaveDevice();

                                // Add the device as a service, which makes it possible for it to prompt the user.
                                Components.Add(sharedSaveDevice);

                                // Store it in our field so that the rest of the class has access
                                saveDevice = sharedSaveDevice;
                                
                                // The handlers are attached before PromptForDevice, so a cancel or
                                // disconnect during the first prompt already gets the Force
                                // response.
                                sharedSaveDevice.DeviceSelectorCanceled += (s, e) => e.Response = SaveDeviceEventResponse.Force;
                                sharedSaveDevice.DeviceDisconnected += (s, e) => e.Response = SaveDeviceEventResponse.Force;

                                // Make the Prompt to distinguish the device when the user has multiple devices.
                                sharedSaveDevice.PromptForDevice();
                            }
                            // Marks the choice as pending; Controller will not run again until
                            // Update clears it.
                            buttonPressed = true;
                            // Breaking here leaves only the loop over the pads; the copy of
                            // pad states below still runs, so this release is not read again.
                            break;
                        }
                        else if (numSelect == 1)
                            if (Guide.IsTrialMode)
                                soundBank.PlayCue("error");
                            else
                            {
                                // Reached only outside trial mode. The else above pairs with the
                                // trial test and the following else-if pairs with the numSelect ==
                                // 1 test, so trial players hear the error cue and stay on the
                                // menu.
                                if (saveDevice == null)
                                {
                                    SharedSaveDevice sharedSaveDevice = new SharedSaveDevice();

                                    // Add the device as a service, which makes it possible for it to prompt the user.
                                    Components.Add(sharedSaveDevice);

                                    // Store it in our field so that the rest of the class has access
                                    saveDevice = sharedSaveDevice;

                                    sharedSaveDevice.DeviceSelectorCanceled += (s, e) => e.Response = SaveDeviceEventResponse.Force;
                                    sharedSaveDevice.DeviceDisconnected += (s, e) => e.Response = SaveDeviceEventResponse.Force;

                                    // Make the Prompt to distinguish the device when the user has multiple devices.
                                    sharedSaveDevice.PromptForDevice();
                                }
                                // Same pending handshake as a new game; the Continue branch in
                                // Update then calls LOADDATA.
                                buttonPressed = true;
                                break;
                            }
                        else if (numSelect == 2)
                        {
                            // No break here, so the loop goes on to the remaining pads before the
                            // copy below.
                            this.Exit();
                            soundBank.PlayCue("select");
                        }
                    }
                }
            }

            // Copied after the loop, including after a break, so a button held across frames does
            // not fire again.
            for (int i = 0; i < currentpad.Length; i++)
                prevpad[i] = currentpad[i];
        }

        /// <summary>
        /// Writes the game state to one text file through the save device and returns only when the
        /// device is idle again. Update calls it when the map raises SAVING.
        /// </summary>
        public void SAVEDATA()
        {
            // Waits out any earlier operation by sleeping the calling thread in 50 ms steps; the
            // game loop pauses meanwhile.
            while (saveDevice.IsBusy)
            {
                Thread.Sleep(50);
            }
            // If the device is not ready, no write is started and the method goes straight to the
            // final wait.
            if (saveDevice.IsReady)
            {
                // Line order defines the file format, and LOADDATA reads it back in exactly this
                // order. Booleans go out through ToString as "True" or "False", which is what the
                // reader compares against.
                saveDevice.SaveAsync(
                        "IndiemonCardAdventureData", "IndiemonCardAdventureFile.txt", stream =>
                        {
                            using (StreamWriter writer = new StreamWriter(stream))
                            {
                                // One line per area flag, then one per road flag. The reader reads
                                // exactly 6 and then 4, so these arrays must keep those lengths.
                                for (int i = 0; i < map.AREAS.Length; i++)
                                {
                                    writer.WriteLine(map.AREAS[i].ToString());
                                }

                                for (int i = 0; i < map.ROADS.Length; i++)
                                {
                                    writer.WriteLine(map.ROADS[i].ToString());
                                }

                                // Five map values follow, the first numeric and the other four
                                // boolean, matching the reader's int.Parse followed by four "True"
                                // checks.
                                writer.WriteLine(map.BATTLECHARNUM.ToString());
                                writer.WriteLine(map.BEATBEACH.ToString());
                                writer.WriteLine(map.FOUNSTONE.ToString());
                                writer.WriteLine(map.ITEM.ToString());
                                writer.WriteLine(map.PLAYEDMOUNTAIN.ToString()); 
                                
                                // Ten player numbers follow in a fixed order; Health and CardPower
                                // themselves are not stored.
                                writer.WriteLine(map.thePlayer.Zen.ToString());
                                writer.WriteLine(map.thePlayer.Wins.ToString());
                                writer.WriteLine(map.thePlayer.MaxHealth.ToString());
                                writer.WriteLine(map.thePlayer.MaxCardPower.ToString());
                                writer.WriteLine(map.thePlayer.Lvl.ToString());
                                writer.WriteLine(map.thePlayer.HpNext.ToString());
                                writer.WriteLine(map.thePlayer.HpLvl.ToString());
                                writer.WriteLine(map.thePlayer.EXP.ToString());
                                writer.WriteLine(map.thePlayer.CpNext.ToString());
                                writer.WriteLine(map.thePlayer.CpLvl.ToString());

                                // Exactly 24 deck slots are written by card Name, one per line,
                                // and the reader fills the same 24 slots by index.
                                for (int i = 0; i < 24; i++)
                                {
                                    writer.WriteLine(map.thePlayer.Cards.Cards[i].Name);
                                }

                                // The box count comes before the names because the box list has no
                                // fixed size; the reader uses it to know how many lines follow.
                                writer.WriteLine(map.thePlayer.BoxCards.Count.ToString());

                                for (int i = 0; i < map.thePlayer.BoxCards.Count; i++)
                                {
                                    writer.WriteLine(map.thePlayer.BoxCards[i].Name);
                                }
                            }
                        });
            }
            // The second wait makes the method synchronous: SaveAsync has only started the write,
            // and returning early would let Update report the save complete before it finishes.
            while (saveDevice.IsBusy)
            {
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Fills the current map from the save file, blocking until the device is idle. If no file
        /// exists, it sets DATANOTFOUND and leaves the map untouched. Update calls it right after
        /// building a new Map.
        /// </summary>
        public void LOADDATA()
        {
            // Controller normally makes the device first; this covers a call without one, using
            // the same handlers and prompt.
            if (saveDevice == null)
            {
                SharedSaveDevice sharedSaveDevice = new SharedSaveDevice();

                // Add the device as a service, which makes it possible for it to prompt the user.
                Components.Add(sharedSaveDevice);

                // Store it in our field so that the rest of the class has access
                saveDevice = sharedSaveDevice;

                sharedSaveDevice.DeviceSelectorCanceled += (s, e) => e.Response = SaveDeviceEventResponse.Force;
                sharedSaveDevice.DeviceDisconnected += (s, e) => e.Response = SaveDeviceEventResponse.Force;

                // Make the Prompt to distinguish the device when the user has multiple devices.
                sharedSaveDevice.PromptForDevice();
            }
            // Sleeps in 50 ms steps until no device operation is running.
            while (saveDevice == null || saveDevice.IsBusy)
            {
                Thread.Sleep(50);
            }
            // FileExists decides between reading the map back and raising the no-data flag.
            if (saveDevice.IsReady)
            {
                // Check to see whether the save exists.
                if (saveDevice.FileExists("IndiemonCardAdventureData", "IndiemonCardAdventureFile.txt"))
                {
                    // Reads lines in SAVEDATA's order; each ReadLine takes exactly one written
                    // value.
                    saveDevice.Load("IndiemonCardAdventureData", "IndiemonCardAdventureFile.txt", stream =>
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            // A saved flag counts as true only when its line is exactly "True", so
                            // any other text, including "true", loads as false. A file that ends
                            // early makes ReadLine return null, and the Equals call then throws.
                            for (int i = 0; i < 6; i++)
                            {
                                if (reader.ReadLine().Equals("True"))
                                    map.AREAS[i] = true;
                                else
                                    map.AREAS[i] = false;
                            }

                            // Four road flags follow the six area flags, matching the write loops.
                            for (int i = 0; i < 4; i++)
                            {
                                if (reader.ReadLine().Equals("True"))
                                    map.ROADS[i] = true;
                                else
                                    map.ROADS[i] = false;
                            }

                            // int.Parse throws a FormatException on a line that is not an integer,
                            // which stops the load partway with the earlier fields already set.
                            map.BATTLECHARNUM = int.Parse(reader.ReadLine());

                            if (reader.ReadLine().Equals("True"))
                                map.BEATBEACH = true;
                            else
                                map.BEATBEACH = false;

                            if (reader.ReadLine().Equals("True"))
                                map.FOUNSTONE = true;
                            else
                                map.FOUNSTONE = false;

                            if (reader.ReadLine().Equals("True"))
                                map.ITEM = true;
                            else
                                map.ITEM = false;

                            if (reader.ReadLine().Equals("True"))
                                map.PLAYEDMOUNTAIN = true;
                            else
                                map.PLAYEDMOUNTAIN = false;

                            // The same ten values, in the same order as written.
                            map.thePlayer.Zen = int.Parse(reader.ReadLine());
                            map.thePlayer.Wins = int.Parse(reader.ReadLine());
                            map.thePlayer.MaxHealth = int.Parse(reader.ReadLine());
                            map.thePlayer.MaxCardPower = int.Parse(reader.ReadLine());
                            map.thePlayer.Lvl = int.Parse(reader.ReadLine());
                            map.thePlayer.HpNext = int.Parse(reader.ReadLine());
                            map.thePlayer.HpLvl = int.Parse(reader.ReadLine());
                            map.thePlayer.EXP = int.Parse(reader.ReadLine());
                            map.thePlayer.CpNext = int.Parse(reader.ReadLine());
                            map.thePlayer.CpLvl = int.Parse(reader.ReadLine());

                            // Deck slots are overwritten by index, each from what MC.FindCard
                            // gives back for the stored name.
                            for (int i = 0; i < 24; i++)
                            {
                                map.thePlayer.Cards.Cards[i] = MC.FindCard(reader.ReadLine());
                            }


                            // Count line written by SAVEDATA; a count of 0 adds no box cards.
                            int numBoxCards = int.Parse(reader.ReadLine());

                            for (int i = 0; i < numBoxCards; i++)
                            {
                                // Box cards are appended to whatever BoxCards already holds after
                                // the Map was built.
                                map.thePlayer.BoxCards.Add(MC.FindCard(reader.ReadLine()));
                            }

                           
                        }
                    });
                }
                else
                    DATANOTFOUND = true;
            }
            // Waits again until the device is idle before returning.
            while (saveDevice.IsBusy)
            {
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(new Color(0, 102, 153));

            // One batch for the whole frame with default settings, so sprites stack in call order:
            // later draws, including the intro frame at the end, land on top.
            spriteBatch.Begin();

            if (isTitle)
            {
                // Vertical offset applied to the character and monster positions and to the card
                // heights.
                int cardY = 30;

                // The background fills the full 800 by 600 buffer.
                spriteBatch.Draw(TitleTexs[1], new Rectangle(0, 0, 800, 600), Color.White);

                // Cards are drawn at their sliding y positions, with their height stretched by
                // cardY to 206.
                spriteBatch.Draw(TitleTexs[4], new Rectangle(199, cardsY1, 141, 176 + cardY), Color.White);
                spriteBatch.Draw(TitleTexs[5], new Rectangle(476, cardsY2, 141, 176 + cardY), Color.White);
                // The source rectangle shows only the top size pixels of the character texture.
                // With the position at charPosition + 30, the bottom edge sits at 436 + 30 + 0 =
                // 466 at the start and 191 + 30 + 245 = 466 at the end, so the character seems to
                // rise from a fixed line.
                spriteBatch.Draw(TitleTexs[9], new Vector2(254f, charPosition + cardY), new Rectangle(0, 0, 212, size), Color.White);
                // Equal RGBA components from titleColor fade the text in from transparent under
                // SpriteBatch's default premultiplied alpha blending.
                spriteBatch.Draw(TitleTexs[3], new Rectangle(120, 65, 560, 179), new Color(titleColor, titleColor, titleColor, titleColor));
                // Each monster is drawn with its own rotation and scale, and both position and
                // origin carry half the texture's scaled size. At scale 0 and fade 0 it stays
                // invisible until its stage begins.
                spriteBatch.Draw(TitleTexs[6],
                    new Vector2(431 + TitleTexs[6].Width * scale1 / 2, 381 + cardY + TitleTexs[6].Height * scale1 / 2),
                    null,
                    new Color(color1, color1, color1, color1),
                    rotation1,
                    new Vector2(TitleTexs[6].Width * scale1 / 2, TitleTexs[6].Height * scale1 / 2),
                    scale1,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(TitleTexs[7],
                    new Vector2(184 + TitleTexs[7].Width * scale2 / 2, 351 + cardY + TitleTexs[7].Height * scale2 / 2),
                    null,
                    new Color(color2, color2, color2, color2),
                    rotation2,
                    new Vector2(TitleTexs[7].Width * scale2 / 2, TitleTexs[7].Height * scale2 / 2),
                    scale2, SpriteEffects.None, 0);
                spriteBatch.Draw(TitleTexs[8],
                    new Vector2(277 + TitleTexs[8].Width * scale3 / 2, 395 + cardY + TitleTexs[8].Height * scale3 / 2),
                    null,
                    new Color(color3, color3, color3, color3),
                    rotation3,
                    new Vector2(TitleTexs[8].Width * scale3 / 2, TitleTexs[8].Height * scale3 / 2),
                    scale3,
                    SpriteEffects.None, 0);

                // The menu, or the no-data panel in its place, appears only after the 20-frame
                // delay, the same point at which Controller starts running.
                if (delay == 20)
                {
                    if (DATANOTFOUND)
                    {
                        spriteBatch.Draw(TitleTexs[10], new Rectangle(448, 248, 191, 121), Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(TitleTexs[2], new Rectangle(448, 248, 191, 121), Color.White);

                        // The cursor icon sits beside the menu entry for numSelect 0, 1 or 2.
                        if (numSelect == 0)
                            spriteBatch.Draw(TitleTexs[0], new Rectangle(593, 259, 41, 34), Color.White);
                        else if (numSelect == 1)
                            spriteBatch.Draw(TitleTexs[0], new Rectangle(523, 296, 41, 34), Color.White);
                        else if (numSelect == 2)
                            spriteBatch.Draw(TitleTexs[0], new Rectangle(515, 329, 41, 34), Color.White);
                    }
                }
                // The trial banner fades in with the title text.
                if(Guide.IsTrialMode)
                    spriteBatch.Draw(TitleTexs[11], new Rectangle(537, 217, 115, 47), new Color(titleColor, titleColor, titleColor, titleColor));
            }
            else
            {
                // The map draws into this same open batch; Begin and End stay here.
                map.Draw(spriteBatch);
            }

            // Uses <= while Update uses <, so the overlay is drawn on every intro frame and stops
            // once time has passed 6.
            if (time <= 6)
                spriteBatch.Draw(ricolaTex, new Rectangle(0, 0, 800, 600), Color.White);

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
