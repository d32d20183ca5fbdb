/*
 * Runs one card battle against a computer-controlled enemy, frame by frame, on top of the Battle
 * base class. Update treats a set of frame counters (timer, transparency, atkIcon, atkIcon2,
 * timerEnemyCard) as the battle's animation state and skips Controller while any of them runs, so
 * the player only acts between animations. When the enemy's shake counter atkIcon finishes, the
 * battle is either won or the enemy draws a card; that card's drop starts the player's shake
 * atkIcon2, which applies the damage and cost. Draw reads the same counters as offsets, fades and
 * overlays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Sample
{
    class BattleEnemy : Battle
    {
        /// <summary>
        /// The enemy draws from these cards at random each turn, and getEnemyCard only returns one
        /// whose Tax fits the enemy's current CP.
        /// </summary>
        private List<Card> enemyDeck;
        // Enemy
        private Card enemyCard;
        /// <summary>
        /// Frame counter for the enemy card's drop, hit and fade. Zero means no enemy card is in
        /// play, and any other value blocks input in Update.
        /// </summary>
        private int timerEnemyCard = 0;
        /// <summary>
        /// Alpha of the falling enemy card. EnemyCardATK lowers it by 5 per frame from 255, so the
        /// fade lasts 51 frames before it resets.
        /// </summary>
        private int enemyCardTrans = 255;

        public BattleEnemy(Player player, Texture2D[] texs, string area, PlayerIndex index, Random rndGen, MonsterCards monsterCards,
            SoundBank soundBank, int exp, int money, List<Card> enemyDeck, int enemyHP, int enemyCP, Texture2D enemyTex, bool showBlack) : base(player, texs, area, index,
            rndGen, monsterCards, soundBank, exp, money, showBlack)
        {
            this.enemyDeck = enemyDeck;
            this.money = money;
            this.soundBank = soundBank;
            this.player = player;
            this.showBlack = showBlack;

            this.texs = texs;
            this.area = area;
            this.index = index;
            this.rndGen = rndGen;
            this.monsterCards = monsterCards;
            this.exp = exp;

            // Seeding prevPad with the current state means a button already held when the battle
            // opens does not count as a fresh press on the first Controller call.
            prevPad = GamePad.GetState(index);

            enemy = new EnemyPerson(monsterCards.Mole(), enemyHP, enemyTex, enemyCP);
            // This placeholder is replaced by getEnemyCard before it is ever drawn, because Draw
            // shows it only while timerEnemyCard is above zero and that counter starts only after
            // getEnemyCard.
            enemyCard = monsterCards.Mole();
        }

        public override void Update()
        {
            // beginBattle runs once, on the first Update rather than in the constructor.
            if (first)
            {
                beginBattle();
                first = false;
            }
            // Controller runs only if every counter is idle, or the win fade has reached its -100
            // stop, or the lose overlay has reached 255. The last two cases let A close the result
            // screens even while a counter is still set.
            if ((timer != 0 || transparency != 255 || atkIcon != 0 || atkIcon2 != 0 || timerEnemyCard != 0)
                && (winBattle == false || enemyTransparency != -100)
                && (gameOverTransition != 255 || lostBattle == false))
            {
            }
            else
                Controller();

            // Pressing A sets timer to 1. It then counts one per frame while the card is fully
            // opaque, and at 60 the played card strikes.
            if (timer > 0 && transparency == 255)
                timer++;
            if (timer == 60 && transparency == 255)
            {
                playerDamage();
            }
            // Once transparency leaves 255 it drops by 5 per frame. Reaching 0 removes the played
            // card unless the battle is already lost.
            if (transparency != 255)
                transparency -= 5;
            if (transparency == 0 && !lostBattle)
                destroyPlayerCard();

            // The enemy fade stops on -100, the value that Controller and Draw treat as the end of
            // the win. For example, from 250 it takes 70 frames to get there.
            if (enemyTransparency != 255 && enemyTransparency != -100)
                enemyTransparency -= 5;
            // The game-over overlay counts up by 5 per frame from the first step (-95 after
            // losing) and stops only at 255 or -100. The start value and the step must keep it
            // landing on one of those two stops.
            if (gameOverTransition != 255 && gameOverTransition != -100)
                gameOverTransition += 5;
            // updateIcon runs before EnemyCardATK, so the frame that starts an enemy card's drop
            // also moves it its first step.
            updateIcon();
            if (timerEnemyCard > 0)
                EnemyCardATK();
        }
        public override void Controller()
        {
            GamePadState pad = GamePad.GetState(index);
            // Moving left skips empty slots. The edge check against prevPad means a held button
            // moves the selection only once.
            if ((pad.IsButtonDown(Buttons.X) && prevPad.IsButtonUp(Buttons.X) && winBattle == false && lostBattle == false) ||
                (pad.IsButtonDown(Buttons.DPadLeft) && prevPad.IsButtonUp(Buttons.DPadLeft) && winBattle == false && lostBattle == false))
            {
                // temp keeps the old slot so the selection can be restored if nothing filled lies
                // to the left.
                int temp = numSelected;

                if (numSelected > 0)
                    numSelected--;
                // From slot 0 with an empty slot, the loop runs to -1 and stops, and the old
                // selection is restored below.
                while (hand[numSelected] == null)
                {
                    numSelected--;
                    if (numSelected == -1)
                        break;
                }
                // The card cue plays only when the selection really changed, not when it was
                // restored or already at the edge.
                if (numSelected == -1)
                    numSelected = temp;
                else if (numSelected != temp)
                    soundBank.PlayCue("card");
            }
            else if ((pad.IsButtonDown(Buttons.B) && prevPad.IsButtonUp(Buttons.B) && winBattle == false && lostBattle == false) ||
                (pad.IsButtonDown(Buttons.DPadRight) && prevPad.IsButtonUp(Buttons.DPadRight) && winBattle == false && lostBattle == false))
            {
                int temp = numSelected;
                // Stepping right skips empty slots. Slot 5, or the end of a shorter hand, means no
                // card is selected, which is why the loop treats either as the end.
                if (numSelected < hand.Count - 1)
                    numSelected++;
                while (numSelected != 5 && hand[numSelected] == null)
                {
                    numSelected++;
                    if (numSelected == 5 || hand.Count == numSelected)
                        break;
                }
                // When no filled slot lies to the right, the old selection stays and no sound
                // plays.
                if (numSelected == 5 || hand.Count == numSelected)
                    numSelected = temp;
                else if (numSelected != temp)
                    soundBank.PlayCue("card");
            }
            else if (pad.IsButtonDown(Buttons.A) && prevPad.IsButtonUp(Buttons.A))
            {
                // A means different things by state: it ends a won battle once the enemy fade is
                // done, and it confirms game over once the overlay is fully opaque.
                if (winBattle)
                {
                    if (enemyTransparency == -100)
                    {
                        endBattle = true;
                        // handToDeck runs as the battle ends, so the cards in hand go back to the
                        // deck before the next battle.
                        handToDeck();
                    }
                }
                else if (lostBattle == true)
                {
                    if (gameOverTransition == 255)
                        gameOver = true;
                }
                else
                {
                    // Slot 5 stands for no selection, so A plays a card only from a filled slot.
                    if (numSelected != 5 && hand[numSelected] != null)
                        timer++;
                }
            }
            // The continue menu reacts only after the overlay passes 220, the same point at which
            // Draw shows it.
            if (lostBattle == true)
            {
                if ((pad.IsButtonDown(Buttons.DPadUp) && prevPad.IsButtonUp(Buttons.DPadUp) && gameOverTransition > 220) ||
                    (pad.IsButtonDown(Buttons.LeftThumbstickUp) && prevPad.IsButtonUp(Buttons.LeftThumbstickUp) && gameOverTransition > 220))
                {
                    // Up picks the upper arrow (continueGame false) and down the lower one. Each
                    // plays the move cue only when the choice actually changes.
                    if (continueGame == true)
                    {
                        soundBank.PlayCue("move");
                        continueGame = false;
                    }
                }
                else if ((pad.IsButtonDown(Buttons.DPadDown) && prevPad.IsButtonUp(Buttons.DPadDown) && gameOverTransition > 220) ||
                    (pad.IsButtonDown(Buttons.LeftThumbstickDown) && prevPad.IsButtonUp(Buttons.LeftThumbstickDown) && gameOverTransition > 220))
                {
                    if (continueGame == false)
                    {
                        soundBank.PlayCue("move");
                        continueGame = true;
                    }
                }
            }
            // Storing this frame's state makes every IsButtonUp check above mean "not held last
            // frame".
            prevPad = pad;
        }
        public override void getEnemy()
        {
        }
        public override void updateIcon()
        {
            // atkIcon is the shake on the enemy after the player's hit. It counts 1 to 10 and sets
            // offsets on even steps. When it finishes, either the win is declared or the enemy's
            // counterattack card starts to drop, unless the player died paying the card's cost.
            if (atkIcon != 0)
                atkIcon++;
            if (atkIcon > 10)
            {
                atkIcon = 0;
                // The win is declared only after the shake ends, so the enemy is seen to react to
                // the final hit.
                if (enemy.Health == 0 && lostBattle == false)
                {
                    winBattle = true;
                }
                else if (player.Health > 0)
                {
                    // The enemy card starts above the screen at Y -150 and falls from there in
                    // EnemyCardATK.
                    enemyCard = getEnemyCard();
                    enemyCard.Y = -150;
                    timerEnemyCard++;
                }
            }

            if (atkIcon == 1)
                enemy.EnemyCard.XModifier = 10;
            else if (atkIcon == 2)
                enemy.EnemyCard.YModifier = 10;
            else if (atkIcon == 4)
            {
                enemy.EnemyCard.YModifier = -10;
                enemy.EnemyCard.XModifier = -10;
            }
            else if (atkIcon == 6)
            {
                enemy.EnemyCard.YModifier = 10;
                enemy.EnemyCard.XModifier = -10;
            }
            else if (atkIcon == 8)
            {
                enemy.EnemyCard.YModifier = 10;
                enemy.EnemyCard.XModifier = 10;
            }
            else if (atkIcon == 10)
            {
                enemy.EnemyCard.YModifier = 0;
                enemy.EnemyCard.XModifier = 0;
            }
            // atkIcon2 is the player's shake. EnemyCardATK starts it when the enemy card lands,
            // and it runs to 50.
            if (atkIcon2 != 0)
                atkIcon2++;
            if (atkIcon2 > 50)
            {
                atkIcon2 = 0;
                // After the enemy's turn, the selection jumps to the first filled slot.
                numSelected = 0;
                while (hand[numSelected] == null)
                {
                    numSelected++;
                    if (numSelected == 5 || hand.Count == numSelected)
                        break;
                }
                // Reaching slot 5 means all five slots were empty, so the hand is refilled and the
                // selection returns to slot 0.
                if (numSelected == 5)
                {
                    RecycleCards();
                    numSelected = 0;
                }
                // A loss is checked only here, after the shake, so the hit plays out before the
                // overlay starts. numSelected -1 matches no slot index, and the += 5 moves the
                // overlay off its stop value so Update starts counting it up.
                if (player.Health == 0)
                {
                    lostBattle = true;
                    gameOverTransition += 5;
                    numSelected = -1;
                }
            }
            // Damage lands on step 40, with the hit icon. The enemy pays the card's Tax from its
            // CP, and player health is clamped so a hit larger than the remaining health leaves
            // exactly 0.
            if (atkIcon2 == 40)
            {
                xMod = 10;
                soundBank.PlayCue("hit");
                player.Health -= enemyCard.Atk;
                enemy.CP -= enemyCard.Tax;
                if (player.Health < 0)
                    player.Health = 0;
            }
            else if (atkIcon2 == 42)
                yMod = 10;
            else if (atkIcon2 == 44)
            {
                yMod = -10;
                xMod = -10;
            }
            else if (atkIcon2 == 46)
            {
                yMod = 10;
                xMod = -10;
            }
            else if (atkIcon2 == 48)
            {
                yMod = 10;
                xMod = 10;
            }
            else if (atkIcon2 == 50)
            {
                yMod = 0;
                xMod = 0;
            }
        }
        /// <summary>
        /// The enemy keeps drawing at random, with Next's upper bound exclusive, until a card's Tax
        /// is within its CP. The deck must therefore hold at least one card the enemy can afford.
        /// </summary>
        public Card getEnemyCard()
        {
            Card card = enemyDeck[rndGen.Next(0, enemyDeck.Count)];
            while (card.Tax > enemy.CP)
            {
                card = enemyDeck[rndGen.Next(0, enemyDeck.Count)];
            }
            return card;
        }
        /// <summary>
        /// Trace from timer 1: the card moves 6 pixels for each value from 2 to 49, which is 48
        /// steps, so it falls from -150 to 138.
        /// </summary>
        public void EnemyCardATK()
        {
            timerEnemyCard++;
            if (timerEnemyCard < 50)
                enemyCard.Y += 6;
            // Landing at 50 starts the player's shake. Its counter runs about 49 behind this one,
            // so the damage at step 40 lands near 89 and the shake ends at 100.
            if (timerEnemyCard == 50)
                atkIcon2++;
            // At 100 the counter is stepped back each frame, so it holds there while the card
            // fades. After 51 frames the card is reset and the counter returns to zero, which
            // unblocks input.
            if (timerEnemyCard == 100)
            {
                timerEnemyCard--;
                enemyCardTrans -= 5;
                if (enemyCardTrans == 0)
                {
                    enemyCard.Y = -150;
                    enemyCardTrans = 255;
                    timerEnemyCard = 0;
                }
            }
        }
        /// <summary>
        /// Draw only reads the battle state. The order sets the layers, so later overlays cover the
        /// hand, the enemy and the status bars.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, int selected)
        {
            // Battle background
            spriteBatch.Draw(texs[54], new Rectangle(0, 0, 800, 600), Color.White);
            if (selected == 1) // 1-1
                spriteBatch.Draw(texs[1], new Rectangle(0, 0, 800, 600), Color.White);
            else if (selected == 3) // 2-1
                spriteBatch.Draw(texs[49], new Rectangle(0, 0, 800, 600), Color.White);
            else if (selected == 5) // 3-1
                spriteBatch.Draw(texs[51], new Rectangle(0, 0, 800, 600), Color.White);
            else if (selected == 6) // 4-1
                spriteBatch.Draw(texs[66], new Rectangle(0, 0, 800, 600), Color.White);
            // Hands
            for (int i = 0; i < hand.Count; i++)
            {
                // Empty slots are skipped. Each card gets numSelected and the play animation
                // values, so it can draw its own highlight and fade.
                if (hand[i] != null)
                    hand[i].Draw(spriteBatch, i, numSelected, timer, transparency, player.CardPower);
            }
            // Enemy 
            enemy.Draw(spriteBatch, enemyTransparency);
            // A grey full-width bar is drawn first, so the coloured bar on top shows how much is
            // missing.
            spriteBatch.Draw(texs[7], new Rectangle(344 + xMod, 273, texs[7].Width, 20),
                new Rectangle(0, 19, texs[7].Width, 18), Color.Gray);
            // The multiplication comes before the division to keep integer precision. For example,
            // a width of 200 with 30 of 100 HP gives 6000 / 100 = 60 pixels. Dividing first would
            // give 0.
            spriteBatch.Draw(texs[7], new Rectangle(344 + xMod, 273, (texs[7].Width * player.Health / player.MaxHealth), 20),
                new Rectangle(0, 19, texs[7].Width, 615), new Color(255, 100, 100));

            spriteBatch.Draw(texs[7], new Rectangle(344 + xMod, 323 + yMod, texs[7].Width, 20),
                new Rectangle(0, 19, texs[7].Width, 18), Color.Gray);
            spriteBatch.Draw(texs[7], new Rectangle(344 + xMod, 323 + yMod, (texs[7].Width * player.CardPower / player.MaxCardPower), 20),
                new Rectangle(0, 19, texs[7].Width, 615), new Color(69, 255, 69));

            // HeartSprite
            spriteBatch.Draw(texs[5], new Rectangle(290 + xMod, 263 + yMod, 201, 40), Color.White);
            // CPSprite
            spriteBatch.Draw(texs[6], new Rectangle(290 + xMod, 313 + yMod, 201, 40), Color.White);
            // Status
            string hp = "HP: " + player.Health;
            string cp = "CP: " + player.CardPower;
            // Half the measured size, used as the origin, centres each string on its position.
            Vector2 stringCenterHp = new Vector2(monsterCards.Font.MeasureString(hp).X / 2, monsterCards.Font.MeasureString(hp).Y / 2);
            Vector2 positionHp = new Vector2(482 + xMod, 310 + yMod);
            Vector2 stringCenterCp = new Vector2(monsterCards.Font.MeasureString(cp).X / 2, monsterCards.Font.MeasureString(cp).Y / 2);
            Vector2 positionCp = new Vector2(480 + xMod, 360 + yMod);

            // HP
            spriteBatch.DrawString(monsterCards.Font2, hp, positionHp + new Vector2(1, 1), Color.Black, 0f, stringCenterHp, 1.0f, SpriteEffects.None, 1.0f);
            spriteBatch.DrawString(monsterCards.Font2, hp, positionHp + new Vector2(-1, -1), Color.Black, 0f, stringCenterHp, 1.0f, SpriteEffects.None, 1.0f);
            spriteBatch.DrawString(monsterCards.Font2, hp, positionHp + new Vector2(-1, 1), Color.Black, 0f, stringCenterHp, 1.0f, SpriteEffects.None, 1.0f);
            spriteBatch.DrawString(monsterCards.Font2, hp, positionHp + new Vector2(1, -1), Color.Black, 0f, stringCenterHp, 1.0f, SpriteEffects.None, 1.0f);
            // Four black copies offset one pixel diagonally, drawn before this coloured one, give
            // the text an outline.
            spriteBatch.DrawString(monsterCards.Font2, hp, positionHp, new Color(255, 78, 78), 0f, stringCenterHp, 1.0f, SpriteEffects.None, 1.0f);

            // CP
            spriteBatch.DrawString(monsterCards.Font2, cp, positionCp + new Vector2(1, 1), Color.Black, 0f, stringCenterCp, 1.0f, SpriteEffects.None, 1.0f);
            spriteBatch.DrawString(monsterCards.Font2, cp, positionCp + new Vector2(-1, -1), Color.Black, 0f, stringCenterCp, 1.0f, SpriteEffects.None, 1.0f);
            spriteBatch.DrawString(monsterCards.Font2, cp, positionCp + new Vector2(-1, 1), Color.Black, 0f, stringCenterCp, 1.0f, SpriteEffects.None, 1.0f);
            spriteBatch.DrawString(monsterCards.Font2, cp, positionCp + new Vector2(1, -1), Color.Black, 0f, stringCenterCp, 1.0f, SpriteEffects.None, 1.0f);
            spriteBatch.DrawString(monsterCards.Font2, cp, positionCp, new Color(52, 255, 52), 0f, stringCenterCp, 1.0f, SpriteEffects.None, 1.0f);

            // The enemy card is drawn only while its counter runs, with its fade alpha and the
            // enemy's current CP.
            if (timerEnemyCard > 0)
                enemyCard.Draw(spriteBatch, enemyCardTrans, enemy.CP, enemyCard.Y, 450);


            // The hit icon covers the enemy during its shake and the player from step 40, the
            // moment damage is applied.
            if (atkIcon != 0)
                spriteBatch.Draw(texs[8], new Rectangle(350, 102, 103, 99), Color.White);
            if (atkIcon2 > 39)
                spriteBatch.Draw(texs[8], new Rectangle(351, 267, 103, 99), Color.White);
            if (winBattle == true && enemyTransparency == -100)
            {
                spriteBatch.Draw(texs[9], new Rectangle(101, 95, 600, 400), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "+" + exp.ToString(), new Vector2(356, 244), Color.White);
                // The new total is shown as MAX only when it comes to exactly 100.
                if (player.EXP + exp == 100)
                    spriteBatch.DrawString(monsterCards.Font, (player.EXP + exp).ToString() + " MAX", new Vector2(373, 292), Color.White);
                else
                    spriteBatch.DrawString(monsterCards.Font, (player.EXP + exp).ToString(), new Vector2(373, 292), Color.White);
                spriteBatch.DrawString(monsterCards.Font, name, new Vector2(350, 341), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "+" + money.ToString(), new Vector2(356, 386), Color.White);
            }
            // The overlay's colour and alpha all follow gameOverTransition, so it fades in as the
            // counter rises. Players below level 4 get a single screen with no continue menu.
            if (lostBattle == true && player.Lvl < 4)
            {
                spriteBatch.Draw(texs[81], new Rectangle(0, 0, 800, 600), new Color(gameOverTransition, gameOverTransition,
                    gameOverTransition, gameOverTransition));
            }
            else if (lostBattle == true)
            {
                spriteBatch.Draw(texs[16], new Rectangle(0, 0, 800, 600), new Color(gameOverTransition, gameOverTransition, gameOverTransition, gameOverTransition));
                spriteBatch.Draw(texs[10], new Rectangle(252, 273, 271, 61), new Color(gameOverTransition, gameOverTransition, gameOverTransition, gameOverTransition));
                // The menu and its arrow appear after 220, matching the point where Controller
                // starts to accept up and down.
                if (gameOverTransition > 220)
                {
                    spriteBatch.Draw(texs[82], new Rectangle(305, 377, 191, 121), new Color(gameOverTransition, gameOverTransition, gameOverTransition, gameOverTransition));
                    // Arrows
                    if (continueGame == false)
                        spriteBatch.Draw(texs[14], new Rectangle(431, 397, 41, 34), Color.White);
                    else
                        spriteBatch.Draw(texs[14], new Rectangle(374, 442, 41, 34), Color.White);
                }
            }
            // showBlack is drawn last, so it covers the whole battle screen.
            if (showBlack == true)
                spriteBatch.Draw(texs[16], new Rectangle(0, 0, 800, 600), Color.Black);
        }
    }
}
