/*
 * Runs a castle screen with a four-item menu that slides in, and sends each frame to one of
 * several modes: deck management, the shop, a scrolling credits image, a pre-battle and
 * post-battle dialogue, or the menu itself. Update picks the active mode from its flags in a fixed
 * priority order and moves two slide offsets, x for the menu panel and x2 for the dialogue panel.
 * Input is read through controller only once a panel has finished sliding. Draw reads the same
 * flags, so the cursor and dialogue text appear only at the offsets Update settles on. The player
 * object is handed to the deck and shop screens and taken back when each reports Leave.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sample
{
    class Castle : Meadow
    {
        /// <summary>
        /// Horizontal offset of the menu panel. It rises by 10 per frame from -500 and stops at 50,
        /// which takes 55 frames. It drops by 25 per frame back to -500, which takes 22 frames from
        /// 50. The equality checks rely on these exact step sizes.
        /// </summary>
        int x = -500;
        /// <summary>
        /// Horizontal offset of the dialogue panel. It falls by 20 per frame from 500 to 100 (20
        /// frames) when a battle dialogue opens, and rises by 10 back to 500 otherwise.
        /// </summary>
        int x2 = 500;
        /// <summary>
        /// Menu cursor, kept in 0..3: 0 battle or credits, 1 deck, 2 shop, 3 sets the character's
        /// LeaveBack flag.
        /// </summary>
        int numSelect = 0;

        bool manageingDeck = false;
        ManageDeck manageDeck;
        bool isShop = false;
        Shop shop;
        /// <summary>
        /// aboutToBattle and afterBattle are both true between the first and second confirm of a
        /// battle; see controller for the three-press sequence.
        /// </summary>
        bool aboutToBattle = false;
        bool afterBattle = false;

        /// <summary>
        /// Credits started after the third win. controller is not polled in this mode, so they
        /// can't be skipped. playCredits is the skippable replay chosen from menu item 0.
        /// </summary>
        bool playCreditsNOEXIT = false;
        bool playCredits = false;
        /// <summary>
        /// Top edge of the 2000-pixel credits image. It moves up 2 per frame from 600, so it passes
        /// -2000 after 1301 frames, and then both credit flags reset.
        /// </summary>
        int creditsY = 600;
        /// <summary>
        /// Previous pad state for edge detection; it is saved only at the end of controller.
        /// </summary>
        private GamePadState prevPad;

        public Castle(Texture2D[] textures, PlayerIndex index, Player player, SpriteFont font, MonsterCards allCards, int shopList, SoundBank soundBank, int battleCharNum, bool playingFirstTime)
            : base(textures, index, player, allCards, false, soundBank, playingFirstTime)
        {
            this.battleCharNum = battleCharNum;
            this.soundBank = soundBank;
            this.index = index;
            this.textures = textures;
            this.player = player;
            // Seeds the previous state from a different controller slot than the one controller
            // polls.
            if (index == PlayerIndex.One)
                prevPad = GamePad.GetState(PlayerIndex.Three);
            else
                prevPad = GamePad.GetState(PlayerIndex.One);

            // Used here only so controller can set BattleCount and LeaveBack on it; it is bound to
            // PlayerIndex.One with end width 0.
            character = new Character(textures, new Vector2(0, 0), PlayerIndex.One, 0,soundBank);
            // Both sub-screens are built once and reused; each entry hands them the current player
            // object.
            manageDeck = new ManageDeck(index, player, font, textures, allCards, soundBank);
            shop = new Shop(index, player, font, textures, allCards, true,shopList,soundBank);
        }

        public override void Update(GameTime gameTime)
        {
            // Modes are checked in priority order, so the menu branch at the bottom runs only when
            // no sub-screen and no credits are active.
            if (manageingDeck)
            {
                this.manageDeck.Update();
                if (manageDeck.Leave)
                {
                    // Clearing Leave before taking back the player stops the deck screen from
                    // exiting at once the next time it is opened.
                    manageDeck.Leave = false;
                    manageingDeck = false;
                    this.player = manageDeck.thePlayer;
                }
            }
            else if (isShop)
            {
                shop.Update();
                if (shop.Leave)
                {
                    shop.Leave = false;
                    this.isShop = false;
                    this.player = shop.thePlayer;
                }
            }
            else if (playCreditsNOEXIT || playCredits)
            {
                // During credits both panels slide off while the image scrolls up.
                if (x != -500)
                    x -= 25;
                if(x2 != 500)
                    x2 += 10;
                creditsY -= 2;

                if (creditsY < -2000)
                {
                    playCreditsNOEXIT = false;
                    playCredits = false;
                    creditsY = 600;
                }

                // Only the replay credits read input, so X can end them early.
                if(playCredits)
                    controller();
            }
            else
            {
                // While a dialogue is up, the menu slides out and the dialogue slides in;
                // otherwise the reverse happens.
                if (aboutToBattle || afterBattle)
                {
                    if (x != -500)
                        x -= 25;
                    if (x2 != 100)
                        x2 -= 20;
                }
                else
                {
                    if (x2 != 500)
                        x2 += 10;
                    if (x != 50)
                        x += 10;
                }
               
                // Input is read only when the menu has docked at 50 or the dialogue at 100. During
                // slides no presses register and prevPad keeps its older state.
                if (x == 50 || x2 == 100)
                    controller();
            }
        }
        public override void controller()
        {
            // Direction moves react on the frame a button goes down; A and X react on the frame
            // they are released.
            GamePadState currentPad = GamePad.GetState(index);
            if (playCredits)
            {
                if (currentPad.IsButtonUp(Buttons.X) && prevPad.IsButtonDown(Buttons.X))
                {
                    playCredits = false;
                    creditsY = 600;
                }
            }
            else
            {
                if ((currentPad.IsButtonDown(Buttons.DPadUp) && prevPad.IsButtonUp(Buttons.DPadUp))
                    || (currentPad.IsButtonDown(Buttons.DPadLeft) && prevPad.IsButtonUp(Buttons.DPadLeft)))
                {
                    // The cursor clamps at 0 and 3 and plays the move cue only when it actually
                    // moves.
                    if (numSelect != 0)
                    {
                        numSelect--;
                        soundBank.PlayCue("move");
                    }
                }
                else if ((currentPad.IsButtonDown(Buttons.DPadDown) && prevPad.IsButtonUp(Buttons.DPadDown))
                    || (currentPad.IsButtonDown(Buttons.DPadRight) && prevPad.IsButtonUp(Buttons.DPadRight)))
                {
                    if (numSelect != 3)
                    {
                        numSelect++;
                        soundBank.PlayCue("move");
                    }
                }
                else if (currentPad.IsButtonUp(Buttons.A) && prevPad.IsButtonDown(Buttons.A))
                {
                    // Battle sequence over successive A releases. The first (aboutToBattle only)
                    // sets BattleCount to 5000 and sets afterBattle. The second (both set) clears
                    // aboutToBattle, which switches the text to the post-battle lines. The third
                    // (afterBattle only) resets BattleCount, closes the dialogue and advances
                    // battleCharNum.
                    if (aboutToBattle && afterBattle)
                        aboutToBattle = false;
                    else if (afterBattle)
                    {
                        character.BattleCount = 0;
                        afterBattle = false;
                        soundBank.PlayCue("collectCard");
                        // battleCharNum counts finished opponents. When it reaches 3, the
                        // unskippable credits start and 2000 Zen is added, once.
                        battleCharNum++;
                        if (battleCharNum == 3)
                        {
                            playCreditsNOEXIT = true;
                            player.Zen += 2000;
                        }
                    }
                    else if (aboutToBattle)
                    {
                        character.BattleCount = 5000;
                        afterBattle = true;
                        soundBank.PlayCue("select");
                    }
                    else if (numSelect == 0)
                    {
                        // After all three opponents, item 0 replays the credits instead of
                        // starting a battle.
                        if (battleCharNum == 3)
                            playCredits = true;
                        else
                            aboutToBattle = true;
                        soundBank.PlayCue("select");
                    }
                    else if (numSelect == 1)
                    {
                        manageingDeck = true;
                        // The deck screen works on this player reference and returns it through
                        // thePlayer when it leaves; the shop branch below does the same.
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
                        // Castle only raises the flag here; acting on LeaveBack happens wherever
                        // character's flags are read.
                        character.LeaveBack = true;
                        soundBank.PlayCue("select");
                    }
                }
            }
            // Saved on every call, whichever branch ran, so the next call compares against this
            // frame.
            prevPad = currentPad;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Background first, then the menu panel at x. After three wins a different panel image
            // is used, whose item 0 sits further left, so the cursor for it moves to 220.
            spriteBatch.Draw(textures[54], new Rectangle(0, 0, 800, 600), Color.White);
            if(battleCharNum > 2)
                spriteBatch.Draw(textures[90], new Rectangle(x, 50, 504, 245), Color.White);
            else
                spriteBatch.Draw(textures[55], new Rectangle(x, 50, 504, 245), Color.White);

            // The cursor is drawn only once the panel has docked.
            if (x == 50)
            {
                if (numSelect == 0 && battleCharNum > 2)
                    spriteBatch.Draw(this.textures[14], new Rectangle(220, 150, 41, 34), Color.White);
                else if (numSelect == 0)
                    spriteBatch.Draw(this.textures[14], new Rectangle(298, 150, 41, 34), Color.White);
                else if (numSelect == 1)
                    spriteBatch.Draw(this.textures[14], new Rectangle(228, 187, 41, 34), Color.White);
                else if (numSelect == 2)
                    spriteBatch.Draw(this.textures[14], new Rectangle(126, 224, 41, 34), Color.White);
                else if (numSelect == 3)
                    spriteBatch.Draw(this.textures[14], new Rectangle(143, 255, 41, 34), Color.White);
            }


            // Sub-screens draw over the castle background rather than replacing it.
            if (manageingDeck)
                manageDeck.Draw(spriteBatch);
            else if (isShop)
                shop.Draw(spriteBatch);

            // Portrait and lines follow battleCharNum (0, 1, 2). aboutToBattle selects the
            // greeting, and once it clears, the post-battle lines show. Text sits 15 pixels into
            // the panel and moves with x2.
            if (aboutToBattle || afterBattle)
            {
                if (battleCharNum == 0)
                {
                    if (aboutToBattle)
                    {
                        spriteBatch.Draw(textures[86], new Rectangle(x2, 177, 600, 381), Color.White);
                        spriteBatch.DrawString(MC.Font, "This looks like it'll be fun! Good Luck!", new Vector2(15 + x2, 433), Color.White);
                        spriteBatch.DrawString(MC.Font, "", new Vector2(15 + x2, 461), Color.White);
                        spriteBatch.DrawString(MC.Font, "", new Vector2(15 + x2, 489), Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(textures[86], new Rectangle(x2, 177, 600, 381), Color.White);
                        spriteBatch.DrawString(MC.Font, "WOW! That was great. I think you got a shot at", new Vector2(15 + x2, 433), Color.White);
                        spriteBatch.DrawString(MC.Font, "winning this. Good luck in the Semi-Finals. Here", new Vector2(15 + x2, 461), Color.White);
                        spriteBatch.DrawString(MC.Font, "take this Tox card.", new Vector2(15 + x2, 489), Color.White);
                    }
                }
                else if (battleCharNum == 1)
                {
                    if (aboutToBattle)
                    {
                        spriteBatch.Draw(textures[87], new Rectangle(x2, 177, 600, 381), Color.White);
                        spriteBatch.DrawString(MC.Font, "I've heard alot about you. I don't think a rookie", new Vector2(15 + x2, 433), Color.White);
                        spriteBatch.DrawString(MC.Font, "like you will be able to keep up with me.", new Vector2(15 + x2, 461), Color.White);
                        spriteBatch.DrawString(MC.Font, "", new Vector2(15 + x2, 489), Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(textures[87], new Rectangle(x2, 177, 600, 381), Color.White);
                        spriteBatch.DrawString(MC.Font, "Hmmm... Looks like I underestimated you. You", new Vector2(15 + x2, 433), Color.White);
                        spriteBatch.DrawString(MC.Font, "fought well. Good Luck in the Finals. Here take", new Vector2(15 + x2, 461), Color.White);
                        spriteBatch.DrawString(MC.Font, "this Orc Card.", new Vector2(15 + x2, 489), Color.White);
                    }
                }
                else if (battleCharNum == 2)
                {
                    if (aboutToBattle)
                    {
                        spriteBatch.Draw(textures[85], new Rectangle(x2, 177, 600, 381), Color.White);
                        spriteBatch.DrawString(MC.Font, "WHAT?!?! How could you make it this far. Haha", new Vector2(15 + x2, 433), Color.White);
                        spriteBatch.DrawString(MC.Font, "this is way to0 easy. You're done for.", new Vector2(15 + x2, 461), Color.White);
                        spriteBatch.DrawString(MC.Font, "", new Vector2(15 + x2, 489), Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(textures[85], new Rectangle(x2, 177, 600, 381), Color.White);
                        spriteBatch.DrawString(MC.Font, "How could I be beaten!!! Oh well I guess. Don't", new Vector2(15 + x2, 433), Color.White);
                        spriteBatch.DrawString(MC.Font, "let our island down. Here take this Horn card.", new Vector2(15 + x2, 461), Color.White);
                        spriteBatch.DrawString(MC.Font, "I'll take you down next time.", new Vector2(15 + x2, 489), Color.White);
                    }
                }
            }

            // Drawn last so the credits cover everything else.
            if(playCredits || playCreditsNOEXIT)
                spriteBatch.Draw(textures[89], new Rectangle(0, creditsY, 800, 2000),Color.White);
        }
    }
}
