/*
 * Runs the town hub screen: each frame Update slides three sprites (grandfather, city banner, menu
 * panel) toward their resting positions and, once the relevant one has arrived, hands input to
 * controller, or passes frames to the deck manager or shop while either is open. A set of boolean
 * flags acts as a small state machine (idle town menu, talk menu, help menu, level-up menu,
 * grandfather dialog); controller switches between these states and Draw reads them to choose the
 * text and cursor to show. Dialog length comes from getDialogNum, whose branch order must match
 * the page branches in Draw. The player object is handed to the deck manager or shop when it opens
 * and taken back from it when it closes.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Sample
{
    class Town : Meadow
    {
        /// <summary>
        /// Previous frame's pad state; a button counts only when its state differs between this and
        /// the current pad, so it is reassigned at the end of every controller call.
        /// </summary>
        GamePadState prevPad;
        /// <summary>
        /// The deck manager and shop are created once in the constructor and reused; only their
        /// player and Leave flag change when they are opened and closed.
        /// </summary>
        ManageDeck manageDeck;
        Shop shop;
        /// <summary>
        /// Progress flags indexed by area; getDialogNum and Draw read entries 2, 3 and 5, so the
        /// array needs at least six entries once those checks are reached.
        /// </summary>
        bool[] areasUnlocked;
        bool wonGame, beatBeach;
        /// <summary>
        /// Page count of the current grandfather dialog, set by getDialogNum; dialogNum runs from 1
        /// up to this value.
        /// </summary>
        int numOfDialogs;

        /// <summary>
        /// Horizontal positions of the grandfather sprite (x: rests at 50, hidden at -500), the
        /// menu panel (x2: open at 100, hidden at 800) and the city banner (x3: rests at 50).
        /// Update moves them in steps that divide each distance exactly, e.g. 550 / 25 = 22 or 700
        /// / 20 = 35 frames, because arrival is tested with == and != and an overshoot would never
        /// match.
        /// </summary>
        int x = -500, x2 = 800, x3 = -500;
        /// <summary>
        /// Cursor index in whichever menu is active: 0–3 in the idle town menu, 0–2 in the talk,
        /// help and level-up menus.
        /// </summary>
        int numSelect = 0;

        bool manageingDeck = false;
        bool isShop = false;
        /// <summary>
        /// talking means the side panel is in use, and grampsTalk, levelUp and help choose what it
        /// shows; controller checks levelUp and grampsTalk first. beginAdventure marks the opening
        /// scene, in which the grandfather sprite is not drawn.
        /// </summary>
        bool talking = false, grampsTalk = false, levelUp = false, beginAdventure = true;

        int dialogNum = 1;

        bool help = false;

        /// <summary>
        /// Whether the player holds the item the grandfather remarks on; together with alreadyTalk
        /// it makes that remark play only once.
        /// </summary>
        bool item;

        /// <summary>
        /// Set when arriving after a death; the screen opens straight into the single-page death
        /// dialog, and the flag is cleared when that dialog is dismissed.
        /// </summary>
        bool dead;

        public Town(Texture2D[] textures, PlayerIndex index, Player player, SpriteFont font, MonsterCards allCards, SoundBank soundBank, bool[] areasUnlocked, bool beginAdventure, bool beatBeach, bool wonGame, bool item, bool alreadyTalk, bool dead, bool playingFirstTime)
            : base(textures, index, player, allCards, false, soundBank, playingFirstTime)
        {
            
            // After a death the screen starts inside the help state with the grandfather already
            // speaking, so the first A press reaches the grampsTalk branch of controller.
            if (dead)
            {
                talking = true;
                help = true;
                grampsTalk = true;
            }
            this.dead = dead;
            this.alreadyTalk = alreadyTalk;
            this.item = item;
            this.beatBeach = beatBeach;
            this.wonGame = wonGame;
            this.areasUnlocked = areasUnlocked;
            this.beginAdventure = beginAdventure;
            this.soundBank = soundBank;
            this.index = index;
            this.textures = textures;
            this.player = player;
            // prevPad is seeded from a controller other than index, so the first controller call
            // compares against that pad's buttons.
            if (index == PlayerIndex.One)
                prevPad = GamePad.GetState(PlayerIndex.Three);
            else
                prevPad = GamePad.GetState(PlayerIndex.One);

            character = new Character(textures, new Vector2(0, 0), PlayerIndex.One, 0, soundBank);
            manageDeck = new ManageDeck(index, player, font, textures, allCards, soundBank);
            shop = new Shop(index, player, font, textures, allCards, false, 0, soundBank);
            // The opening scene also starts inside the grandfather dialog; controller pages
            // through it and sets LeaveBack on the last page instead of returning to a menu.
            if (beginAdventure)
            {
                talking = true;
                grampsTalk = true;
            }
            // Runs last because it reads dead, item, alreadyTalk, beginAdventure, wonGame,
            // beatBeach, areasUnlocked and grampsTalk, all of which are assigned above.
            getDialogNum();
        }

        public override void Update(GameTime gameTime)
        {
            // After a death the city banner slides in every frame, even while the dialog panel is
            // up, and goes on once the grandfather is back in place if the talk ended first.
            if (dead || x == 50)
            {
                if (x3 != 50)
                    x3 += 10;
            }
            // While talking, the panel slides in 20 px per frame and input is read only once it
            // rests at 100; meanwhile the grandfather slides off 25 px per frame, which takes 22
            // frames from 50.
            if (talking)
            {
                if (x2 != 100)
                    x2 -= 20;
                else
                    controller();
                if (x != -500)
                    x -= 25;
            }
            else if (x2 != 800)
            {
                // After talking ends, the panel retracts to 800 (35 frames) and the grandfather
                // returns to 50 (22 frames). No input is read until the panel is fully out, which
                // also keeps the deck manager and shop closed during the slide.
                x2 += 20;
                if (x != 50)
                    x += 25;
            }
            else if (manageingDeck)
            {
                // While the deck manager is open it gets every frame and Town's controller does
                // not run, so prevPad keeps its last value until the submenu closes.
                manageDeck.Update();

                // Leave is cleared so that reopening does not exit at once; the player the deck
                // manager edited replaces Town's reference.
                if (manageDeck.Leave == true)
                {
                    manageDeck.Leave = false;
                    manageingDeck = false;
                    player = manageDeck.thePlayer;
                }
            }
            else if (isShop)
            {
                shop.Update();

                // Same hand-back as the deck manager: clear Leave, close the shop and take its
                // player as the current one.
                if (shop.Leave == true)
                {
                    shop.Leave = false;
                    isShop = false;
                    player = shop.thePlayer;
                }
            }
            else
            {
                // On first entry the grandfather and banner slide in 10 px per frame, 55 frames
                // from -500 to 50, and the town menu accepts input only after the grandfather
                // arrives.
                if (x != 50)
                {
                    x += 10;
                    if (x3 != 50)
                        x3 += 10;
                }
                else
                    controller();
            }
        }

        public override void controller()
        {
            // Up and Down act on the press edge (down now, up last frame); A acts on the release
            // edge (up now, down last frame).
            GamePadState pad = GamePad.GetState(index);

            if ((pad.IsButtonDown(Buttons.DPadUp) && prevPad.IsButtonUp(Buttons.DPadUp))
                    || (pad.IsButtonDown(Buttons.LeftThumbstickUp) && prevPad.IsButtonUp(Buttons.LeftThumbstickUp)))
            {
                // Cursor movement is locked during any grandfather dialog. This keeps numSelect at
                // 1 through the deck help, which getDialogNum and Draw both rely on to choose
                // those four pages.
                if (numSelect != 0 && !grampsTalk)
                {
                    numSelect--;
                    soundBank.PlayCue("move");
                }
            }
            else if ((pad.IsButtonDown(Buttons.DPadDown) && prevPad.IsButtonUp(Buttons.DPadDown))
                    || (pad.IsButtonDown(Buttons.LeftThumbstickDown) && prevPad.IsButtonUp(Buttons.LeftThumbstickDown)))
            {
                // Menus inside the talk panel have three rows (0–2); the idle town menu has four
                // (0–3).
                if (numSelect != 2 && talking && !grampsTalk)
                {
                    numSelect++;
                    soundBank.PlayCue("move");
                }
                else if (numSelect != 3 && !grampsTalk && !talking)
                {
                    numSelect++;
                    soundBank.PlayCue("move");
                }
            }
            else if (pad.IsButtonUp(Buttons.A) && prevPad.IsButtonDown(Buttons.A))
            {
                // The A branches are checked in the order levelUp, grampsTalk, help, talking,
                // idle, so the innermost open menu handles the press.
                if (levelUp)
                {
                    #region LevelUp
                    if (numSelect == 0)
                    {
                        // A level-up needs EXP of exactly 100 and the stat below level 10. It
                        // spends all EXP, adds HpNext to max health, refills health and looks up
                        // the gain for the new level. For HpLvl 2 through 9 the gains are 4, 4, 3,
                        // 3, 2, 2, 1, 1, so those eight level-ups add 20.
                        if (player.EXP == 100 && player.HpLvl != 10)
                        {
                            player.EXP = 0;
                            player.MaxHealth += player.HpNext;
                            player.Health = player.MaxHealth;
                            player.HpLvl++;
                            player.Lvl++;
                            soundBank.PlayCue("lvlUp");
                            player.HpNext = nextCPHP(player.HpLvl);
                        }
                        else
                            soundBank.PlayCue("error");
                    }
                    else if (numSelect == 1)
                    {
                        // Same rule for card power: EXP exactly 100 and CpLvl below 10; max card
                        // power grows by CpNext, current card power is refilled and CpNext is
                        // looked up for the new level.
                        if (player.EXP == 100 && player.CpLvl != 10)
                        {
                            player.EXP = 0;
                            player.MaxCardPower += player.CpNext;
                            player.CardPower = player.MaxCardPower;
                            player.CpLvl++;
                            player.Lvl++;
                            soundBank.PlayCue("lvlUp");
                            player.CpNext = nextCPHP(player.CpLvl);
                        }
                        else
                            soundBank.PlayCue("error");
                    }
                    else if (numSelect == 2)
                    {
                        levelUp = false;
                        numSelect = 0;
                        soundBank.PlayCue("select");
                    }
                    #endregion
                }
                else if (grampsTalk)
                {
                    // In the opening dialog, the last page sets LeaveBack instead of ending the
                    // talk, and Draw then shows an empty panel.
                    if (beginAdventure)
                    {
                        if (dialogNum != numOfDialogs)
                            dialogNum++;
                        else
                            character.LeaveBack = true;
                    }
                    // For other dialogs, A on the last page closes the dialog and resets the page
                    // to 1; talking and help stay set, so the help menu shows again. Example: deck
                    // help has 4 pages, so presses on pages 1–3 advance and the press on page 4
                    // closes it.
                    if (dialogNum == numOfDialogs && beginAdventure == false)
                    {
                        grampsTalk = false;
                        dialogNum = 1;
                        // Marks the item remark as given, so later calls to getDialogNum and Draw
                        // fall through to the progress dialog.
                        if (item == true && alreadyTalk == false && dead == false)
                        {
                            alreadyTalk = true;
                        }
                        // Closing the death dialog also leaves the talk panel entirely and clears
                        // dead, which returns to the idle town menu.
                        if (dead)
                        {
                            grampsTalk = false;
                            talking = false;
                            help = false;
                            dead = false;
                        }
                    }
                    else if (beginAdventure == false)
                        dialogNum++;

                    soundBank.PlayCue("select");
                }
                else if (help == true)
                {
                    // Rows 0 and 1 both start a dialog, and numSelect inside getDialogNum and Draw
                    // decides which: row 1 is deck and dimension help, row 0 the progress talk.
                    // grampsTalk must be set before getDialogNum, which tests it.
                    if (numSelect == 0)
                    {
                        grampsTalk = true;
                        getDialogNum();
                        soundBank.PlayCue("select");
                    }
                    else if (numSelect == 1)
                    {
                        grampsTalk = true;
                        getDialogNum();
                        soundBank.PlayCue("select");
                    }
                    else if (numSelect == 2)
                    {
                        help = false;
                        numSelect = 0;
                        soundBank.PlayCue("select");
                    }
                }
                else if (talking)
                {
                    if (numSelect == 0)
                    {
                        help = true;
                        soundBank.PlayCue("select");
                    }
                    else if (numSelect == 1)
                    {
                        levelUp = true;
                        numSelect = 0;
                        soundBank.PlayCue("select");
                    }
                    else if (numSelect == 2)
                    {
                        // Clearing talking lets Update retract the panel and bring the grandfather
                        // back.
                        talking = false;
                        numSelect = 0;
                        soundBank.PlayCue("select");
                    }
                }
                else
                {
                    if (numSelect == 0)
                    {
                        // Opens the talk panel; Update slides it in before this method runs again.
                        talking = true;
                        soundBank.PlayCue("select");
                        soundBank.PlayCue("hey");
                    }
                    else if (numSelect == 1)
                    {
                        // The deck manager and shop each receive the current player when opened
                        // and hand it back through thePlayer when their Leave flag is set.
                        manageingDeck = true;
                        manageDeck.thePlayer = player;
                        soundBank.PlayCue("select");
                    }
                    else if (numSelect == 2)
                    {
                        isShop = true;
                        shop.thePlayer = player;
                        soundBank.PlayCue("select");
                    }
                    else if (numSelect == 3)
                    {
                        character.LeaveBack = true;
                        soundBank.PlayCue("select");
                    }
                }
            }

            // Stored for the next call's edge tests; without this, a held Up or Down would move
            // the cursor every frame.
            prevPad = pad;
        }

        /// <summary>
        /// Picks the page count for the next grandfather dialog in the same branch order Draw uses,
        /// so each count equals the number of pages Draw has for that branch; adding a page in one
        /// requires the same change in the other. Death comes first, then deck help, then the item
        /// remark and the opening scene, and finally story progress, checked from the victory flag
        /// down to the last area.
        /// </summary>
        public void getDialogNum()
        {
            if (dead)
                numOfDialogs = 1;
            else if (grampsTalk && numSelect == 1)
            {
                numOfDialogs = 4;
            }
            else if (item && !alreadyTalk)
            {
                numOfDialogs = 1;
            }
            else if (beginAdventure)
            {
                numOfDialogs = 2;
            }
            else if (wonGame)
            { //winner
                numOfDialogs = 1;
            }
            else if (!areasUnlocked[2])
            {
                numOfDialogs = 1;
            }
            else if (!areasUnlocked[5])
            {
                numOfDialogs = 2;
            }
            else if (!beatBeach)
            {
                numOfDialogs = 1;
            }
            else if (!areasUnlocked[3])
            {
                numOfDialogs = 1;
            }
            else
            {
                numOfDialogs = 1;
            }
        }

        /// <summary>
        /// Stat gain for the next level-up at a given level: 5 at level 1, then 4, 3, 2 and 1 for
        /// the level pairs 2–3, 4–5, 6–7 and 8–9, and 0 from level 10 on, or for 0 and negative
        /// levels.
        /// </summary>
        public int nextCPHP(int level)
        {
            if (level == 1)
                return 5;
            else if (level == 2 || level == 3)
                return 4;
            else if (level == 4 || level == 5)
                return 3;
            else if (level == 6 || level == 7)
                return 2;
            else if (level == 8 || level == 9)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Draws back to front: sky, grandfather (hidden in the opening scene), city banner, menu
        /// panel, then the text for the current state, the idle cursor, and any open submenu on
        /// top. Text is placed at 15 + x2 so it moves with the panel, on rows at y 433, 461 and
        /// 489.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(textures[63], new Rectangle(0, 0, 800, 600), Color.White);//sky

            if (!beginAdventure)
                spriteBatch.Draw(textures[62], new Rectangle(x, 139, 298, 156), Color.White);//gramps

            spriteBatch.Draw(textures[65], new Rectangle(x3, 50, 504, 89), Color.White);//city

            spriteBatch.Draw(textures[64], new Rectangle(x2, 177, 600, 381), Color.White);//town menu

            // The talk menu text appears only once the panel has stopped at 100 and no inner state
            // is active; the cursor offset for each row is placed by hand next to that row's
            // label.
            if (talking && x2 == 100 && !grampsTalk && !levelUp && !help)
            {
                spriteBatch.DrawString(MC.Font, "Talk", new Vector2(15 + x2, 433), Color.White);
                spriteBatch.DrawString(MC.Font, "Level Up", new Vector2(15 + x2, 461), Color.White);
                spriteBatch.DrawString(MC.Font, "Leave", new Vector2(15 + x2, 489), Color.White);
                if (numSelect == 0)
                    spriteBatch.Draw(textures[14], new Rectangle(x2 + 73, 428, 41, 34), Color.White);
                else if (numSelect == 1)
                    spriteBatch.Draw(textures[14], new Rectangle(x2 + 116, 456, 41, 34), Color.White);
                else if (numSelect == 2)
                    spriteBatch.Draw(textures[14], new Rectangle(x2 + 81, 485, 41, 34), Color.White);
            }
            else if (levelUp)
            {
                // A MAX suffix is added at level 10; after a level-up to 10, HpNext holds
                // nextCPHP(10), so the gain shown reads + 0.
                if (player.HpLvl == 10)
                    spriteBatch.DrawString(MC.Font, "HP               Health Power + " + player.HpNext + "     Lvl: " + player.HpLvl + " MAX", new Vector2(15 + x2, 433), Color.White);
                else
                    spriteBatch.DrawString(MC.Font, "HP               Health Power + " + player.HpNext + "     Lvl: " + player.HpLvl, new Vector2(15 + x2, 433), Color.White);
                if (player.CpLvl == 10)
                    spriteBatch.DrawString(MC.Font, "CP               Card Power + " + player.CpNext + "       Lvl: " + player.CpLvl + " MAX", new Vector2(15 + x2, 461), Color.White);
                else
                    spriteBatch.DrawString(MC.Font, "CP               Card Power + " + player.CpNext + "       Lvl: " + player.CpLvl, new Vector2(15 + x2, 461), Color.White);
                // EXP is shown against 100, the exact amount controller requires for a level-up.
                spriteBatch.DrawString(MC.Font, "Back             EXP: " + player.EXP + "/100      Lvl: " + player.Lvl, new Vector2(15 + x2, 489), Color.White);

                if (numSelect == 0)
                    spriteBatch.Draw(textures[14], new Rectangle(x2 + 41, 427, 41, 34), Color.White);
                else if (numSelect == 1)
                    spriteBatch.Draw(textures[14], new Rectangle(x2 + 42, 455, 41, 34), Color.White);
                else if (numSelect == 2)
                    spriteBatch.Draw(textures[14], new Rectangle(x2 + 63, 484, 41, 34), Color.White);
            }
            else if (help == true && grampsTalk == false)
            {
                // Hidden while a dialog runs, because the dialog branches below take over the
                // panel.
                spriteBatch.DrawString(MC.Font, "Talk", new Vector2(15 + x2, 433), Color.White);
                spriteBatch.DrawString(MC.Font, "Deck and Dimension Help", new Vector2(15 + x2, 461), Color.White);
                spriteBatch.DrawString(MC.Font, "Back", new Vector2(15 + x2, 489), Color.White);
                if (numSelect == 0)
                    spriteBatch.Draw(textures[14], new Rectangle(x2 + 73, 428, 41, 34), Color.White);
                else if (numSelect == 1)
                    spriteBatch.Draw(textures[14], new Rectangle(x2 + 301, 459, 41, 34), Color.White);
                else if (numSelect == 2)
                    spriteBatch.Draw(textures[14], new Rectangle(x2 + 63, 486, 41, 34), Color.White);
            }
            else if (grampsTalk && dead)
            {
                // The death text is checked before deck help, so it shows whatever value numSelect
                // holds.
                spriteBatch.DrawString(MC.Font, "You're lucky I was watching out for you. Once", new Vector2(15 + x2, 433), Color.White);
                spriteBatch.DrawString(MC.Font, "you get to Lvl 4 you'll need to watch out for", new Vector2(15 + x2, 461), Color.White);
                spriteBatch.DrawString(MC.Font, "yourself. Just be more careful next time.", new Vector2(15 + x2, 489), Color.White);
            }
            else if (grampsTalk == true && numSelect == 1)
            {
                // Each page holds up to three lines; the page numbers here must stay in step with
                // the count of 4 in getDialogNum.
                if (dialogNum == 1)
                {
                    spriteBatch.DrawString(MC.Font, "Deck-", new Vector2(15 + x2, 433), Color.White);
                    spriteBatch.DrawString(MC.Font, "Your deck contains creatures that help you", new Vector2(15 + x2, 461), Color.White);
                    spriteBatch.DrawString(MC.Font, "fight. You can have 24 cards in your deck and", new Vector2(15 + x2, 489), Color.White);
                }
                else if (dialogNum == 2)
                {
                    spriteBatch.DrawString(MC.Font, "only 3 cards of the same name can be in you", new Vector2(15 + x2, 433), Color.White);
                    spriteBatch.DrawString(MC.Font, "deck. Your box can hold 72 cards.", new Vector2(15 + x2, 461), Color.White);
                }
                else if (dialogNum == 3)
                {
                    spriteBatch.DrawString(MC.Font, "Dimension-", new Vector2(15 + x2, 433), Color.White);
                    spriteBatch.DrawString(MC.Font, "Changing Dimensions is easy. Just press X.", new Vector2(15 + x2, 461), Color.White);
                    spriteBatch.DrawString(MC.Font, "Monsters only appear in the other Dimension.", new Vector2(15 + x2, 489), Color.White);
                }
                else if (dialogNum == 4)
                {
                    spriteBatch.DrawString(MC.Font, "Dimension blocks are only real in the other", new Vector2(15 + x2, 433), Color.White);
                    spriteBatch.DrawString(MC.Font, "Dimension. Dimensions are useful for passing", new Vector2(15 + x2, 461), Color.White);
                    spriteBatch.DrawString(MC.Font, "obstacles in your way.", new Vector2(15 + x2, 489), Color.White);
                }
            }
            else if (grampsTalk == true)
            {
                // From here the branches follow getDialogNum's order after its first two tests, so
                // each page count there matches the pages drawn here.
                if (item && !alreadyTalk)
                {
                    spriteBatch.DrawString(MC.Font, "Woooweee! That's a Dimension Fossil! You", new Vector2(15 + x2, 433), Color.White);
                    spriteBatch.DrawString(MC.Font, "can use them to see Dimension Blocks without", new Vector2(15 + x2, 461), Color.White);
                    spriteBatch.DrawString(MC.Font, "changing dimensions. Hold Y to use it.", new Vector2(15 + x2, 489), Color.White);
                }
                else if (beginAdventure == true)
                {
                    // After the last opening page LeaveBack is set, and the panel is left empty.
                    if (character.LeaveBack)
                    { }
                    else if (dialogNum == 1)
                    {
                        spriteBatch.DrawString(MC.Font, "Hey there grandson! It's time for you to start", new Vector2(15 + x2, 433), Color.White);
                        spriteBatch.DrawString(MC.Font, "your journey to become the new Defender of", new Vector2(15 + x2, 461), Color.White);
                        spriteBatch.DrawString(MC.Font, "our Island. Go the Champions Castle, that's", new Vector2(15 + x2, 489), Color.White);
                    }
                    else if (dialogNum == 2)
                    {
                        spriteBatch.DrawString(MC.Font, "where the tournament will be held. Before you", new Vector2(15 + x2, 433), Color.White);
                        spriteBatch.DrawString(MC.Font, "do anything you gotta train a little and build up", new Vector2(15 + x2, 461), Color.White);
                        spriteBatch.DrawString(MC.Font, "your deck. Go do that in the Meadow.", new Vector2(15 + x2, 489), Color.White);
                    }
                }
                else if (wonGame == true)
                {
                    spriteBatch.DrawString(MC.Font, "Yeeaaa Rik! You did it! You're the new Defender of", new Vector2(15 + x2, 433), Color.White);
                    spriteBatch.DrawString(MC.Font, "our Island!", new Vector2(15 + x2, 461), Color.White);
                }
                else if (areasUnlocked[2] == false)
                {
                    spriteBatch.DrawString(MC.Font, "Hey Rik! You need to go through the Meadow to", new Vector2(15 + x2, 433), Color.White);
                    spriteBatch.DrawString(MC.Font, "reach the next area. Make sure to train and", new Vector2(15 + x2, 461), Color.White);
                    spriteBatch.DrawString(MC.Font, "build your deck.", new Vector2(15 + x2, 489), Color.White);
                }
                else if (areasUnlocked[5] == false)
                {
                    // Two pages, matching numOfDialogs = 2 for this case; any later page would
                    // fall into the else and show the second page's line.
                    if (dialogNum == 1)
                    {
                        spriteBatch.DrawString(MC.Font, "What ya doin back here Rik!? Well anyway, go", new Vector2(15 + x2, 433), Color.White);
                        spriteBatch.DrawString(MC.Font, "to the Forest next. I know it's out of the way", new Vector2(15 + x2, 461), Color.White);
                        spriteBatch.DrawString(MC.Font, "but you need to train to become the new", new Vector2(15 + x2, 489), Color.White);
                    }
                    else
                        spriteBatch.DrawString(MC.Font, "Defender. Now go and make me proud grandson!", new Vector2(15 + x2, 433), Color.White);
                }
                else if (beatBeach == false)
                {
                    spriteBatch.DrawString(MC.Font, "Once again I'm suggesting you go out of your", new Vector2(15 + x2, 433), Color.White);
                    spriteBatch.DrawString(MC.Font, "way. The Beach is a good place to get stronger.", new Vector2(15 + x2, 461), Color.White);
                }
                else if (areasUnlocked[3] == false)
                {
                    spriteBatch.DrawString(MC.Font, "Alright Rik! Go to the Mountain and head toward", new Vector2(15 + x2, 433), Color.White);
                    spriteBatch.DrawString(MC.Font, "the Champions Castle. Now get going grandson!", new Vector2(15 + x2, 461), Color.White);
                }
                else
                {
                    spriteBatch.DrawString(MC.Font, "You made it bucko! Now go win that tournament!", new Vector2(15 + x2, 433), Color.White);
                }
            }

            // The idle-menu cursor sits at fixed screen points beside the town's four options and
            // is drawn only once the grandfather has arrived and while talking is false.
            if (x == 50 && talking == false)
            {
                if (numSelect == 0)
                    spriteBatch.Draw(textures[14], new Rectangle(276, 150, 41, 34), Color.White);
                else if (numSelect == 1)
                    spriteBatch.Draw(textures[14], new Rectangle(228, 187, 41, 34), Color.White);
                else if (numSelect == 2)
                    spriteBatch.Draw(textures[14], new Rectangle(126, 224, 41, 34), Color.White);
                else if (numSelect == 3)
                    spriteBatch.Draw(textures[14], new Rectangle(143, 255, 41, 34), Color.White);
            }

            // Submenus are drawn last so they cover the town scene.
            if (manageingDeck)
                manageDeck.Draw(spriteBatch);
            else if (isShop)
                shop.Draw(spriteBatch);
        }
    }
}
