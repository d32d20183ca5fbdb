/*
 * Runs one turn-based card battle between the player's hand and a single randomly chosen enemy,
 * frame by frame. Update is called once per frame. On the first call it deals a hand of up to five
 * cards and picks the enemy. After that it reads the gamepad only when no animation counter is
 * running, and it advances counters for the card delay, card fade, enemy fade, hit shakes and
 * game-over fade. Playing a card waits 60 frames and then applies its effect, and a monster card
 * then triggers the enemy's counterattack once the enemy's shake ends. Draw reads the same
 * counters to render cards, bars and end screens, while the caller polls EndBattle, GAMEOVER and
 * Continue.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sample
{
    class Battle
    {
        /// <summary>
        /// Holds up to five slots. A played card's slot is refilled from the player or set to null,
        /// so later code skips null entries instead of relying on Count.
        /// </summary>
        protected List<Card> hand = new List<Card>();
        protected Player player;
        protected Texture2D[] texs;
        protected string area;
        protected PlayerIndex index;
        /// <summary>
        /// Last frame's gamepad state. Every input check needs a button down now and up here, so
        /// holding a button acts only once.
        /// </summary>
        protected GamePadState prevPad;
        protected Enemy enemy;
        /// <summary>
        /// Index of the highlighted hand slot. -1 means nothing is selected (after a monster card
        /// is played or the battle is lost), and 5 marks a search that ran past the last slot.
        /// </summary>
        protected int numSelected = 0;
        protected Random rndGen;
        protected MonsterCards monsterCards;
        protected SoundBank soundBank;
        protected int exp;
        /// <summary>
        /// Frames since A was pressed on a card. 0 means idle, and Update counts it up to 60, the
        /// frame on which the card takes effect.
        /// </summary>
        protected int timer = 0;
        /// <summary>
        /// Alpha of the played card. 255 means idle; playerDamage drops it to 250, and Update
        /// lowers it by 5 per frame until it reaches 0 and the card is replaced.
        /// </summary>
        protected int transparency = 255;
        /// <summary>
        /// Defers beginBattle to the first Update call.
        /// </summary>
        protected bool first = true;
        /// <summary>
        /// Frame counters for the shake on the enemy after a monster card hits (up to 10) and for
        /// the enemy's counterattack (up to 50). 0 means inactive.
        /// </summary>
        protected int atkIcon = 0;
        protected int atkIcon2 = 0;
        /// <summary>
        /// Shake offsets added to the player's stat panels during the counterattack.
        /// </summary>
        protected int xMod = 0;
        protected int yMod = 0;
        protected bool lostBattle = false;
        protected bool gameOver = false;
        protected bool winBattle = false;
        protected bool endBattle = false;
        /// <summary>
        /// Enemy alpha: 255 while the enemy lives, then it falls 5 per frame from 250 to -100,
        /// which marks the finished fade and lets the win screen show.
        /// </summary>
        protected int enemyTransparency = 255;
        /// <summary>
        /// Game-over fade level: -100 while idle, then it rises 5 per frame from -95 and stops at
        /// 255.
        /// </summary>
        protected int gameOverTransition = -100;
        protected int money;
        protected string name = "";
        protected bool continueGame = false;
        protected bool showBlack = false;

        public bool EndBattle
        {
            get
            { return endBattle; }
        }
        public bool GAMEOVER
        {
            get
            { return gameOver; }
        }
        /// <summary>
        /// True while the cursor is on the upper option of the game-over menu, which is the default
        /// because continueGame starts false.
        /// </summary>
        public bool Continue
        { 
            get
            { 
                if(continueGame == false)
                    return true;
                else
                    return false;
            }
        }
        public string Name
        {
            get
            { return name; }
            set
            { name = value; }
        }
        public string Area
        {
            get { return area; }
            set { area = value; }
        }
        /// <summary>
        /// Takes the shared Random, cards and sound bank from the caller; exp and money are only
        /// displayed on the win screen.
        /// </summary>
        public Battle(Player player, Texture2D[] texs, string area, PlayerIndex index, Random rndGen, MonsterCards monsterCards, SoundBank soundBank, int exp, int money, bool showBlack)
        {
            this.money = money;
            this.soundBank = soundBank;
            this.player = player;
            this.texs = texs;
            this.area = area;
            this.index = index;
            this.rndGen = rndGen;
            this.monsterCards = monsterCards;
            this.exp = exp;
            // Seeding prevPad with the current state keeps a button that is already held when the
            // battle is created from counting as a fresh press.
            prevPad = GamePad.GetState(index);
            this.showBlack = showBlack;
        }
        public void beginBattle()
        {
            while (hand.Count < 5)
            {
                if (player.canDraw())
                    hand.Add(player.drawCard());
                else
                    break;
            }
            // An empty hand means nothing could be drawn, so RecycleCards returns the dead pile to
            // the deck and rebuilds the hand; the loop after it only tops up a hand left short.
            if (hand.Count == 0)
            {
                RecycleCards();
                while (hand.Count < 5)
                {
                    if (player.canDraw())
                        hand.Add(player.drawCard());
                    else
                        break;
                }
            }
            // The enemy is chosen after the hand, from area, which can still be changed through
            // the Area property before the first Update.
            getEnemy();
        }
        public virtual void Update()
        {
            if (first == true)
            {
                beginBattle();
                first = false;
            }
            // Input is read only when the card delay, card fade and both shake counters are idle,
            // or once the win fade has reached -100, or once the game-over fade has reached 255
            // after a loss. This keeps a second card from being played in the middle of an
            // animation.
            if (((timer != 0 || transparency != 255 || atkIcon != 0 || atkIcon2 != 0) && (winBattle == false || enemyTransparency != -100) && (gameOverTransition != 255 || lostBattle == false)) == false)
                Controller();
            // The delay counter advances only after A started it, and it stops at 60 because
            // playerDamage lowers transparency on that frame.
            if (timer > 0 && transparency == 255)
                timer++;
            // Example: pressing A sets timer to 1, and 59 frames later it reads 60 here, so the
            // card acts on frame 60.
            if (timer == 60 && transparency == 255)
            {
                playerDamage();
            }
            // Once started, the card fade runs at 5 per frame, so going from 250 down to 0 takes
            // 50 frames.
            if (transparency != 255)
                transparency -= 5;
            // At 0 the card's slot is refilled; after a loss the card is left in place.
            if (transparency == 0 && lostBattle == false)
                destroyPlayerCard();
            // The enemy fade only runs after playerDamage has moved the value off 255, and it
            // halts at -100.
            if (enemyTransparency != 255 && enemyTransparency != -100)
                enemyTransparency -= 5;
            if (gameOverTransition != 255 && gameOverTransition != -100)
                gameOverTransition += 5;
            // Runs every frame after damage is applied, so an atkIcon set in playerDamage is
            // advanced in the same frame.
            updateIcon();
        }


        /// <summary>
        /// Input is edge-triggered: each press compares this frame against prevPad. Left and right
        /// move the selection only while the battle is undecided, A plays a card or closes the end
        /// screens, and up and down pick a game-over option.
        /// </summary>
        public virtual void Controller()
        {
            GamePadState currentState = GamePad.GetState(index);
            if (currentState.IsButtonDown(Buttons.DPadLeft) && prevPad.IsButtonUp(Buttons.DPadLeft) && winBattle == false && lostBattle == false ||
                currentState.IsButtonDown(Buttons.LeftThumbstickLeft) && prevPad.IsButtonUp(Buttons.LeftThumbstickLeft) && winBattle == false && lostBattle == false)
            {
                // The starting slot is kept so that a search finding no card to the left can
                // restore it.
                int selected = numSelected;
                if (numSelected > 0)
                {
                    numSelected--;
                }
                // Skips empty slots to the left, and reaching -1 means there are none. Example:
                // with slots 0 and 1 empty and slot 2 selected, left gives 1, then 0, then -1, so
                // 2 is restored with no sound.
                while (hand[numSelected] == null)
                {
                    numSelected--;
                    if (numSelected == -1)
                        break;
                }
                if (numSelected == -1)
                    numSelected = selected;
                else
                    soundBank.PlayCue("card");
            }
            else if (currentState.IsButtonDown(Buttons.DPadRight) && prevPad.IsButtonUp(Buttons.DPadRight) && winBattle == false && lostBattle == false ||
                     currentState.IsButtonDown(Buttons.LeftThumbstickRight) && prevPad.IsButtonUp(Buttons.LeftThumbstickRight) && winBattle == false && lostBattle == false)
            {
                // Steps right only if not already on the last slot; the loop below then skips
                // empty slots.
                int selected = numSelected;
                if (numSelected < hand.Count - 1)
                    numSelected++;
                // The search moves right past empty slots. Index 5, or the end of a shorter
                // hand, means it ran off the end, and the original selection is restored with no
                // sound.
                while (numSelected != 5 && hand[numSelected] == null)
                {
                    numSelected++;
                    if (numSelected == 5 || hand.Count == numSelected)
                        break;
                }
                if (numSelected == 5 || hand.Count == numSelected)
                    numSelected = selected;
                else if (numSelected != selected)
                    soundBank.PlayCue("card");
            }
            else if (currentState.IsButtonDown(Buttons.A) && prevPad.IsButtonUp(Buttons.A))
            {
                // On the win screen, A works only once the enemy has fully faded, and it returns
                // hand cards to the deck. Otherwise, outside the end screens, A on a filled slot
                // starts the 60-frame delay by setting timer to 1, and the check against 5 keeps
                // the index in range.
                if (winBattle == true)
                {
                    if (enemyTransparency == -100)
                    {
                        endBattle = true;
                        handToDeck();
                    }
                }
                else if (lostBattle == true)
                {
                    // Raises GAMEOVER only when the game-over fade is complete; the caller then
                    // reads Continue.
                    if (gameOverTransition == 255)
                        gameOver = true;
                }
                else if (numSelected != 5 && hand[numSelected] != null)
                    timer++;
            }
            // The menu responds only once the fade is past 220, the same point at which Draw shows
            // the options and cursor.
            if (lostBattle == true)
            {
                if (currentState.IsButtonDown(Buttons.DPadUp) && prevPad.IsButtonUp(Buttons.DPadUp) && gameOverTransition > 220
                    || currentState.IsButtonDown(Buttons.LeftThumbstickUp) && prevPad.IsButtonUp(Buttons.LeftThumbstickUp) && gameOverTransition > 220) 
                {
                    // Pressing up while already on the upper option plays no sound, and the same
                    // holds for down on the lower option.
                    if (continueGame == true)
                    {
                        soundBank.PlayCue("move");
                        continueGame = false;
                    }
                }
                else if (currentState.IsButtonDown(Buttons.DPadDown) && prevPad.IsButtonUp(Buttons.DPadDown) && gameOverTransition > 220
                       || currentState.IsButtonDown(Buttons.LeftThumbstickDown) && prevPad.IsButtonUp(Buttons.LeftThumbstickDown) && gameOverTransition > 220)
                {
                    if (continueGame == false)
                    {
                        soundBank.PlayCue("move");
                        continueGame = true;
                    }
                }
            }
            // Saved after all checks so that the next frame sees this one as the previous state.
            prevPad = currentState;
        }
        /// <summary>
        /// Moves every dead-pile card back to the end of player.Cards.Cards with Y set to 600, then
        /// replaces the hand with a new list of up to five fresh draws. The hand can end up shorter
        /// than five if drawing stops.
        /// </summary>
        public void RecycleCards()
        {
            while(player.Cards.DeadPile.Count > 0)
            {
                player.Cards.DeadPile[0].Y = 600;
                player.Cards.Cards.Add(player.Cards.DeadPile[0]);
                player.Cards.DeadPile.RemoveAt(0);
            }
            hand = new List<Card>();
            while (hand.Count < 5)
            {
                if (player.canDraw())
                    hand.Add(player.drawCard());
                else
                    break;
            }
        }
        /// <summary>
        /// Returns the dead pile to the deck for another Player without touching the hand. The same
        /// object is returned after being changed in place.
        /// </summary>
        public Player RecycleCards(Player player2)
        {
            while (player2.Cards.DeadPile.Count > 0)
            {
                player2.Cards.DeadPile[0].Y = 600;
                player2.Cards.Cards.Add(player2.Cards.DeadPile[0]);
                player2.Cards.DeadPile.RemoveAt(0);
            }
            return player2;
        }
        /// <summary>
        /// Applies the selected card once the delay reaches 60. Monster cards damage the enemy and
        /// start its shake, Heal cards add Atk to Health, and Tax cards add Atk to CardPower. Each
        /// branch starts the card fade and then pays the card's Tax one point at a time.
        /// </summary>
        public void playerDamage()
        {
            int tax;
            if (hand[numSelected].CardType.Equals("Monster"))
            {
                soundBank.PlayCue("hit");
                atkIcon = 1;
                enemy.Health -= hand[numSelected].Atk;
                transparency -= 5;
                tax = hand[numSelected].Tax;
                // Each Tax point comes out of CardPower while any is left, then out of Health.
                // Example: with CardPower 2 and Tax 3, CardPower ends at 0 and Health drops by 1.
                while (tax != 0)
                {
                    tax--;
                    if (player.CardPower > 0)
                        player.CardPower -= 1;
                    else
                        player.Health -= 1;
                }
                if (player.Health < 0)
                    player.Health = 0;
                // Paying tax can end the battle here: lostBattle is set, the game-over fade starts
                // by moving off -100, and the selection is cleared.
                if (player.Health == 0)
                {
                    lostBattle = true;
                    gameOverTransition += 5;
                    numSelected = -1;
                }
                if (enemy.Health < 0)
                {
                    enemy.Health = 0;
                }
                // Moving enemyTransparency off 255 starts the enemy fade in Update; updateIcon
                // declares the win when the shake ends.
                if (enemy.Health == 0)
                    enemyTransparency -= 5;
            }
            else if (hand[numSelected].CardType.Equals("Heal"))
            {
                soundBank.PlayCue("heal");
                player.Health += hand[numSelected].Atk;
                transparency -= 5;
                tax = hand[numSelected].Tax;
                while (tax != 0)
                {
                    tax--;
                    if (player.CardPower > 0)
                        player.CardPower -= 1;
                    else
                        player.Health -= 1;
                }
                // The cap is applied after tax. Example: with Health 95, MaxHealth 100, Atk 10,
                // Tax 2 and CardPower 0, Health goes to 105, then 103, then is capped at 100.
                if (player.Health > player.MaxHealth)
                    player.Health = player.MaxHealth;
                if (enemy.Health < 0)
                    enemy.Health = 0;
                if (enemy.Health == 0)
                    enemyTransparency -= 5;
            }
            else if (hand[numSelected].CardType.Equals("Tax"))
            {
                soundBank.PlayCue("heal");
                player.CardPower += hand[numSelected].Atk;
                transparency -= 5;
                tax = hand[numSelected].Tax;
                while (tax != 0)
                {
                    tax--;
                    if (player.CardPower > 0)
                        player.CardPower -= 1;
                    else
                        player.Health -= 1;
                }
                // The card's gain is added before tax is paid, so the tax draws on that gain
                // first, and the cap applies afterward. Example: with CardPower 0, Atk 5 and Tax
                // 2, CardPower goes to 5 and then to 3.
                if (player.CardPower > player.MaxCardPower)
                    player.CardPower = player.MaxCardPower;
                if (enemy.Health < 0)
                    enemy.Health = 0;
                if (enemy.Health == 0)
                    enemyTransparency -= 5;
            }
        }
        /// <summary>
        /// Called when the played card's fade reaches 0, to refill its slot from the player or
        /// leave it null.
        /// </summary>
        public void destroyPlayerCard()
        {
            // After a win the slot is only emptied, and no card is drawn.
            if (winBattle == false)
            {
                // Heal and Tax cards bring no counterattack, so the selection moves straight to
                // the first filled slot and the turn state resets here.
                if (hand[numSelected].CardType.Equals("Heal") || hand[numSelected].CardType.Equals("Tax"))
                {
                    if (player.canDraw())
                    {
                        hand[numSelected] = player.drawCard();
                        hand[numSelected].Y = 800;
                    }
                    else
                        hand[numSelected] = null;
                    numSelected = 0;
                    // Scans from slot 0 for the first card. It stops at slot 5, or when it passes
                    // the end of a shorter hand whose last slot is empty; either case means no
                    // cards remain, so the hand is recycled. Example: a three-slot hand that is
                    // all null stops at 3.
                    while (hand[numSelected] == null)
                    {
                        numSelected++;
                        if (numSelected == 5 || (hand.Count == numSelected && hand[numSelected - 1] == null))
                            break;
                    }
                    if (numSelected == 5 || (hand.Count == numSelected && hand[numSelected - 1] == null))
                    {
                        RecycleCards();
                        numSelected = 0;
                    }
                    timer = 0;
                    transparency = 255;
                }
                else
                {
                    // For monster cards the selection stays at -1, and updateIcon chooses the next
                    // slot when the counterattack finishes.
                    timer = 0;
                    if (player.canDraw())
                    {
                        hand[numSelected] = player.drawCard();
                        hand[numSelected].Y = 800;
                    }
                    else
                        hand[numSelected] = null;
                    numSelected = -1;
                    transparency = 255;
                }
            }
            else
                hand[numSelected] = null;
        }
        /// <summary>
        /// Exposes the card held by the Enemy built in getEnemy.
        /// </summary>
        public Card enemyCardGet()
        { return enemy.EnemyCard; }
        
        /// <summary>
        /// Picks the enemy by area with a uniform roll; an unrecognised area leaves enemy as it
        /// was.
        /// </summary>
        public virtual void getEnemy()
        {
            int rnd;
            if (area.Equals("Plains"))
            {
                // Next(0, 11) yields 0 to 10. Rolls 6 to 8 need a player level above 3, and at
                // lower levels they fall to the final else. Buck and Rott each occupy two rolls,
                // so each has a 2 in 11 chance.
                rnd = rndGen.Next(0, 11);
                if (rnd == 0)
                    enemy = new Enemy(monsterCards.Mole());
                else if (rnd == 1)
                    enemy = new Enemy(monsterCards.Buck());
                else if (rnd == 2)
                    enemy = new Enemy(monsterCards.Ponchy());
                else if (rnd == 3)
                    enemy = new Enemy(monsterCards.Squeek());
                else if (rnd == 4)
                    enemy = new Enemy(monsterCards.Rott());
                else if (rnd == 5)
                    enemy = new Enemy(monsterCards.Brainy());
                else if (rnd == 6 && player.Lvl > 3)
                    enemy = new Enemy(monsterCards.Grizz());
                else if (rnd == 7 && player.Lvl > 3)
                    enemy = new Enemy(monsterCards.Tooth());
                else if (rnd == 8 && player.Lvl > 3)
                    enemy = new Enemy(monsterCards.Tect());
                else if (rnd == 9)
                    enemy = new Enemy(monsterCards.Buck());
                else if (rnd == 10)
                    enemy = new Enemy(monsterCards.Rott());
                else
                    enemy = new Enemy(monsterCards.Brainy());
                
            }
            else if (area.Equals("PlainsBoss"))
                enemy = new Enemy(monsterCards.Dig());
            else if (area.Equals("Forest"))
            {
                // Rolls 0 to 9. The second chain covers 7 to 9, so Poof, Wiz and Ponchy each get
                // two rolls, a 2 in 10 chance each.
                rnd = rndGen.Next(0, 10);
                if (rnd == 0)
                    enemy = new Enemy(monsterCards.Poof());
                else if (rnd == 1)
                    enemy = new Enemy(monsterCards.Wiz());
                else if (rnd == 2)
                    enemy = new Enemy(monsterCards.Liom());
                else if (rnd == 3)
                    enemy = new Enemy(monsterCards.Ponchy());
                else if (rnd == 4)
                    enemy = new Enemy(monsterCards.Storm());
                else if (rnd == 5)
                    enemy = new Enemy(monsterCards.Ratle());
                else if (rnd == 6)
                    enemy = new Enemy(monsterCards.Grizz());
                if (rnd == 7)
                    enemy = new Enemy(monsterCards.Poof());
                else if (rnd == 8)
                    enemy = new Enemy(monsterCards.Wiz());
                else if (rnd == 9)
                    enemy = new Enemy(monsterCards.Ponchy());
            }
            else if (area.Equals("ForestBoss"))
                enemy = new Enemy(monsterCards.Vine());
            else if (area.Equals("Mountain"))
            {
                // Rolls 0 to 10, with one enemy for each value.
                rnd = rndGen.Next(0, 11);
                if (rnd == 0)
                    enemy = new Enemy(monsterCards.Yelo());
                else if (rnd == 1)
                    enemy = new Enemy(monsterCards.Brainy());
                else if (rnd == 2)
                    enemy = new Enemy(monsterCards.Zom());
                else if (rnd == 3)
                    enemy = new Enemy(monsterCards.Dino());
                else if (rnd == 4)
                    enemy = new Enemy(monsterCards.Spike());
                else if (rnd == 5)
                    enemy = new Enemy(monsterCards.Ghois());
                else if (rnd == 6)
                    enemy = new Enemy(monsterCards.Bot());
                else if (rnd == 7)
                    enemy = new Enemy(monsterCards.Spin());
                else if (rnd == 8)
                    enemy = new Enemy(monsterCards.Dap());
                else if (rnd == 9)
                    enemy = new Enemy(monsterCards.Mech());
                else if (rnd == 10)
                    enemy = new Enemy(monsterCards.Doom());
            }
            else if (area.Equals("MountainBoss"))
                enemy = new Enemy(monsterCards.Drake());
            else if (area.Equals("Beach"))
            {
                // Rolls 0 to 7, with one enemy for each value.
                rnd = rndGen.Next(0, 8);
                if (rnd == 0)
                    enemy = new Enemy(monsterCards.Blob());
                else if (rnd == 1)
                    enemy = new Enemy(monsterCards.OctaB());
                else if (rnd == 2)
                    enemy = new Enemy(monsterCards.Zile());
                else if (rnd == 3)
                    enemy = new Enemy(monsterCards.Shock());
                else if (rnd == 4)
                    enemy = new Enemy(monsterCards.Toad());
                else if (rnd == 5)
                    enemy = new Enemy(monsterCards.Gator());
                else if (rnd == 6)
                    enemy = new Enemy(monsterCards.Blud());
                else if (rnd == 7)
                    enemy = new Enemy(monsterCards.Goop());
            }
            else if (area.Equals("BeachBoss"))
                enemy = new Enemy(monsterCards.Toise());
        }
        /// <summary>
        /// Advances both shake counters by one per frame and sets the matching offsets. Once
        /// atkIcon passes 10, this either declares the win if the enemy is at 0 and the player has
        /// not lost, or starts the counterattack if the player still has health.
        /// </summary>
        public virtual void updateIcon()
        {
            if (atkIcon != 0)
                atkIcon++;
            if (atkIcon > 10)
            {
                atkIcon = 0;

                if (enemy.Health == 0 && lostBattle == false)
                {
                    winBattle = true;
                }
                else if (player.Health > 0)
                    atkIcon2 = 1;

            }
            // The enemy card's offsets change at set frames and are zeroed at frame 10, which
            // leaves the card at rest.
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
            // Counterattack timeline: the hit lands at 40, the shake runs to 50, and past 50 the
            // turn ends.
            if (atkIcon2 != 0)
                atkIcon2++;
            // Ending the counterattack selects the first filled slot, recycles the dead pile if
            // the hand is empty, and checks whether the enemy's hit caused a loss.
            if (atkIcon2 > 50)
            {
                atkIcon2 = 0;
                numSelected = 0;
                while (hand[numSelected] == null)
                {
                    numSelected++;
                    if (numSelected == 5 || (hand.Count == numSelected && hand[numSelected - 1] == null))
                        break;
                }
                if (numSelected == 5 || (hand.Count == numSelected && hand[numSelected - 1] == null))
                {
                    RecycleCards();
                    numSelected = 0;
                }
                // Health was clamped to 0 when the hit landed at 40, so this catches a lethal
                // counterattack.
                if (player.Health == 0)
                {
                    lostBattle = true;
                    gameOverTransition += 5;
                    numSelected = -1;
                }
            }
            // The enemy's ATK is subtracted only once, at frame 40, with Health clamped to 0.
            if (atkIcon2 == 40)
            {
                xMod = 10;
                soundBank.PlayCue("hit");
                player.Health -= enemy.ATK;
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
        /// For each remaining hand card, moves the first dead-pile card with the same Name back
        /// into the deck at Y 600. Matching is by name, so when there are duplicates one copy moves
        /// per hand card, and the break keeps j valid after RemoveAt.
        /// </summary>
        public void handToDeck()
        {
            for(int i = 0; i < hand.Count;i++)
                for (int j = 0; j < player.Cards.DeadPile.Count; j++)
                {
                    if (hand[i] != null && hand[i].Name.Equals(player.Cards.DeadPile[j].Name))
                    {
                        player.Cards.DeadPile[j].Y = 600;
                        player.Cards.Cards.Add(player.Cards.DeadPile[j]);
                        player.Cards.DeadPile.RemoveAt(j);
                        break;
                    }
                }
        }
        /// <summary>
        /// Renders the background, hand, enemy, stat bars, hit icons and end screens, back to
        /// front, from the counters that Update maintains. The selected argument chooses the
        /// background, and values other than 1, 3, 5 and 6 draw none.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch, int selected)
        {
            if(selected == 1)
                spriteBatch.Draw(texs[1], new Rectangle(0, 0, 800, 600), Color.White);
            else if (selected == 3)
                spriteBatch.Draw(texs[49], new Rectangle(0, 0, 800, 600), Color.White);
            else if(selected == 5)
                spriteBatch.Draw(texs[51], new Rectangle(0, 0, 800, 600), Color.White);
            else if (selected == 6)
                spriteBatch.Draw(texs[66], new Rectangle(0, 0, 800, 600), Color.White);
            // Each card gets its slot index plus the selection, delay and fade values so that it
            // can place and highlight itself.
            for (int i = 0; i < hand.Count; i++)
            {
                if (hand[i] != null)
                    hand[i].Draw(spriteBatch, i, numSelected, timer, transparency, player.CardPower);
            }
            enemy.Draw(spriteBatch, enemyTransparency);
            spriteBatch.Draw(texs[7], new Rectangle(344 + xMod, 253, texs[7].Width, 20), new Rectangle(0, 19, texs[7].Width, 18), Color.Gray);
            // The fill width is multiplied before dividing so that integer division keeps
            // precision. Example: with a width of 200 and Health 30 of 100, 6000 / 100 gives 60
            // pixels.
            spriteBatch.Draw(texs[7], new Rectangle(344 + xMod, 253, texs[7].Width*player.Health/player.MaxHealth, 20), new Rectangle(0, 19, texs[7].Width, 615), new Color(255,100,100));
            spriteBatch.Draw(texs[7], new Rectangle(344 + xMod, 303 + yMod, texs[7].Width, 20), new Rectangle(0, 19, texs[7].Width, 18), Color.Gray);
            spriteBatch.Draw(texs[7], new Rectangle(344 + xMod, 303 + yMod, texs[7].Width * player.CardPower / player.MaxCardPower, 20), new Rectangle(0, 19, texs[7].Width, 615), new Color(69, 255, 69));
            // The panels follow xMod and yMod, so they shake during the counterattack.
            spriteBatch.Draw(texs[5], new Rectangle(290 + xMod, 243 + yMod, 201, 40), Color.White);
            spriteBatch.Draw(texs[6], new Rectangle(290 + xMod, 293 + yMod, 201, 40), Color.White);
            string playerHP = "HP: ";
            string playerCP = "CP: ";
            playerHP += player.Health;
            playerCP += player.CardPower;
            // Half the measured size is used as the text origin, which centres the label on its
            // position.
            Vector2 HPCenter = new Vector2(monsterCards.Font.MeasureString(playerHP).X / 2, monsterCards.Font.MeasureString(playerHP).Y / 2);
            Vector2 position = new Vector2(410+72+xMod, 290+yMod);

            Vector2 CPCenter = new Vector2(monsterCards.Font.MeasureString(playerCP).X / 2, monsterCards.Font.MeasureString(playerCP).Y / 2);
            Vector2 position2 = new Vector2(408+72+xMod, 340+yMod);
            // Four black copies offset by one pixel diagonally, with the coloured copy drawn on
            // top, give the label an outline.
            spriteBatch.DrawString(monsterCards.Font2, playerHP, position + new Vector2(1, 1), Color.Black, 0, HPCenter, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, playerHP, position + new Vector2(-1, -1), Color.Black, 0, HPCenter, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, playerHP, position + new Vector2(-1, 1), Color.Black, 0, HPCenter, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, playerHP, position + new Vector2(1, -1), Color.Black, 0, HPCenter, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, playerHP, position, new Color(255, 78, 78), 0, HPCenter, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, playerCP, position2 + new Vector2(1, 1), Color.Black, 0, CPCenter, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, playerCP, position2 + new Vector2(-1, -1), Color.Black, 0, CPCenter, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, playerCP, position2 + new Vector2(-1, 1), Color.Black, 0, CPCenter, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, playerCP, position2 + new Vector2(1, -1), Color.Black, 0, CPCenter, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(monsterCards.Font2, playerCP, position2, new Color(52, 255, 52), 0, CPCenter, 1, SpriteEffects.None, 1);
            // The hit icon shows on the enemy while its shake runs, and on the player from the hit
            // at 40 until the counterattack ends.
            if(atkIcon != 0)
                spriteBatch.Draw(texs[8], new Rectangle(350, 72, 103, 99), Color.White);
            if(atkIcon2 > 39)
                spriteBatch.Draw(texs[8], new Rectangle(351, 237, 103, 99), Color.White);
            // The reward panel waits for the enemy fade to finish. MAX shows only when experience
            // after the reward is exactly 100.
            if (winBattle == true && enemyTransparency == -100)
            {
                spriteBatch.Draw(texs[9], new Rectangle(101, 95, 600, 400), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "+" + exp, new Vector2(356, 244), Color.White);
                if (player.EXP + exp == 100)
                    spriteBatch.DrawString(monsterCards.Font, (player.EXP + exp) + " MAX", new Vector2(373, 292), Color.White);
                else
                    spriteBatch.DrawString(monsterCards.Font, (player.EXP + exp) + "", new Vector2(373, 292), Color.White);
                spriteBatch.DrawString(monsterCards.Font, name, new Vector2(350, 341), Color.White);
                spriteBatch.DrawString(monsterCards.Font, "+" + money, new Vector2(356, 386), Color.White);
            }
            // Loss screens use gameOverTransition for every colour channel and for alpha, so they
            // fade in as the value climbs to 255. Below level 4 a single screen is drawn;
            // otherwise a panel is drawn and, past 220, the two options with a cursor on the one
            // that continueGame selects.
            if (lostBattle == true && player.Lvl < 4)
            {
                spriteBatch.Draw(texs[81], new Rectangle(0, 0, 800, 600), new Color(gameOverTransition, gameOverTransition, gameOverTransition, gameOverTransition));
            }
            else if (lostBattle == true)
            {
                spriteBatch.Draw(texs[16], new Rectangle(0, 0, 800, 600), new Color(gameOverTransition, gameOverTransition, gameOverTransition, gameOverTransition));
                spriteBatch.Draw(texs[103], new Rectangle(259, 138, 283, 196), new Color(gameOverTransition, gameOverTransition, gameOverTransition, gameOverTransition));
                if (gameOverTransition > 220)
                {
                    spriteBatch.Draw(texs[82], new Rectangle(305, 377, 191, 121), new Color(gameOverTransition, gameOverTransition, gameOverTransition, gameOverTransition));
                    if(continueGame == false)
                        spriteBatch.Draw(texs[14], new Rectangle(431, 397, 41, 34), Color.White);
                    else
                        spriteBatch.Draw(texs[14], new Rectangle(447, 442, 41, 34), Color.White);
                }
            }
            // Drawn last so that it covers everything else.
            if (showBlack == true)
                spriteBatch.Draw(texs[16], new Rectangle(0, 0, 800, 600), Color.Black);
        }
    }
}
