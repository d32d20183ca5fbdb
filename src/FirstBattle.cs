/*
 * Runs the opening battle, which is the inherited card battle with a tutorial placed in front of
 * it. After a short delay, five dialog pages appear, one per A press, and Controller accepts card
 * selection only once display passes 5. Update drives each turn through counters shared with the
 * base class: an A press starts timer, playerDamage runs at 60, and the transparency,
 * enemyTransparency and gameOverTransition fades decide when input is read. The same fades decide
 * when the win and loss screens appear. Draw then renders the screen from these same fields.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sample
{
    /**
     * FirstBattle class extends the Battle class
     * */
    class FirstBattle : Battle
    {
        public FirstBattle(Player player, Texture2D[] texs, string area, PlayerIndex index, Random rndGen, MonsterCards monsterCards, SoundBank soundBank, int exp, int money, bool showBlack)
            : base(player, texs, area, index, rndGen, monsterCards, soundBank, exp, money, showBlack)
        {
            this.showBlack = showBlack;
            this.money = money;
            this.soundBank = soundBank;
            this.player = player;
            this.texs = texs;
            this.area = area;
            this.index = index;
            this.rndGen = rndGen;
            this.monsterCards = monsterCards;
            this.exp = exp;
            // Seeding prevPad with the current state means a button already held when the battle
            // opens does not count as a fresh press.
            prevPad = GamePad.GetState(index);
        }

        /// <summary>
        /// Tutorial page counter: 0 while waiting, 1 to 5 for the dialog pages, and above 5 once
        /// battle input is open.
        /// </summary>
        int display = 0;
        /// <summary>
        /// Frames counted before the first page appears; it only advances while display is 0.
        /// </summary>
        int delay = 0;
        /// <summary>
        /// Handles updates. This is the first battle so
        /// it displays helpful guides to help you out
        /// </summary>
        public override void Update()
        {
            if (display == 0)
                delay++;

            // At 15 frames the first page opens and the cue plays; bumping delay to 16 stops this
            // block from firing again, and delay stays there because display is no longer 0.
            if (delay == 15)
            {
                display = 1;
                delay++;
                soundBank.PlayCue("hey");
            }

            // first comes from the base class, so beginBattle runs once, on the first Update.
            if (first)
            {
                beginBattle();
                first = false;
            }

            // only accept input when no turn is in progress, or when the win or loss screen is shown
            if ((timer == 0 && transparency == 255 && atkIcon == 0 && atkIcon2 == 0)
                || (winBattle && enemyTransparency == -100)
                || (lostBattle && gameOverTransition == 255))
                Controller();

            // after a turn is complete, check conditions
            if (timer > 0 && transparency == 255)
                timer++;

            // Once an A press sets timer to 1, timer counts up each frame while transparency stays
            // at 255, and playerDamage runs on the frame it equals 60.
            if (timer == 60 && transparency == 255)
            {
                playerDamage();
            }

            // Any value other than 255 counts down by 5 per frame; starting from 250 it takes 50
            // frames to reach 0, the frame on which destroyPlayerCard runs.
            if (transparency != 255)
                transparency -= 5;

            if (transparency == 0)
                destroyPlayerCard();

            // 255 is the resting value and -100 the stop value; a fade starting at 250 passes 0
            // and stops at -100 after 70 frames, the value that opens the win screen and its
            // input.
            if (enemyTransparency != 255 && enemyTransparency != -100)
                enemyTransparency -= 5;

            // Counts up by 5 until it equals 255, the value at which loss input is accepted; -100
            // freezes it.
            if (gameOverTransition != 255 && gameOverTransition != -100)
                gameOverTransition += 5;

            updateIcon();
        }

        /// <summary>
        /// Handles controller input.
        /// </summary>
        public override void Controller()
        {
            GamePadState currentPad = GamePad.GetState(index);
            // Until display passes 5, only A is read, and all it does is turn the tutorial page.
            if (display > 5)
            {
                // left stick pushed left moves card selector to the left
                if (currentPad.IsButtonDown(Buttons.LeftThumbstickLeft) && prevPad.IsButtonUp(Buttons.LeftThumbstickLeft) && !winBattle && !lostBattle)
                {
                    // Kept so the selection can be restored if no card exists to the left.
                    int prevSelected = numSelected;

                    // decrement numSelected if greater than 0
                    if (numSelected > 0)
                        numSelected--;

                    // skips over blank cards
                    while (hand[numSelected] == null)
                    {
                        // Example with hand A, empty, empty, B and slot 3 selected: the step moves
                        // to 2, the loop passes 2 and 1 and stops on A at 0, and the card cue
                        // plays.
                        numSelected--;

                        if (numSelected == -1)
                        {
                            break;
                        }
                    }

                    // Walking past slot 0 means every slot to the left was empty, so the old
                    // selection comes back silently; the cue plays only when the selection really
                    // moves.
                    if (numSelected == -1)
                        numSelected = prevSelected;
                    else if (numSelected != prevSelected)
                        soundBank.PlayCue("card");
                }

                // left stick pushed right moves card selector to the right
                else if (currentPad.IsButtonDown(Buttons.LeftThumbstickRight) && prevPad.IsButtonUp(Buttons.LeftThumbstickRight) && !winBattle && !lostBattle)
                {
                    int prevSelected = numSelected;

                    // increment numSelected if a card exists to the right
                    if (numSelected < hand.Count - 1)
                        numSelected++;

                    // skips over blank cards
                    while (numSelected != 5 && hand[numSelected] == null)
                    {
                        // Walks right past empty slots; slot index 5, or the end of a shorter
                        // hand, is treated as past the end of the hand.
                        numSelected++;

                        // Example with hand A, empty, B and slot 0 selected: the step reaches 1,
                        // the loop moves on to B at 2 and stops, and the cue plays; if slot 2 were
                        // also empty the loop would stop at 3, the hand's count, and slot 0 would
                        // come back.
                        if (numSelected == 5 || hand.Count == numSelected)
                        {
                            break;
                        }
                    }

                    if (numSelected == 5 || hand.Count == numSelected)
                        numSelected = prevSelected;
                    else if (numSelected != prevSelected)
                        soundBank.PlayCue("card");
                }

                // handles confirming choice
                else if (currentPad.IsButtonDown(Buttons.A) && prevPad.IsButtonUp(Buttons.A))
                {
                    // On the win screen A sets endBattle and calls handToDeck; otherwise, if the
                    // selected slot holds a card, A sets timer to 1 to start the turn that Update
                    // counts, and the slot 5 test comes first so slot 5 is never indexed.
                    if (winBattle)
                    {
                        endBattle = true;
                        handToDeck();
                    }
                    else if (lostBattle)
                    {
                        // A loss becomes gameOver only after the fade-in has reached 255.
                        if (gameOverTransition == 255)
                            gameOver = true;
                    }
                    // only accept input if there is a card occupying that slot
                    else if (numSelected != 5 && hand[numSelected] != null)
                        timer++;

                }
            }
            else
            {
                if (currentPad.IsButtonDown(Buttons.A) && prevPad.IsButtonUp(Buttons.A))
                {
                    // Each fresh A press shows the next page; the press that moves display to 6
                    // closes the last page and opens battle input.
                    display++;
                    soundBank.PlayCue("select");
                }
            }

            // Saved after all checks so each press is acted on once, on the frame it goes down.
            prevPad = currentPad;
        }

        /// <summary>
        /// Draw the screen
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="selected"></param>
        public override void Draw(SpriteBatch spriteBatch, int selected)
        {

            // selected picks the background texture; values other than 1, 3, 5 and 6 draw none.
            if (selected == 1)
                spriteBatch.Draw(texs[1], new Rectangle(0, 0, 800, 600), Color.White);
            else if (selected == 3)
                spriteBatch.Draw(texs[49], new Rectangle(0, 0, 800, 600), Color.White);
            else if (selected == 5)
                spriteBatch.Draw(texs[51], new Rectangle(0, 0, 800, 600), Color.White);
            else if (selected == 6)
                spriteBatch.Draw(texs[66], new Rectangle(0, 0, 800, 600), Color.White);

            // draws cards
            for (int i = 0; i < hand.Count; i++)
            {
                // Empty slots are skipped; each card is passed its slot index along with the
                // current selection, timer, transparency and card power.
                if (hand[i] != null)
                    hand[i].Draw(spriteBatch, i, numSelected, timer, transparency, player.CardPower);
            }
            enemy.Draw(spriteBatch, enemyTransparency);

            // draw bar
            spriteBatch.Draw(texs[7], new Rectangle(344 + xMod, 253, texs[7].Width, 20), new Rectangle(0, 19, texs[7].Width, 18), Color.Gray);
            // The gray bar is drawn at full width first, then the colored fill is scaled by Health
            // over MaxHealth in integer math, multiplying first: a 200-wide bar at 30 of 120 HP
            // fills 200 * 30 / 120 = 50 pixels.
            spriteBatch.Draw(texs[7], new Rectangle(344 + xMod, 253, texs[7].Width * player.Health / player.MaxHealth, 20), new Rectangle(0, 19, texs[7].Width, 615), new Color(255, 100, 100));

            spriteBatch.Draw(texs[7], new Rectangle(344 + xMod, 303 + yMod, texs[7].Width, 20), new Rectangle(0, 19, texs[7].Width, 18), Color.Gray);
            // Same scheme for card power against MaxCardPower.
            spriteBatch.Draw(texs[7], new Rectangle(344 + xMod, 303 + yMod, texs[7].Width * player.CardPower / player.MaxCardPower, 20), new Rectangle(0, 19, texs[7].Width, 615), new Color(69, 255, 69));

            // draw icons
            spriteBatch.Draw(texs[5], new Rectangle(290 + xMod, 243 + yMod, 201, 40), Color.White);
            spriteBatch.Draw(texs[6], new Rectangle(290 + xMod, 293 + yMod, 201, 40), Color.White);

            // draws text and text outlines
            string hp = "HP: " + player.Health;
            string cp = "CP: " + player.CardPower;
            // Using half the measured size as the origin centers each string on its position.
            Vector2 hpOrigin = new Vector2(monsterCards.Font.MeasureString(hp).X / 2, monsterCards.Font.MeasureString(hp).Y / 2);
            Vector2 hpPos = new Vector2(482 + xMod, 290 + yMod);
            Vector2 cpOrigin = new Vector2(monsterCards.Font.MeasureString(cp).X / 2, monsterCards.Font.MeasureString(cp).Y / 2);
            Vector2 cpPos = new Vector2(480 + xMod, 340 + yMod);

            // Four black copies shifted one pixel diagonally, then the colored copy on top, give
            // the text an outline.
            spriteBatch.DrawString(monsterCards.Font2, hp, hpPos + new Vector2(1, 1), Color.Black, 0f, hpOrigin, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, hp, hpPos + new Vector2(-1, -1), Color.Black, 0f, hpOrigin, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, hp, hpPos + new Vector2(-1, 1), Color.Black, 0f, hpOrigin, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, hp, hpPos + new Vector2(1, -1), Color.Black, 0f, hpOrigin, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, hp, hpPos, Color.FromNonPremultiplied(255, 78, 78, 255), 0f, hpOrigin, 1, SpriteEffects.None, 1);

            spriteBatch.DrawString(monsterCards.Font2, cp, new Vector2(cpPos.X + 1, cpPos.Y + 1), Color.Black, 0f, cpOrigin, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, cp, new Vector2(cpPos.X - 1, cpPos.Y - 1), Color.Black, 0f, cpOrigin, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, cp, new Vector2(cpPos.X - 1, cpPos.Y + 1), Color.Black, 0f, cpOrigin, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, cp, new Vector2(cpPos.X + 1, cpPos.Y - 1), Color.Black, 0f, cpOrigin, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, cp, cpPos, Color.FromNonPremultiplied(52, 255, 52, 255), 0f, cpOrigin, 1, SpriteEffects.None, 1);



            if (atkIcon != 0)
                spriteBatch.Draw(texs[8], new Rectangle(350, 72, 103, 99), Color.White);

            // The second icon appears only after atkIcon2 passes 39, while the first shows for any
            // nonzero atkIcon.
            if (atkIcon2 > 39)
                spriteBatch.Draw(texs[8], new Rectangle(351, 237, 103, 99), Color.White);
            
            // draw info M Win box if won
            if (winBattle && enemyTransparency == -100)
            {
                // The win box waits for the enemy fade to stop at -100, the same state that lets A
                // end the battle.
                spriteBatch.Draw(texs[9], new Rectangle(101, 95, 600, 400), Color.White);

                spriteBatch.DrawString(monsterCards.Font, "+" + exp.ToString(), new Vector2(356, 244), Color.White);
                // Only an exact total of 100 gets the MAX label: EXP 90 plus 10 shows 100 MAX.
                if (player.EXP + exp == 100)
                    spriteBatch.DrawString(monsterCards.Font, (player.EXP + exp).ToString() + " MAX", new Vector2(373, 292), Color.White);
                else
                    spriteBatch.DrawString(monsterCards.Font, (player.EXP + exp).ToString(), new Vector2(373, 292), Color.White);
                spriteBatch.DrawString(monsterCards.Font, name, new Vector2(350, 341), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "+" + money.ToString(), new Vector2(356, 386), Color.White);
            }

            // loss
            if (lostBattle && player.Lvl < 4)
                spriteBatch.Draw(texs[81], new Rectangle(0, 0, 800, 600), new Color(gameOverTransition, gameOverTransition, gameOverTransition, gameOverTransition));
            else if (lostBattle)
                spriteBatch.Draw(texs[10], new Rectangle(252, 273, 271, 61), new Color(gameOverTransition, gameOverTransition, gameOverTransition, gameOverTransition));

           //DIALOG WINDOW
            if (display == 1)
            {
                // Pages 1 and 2 use the lower box; pages 3 to 5 move it up to y 35, leaving the
                // bottom of the screen uncovered.
                spriteBatch.Draw(texs[64], new Rectangle(100, 177, 600, 381), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "This is your first battle! Battles only occur", new Vector2(115, 433), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "in this Dimension. Your foe is the card above.", new Vector2(115, 461), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "", new Vector2(115, 489), Color.White);
            }
            else if (display == 2)
            {
                spriteBatch.Draw(texs[64], new Rectangle(100, 177, 600, 381), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "Look above at the two icon bars. The Red bar", new Vector2(115, 433), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "is your HP and the Green bar is your CP. Damage", new Vector2(115, 461), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "taken will lower your HP.", new Vector2(115, 489), Color.White);
            }
            else if (display == 3)
            {
                spriteBatch.Draw(texs[64], new Rectangle(100, 35, 600, 381), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "Look at the bottom. Those are your cards. Pow", new Vector2(115, 291), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "is the damage the card can do. Tax is subtracted", new Vector2(115, 319), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "from your CP or HP if your CP is 0.", new Vector2(115, 347), Color.White);
            }
            else if (display == 5)
            {
                spriteBatch.Draw(texs[64], new Rectangle(100, 35, 600, 381), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "Battling is simple. Just select a card to use.", new Vector2(115, 291), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "When your opponent's HP is 0 you win. When you", new Vector2(115, 319), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "run out of cards, your deck will be reshuffled.", new Vector2(115, 347), Color.White);
            }
            else if (display == 4)
            {
                // Page 4 is tested after page 5 but still shows before it, since display rises by
                // only one per press.
                spriteBatch.Draw(texs[64], new Rectangle(100, 35, 600, 381), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "Specialty cards will not have a tax cost. They", new Vector2(115, 291), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "will either say HP: + or CP: +. These cards will", new Vector2(115, 319), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "heal your HP or CP and will not take up a turn.", new Vector2(115, 347), Color.White);
            }
        }
    }
}
