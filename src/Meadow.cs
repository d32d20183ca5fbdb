/*
 * Runs one side-scrolling meadow level of a card game. It builds the level's blocks, signs,
 * collectible card and boss spirit, then each frame moves them, checks collisions and draws either
 * the normal world or the ethereal dimension. The world scrolls rather than the character: every
 * Update compares character.MapPosition before and after character.Update, shifts all level
 * objects and the ground strip by that change, and undoes the shift on an axis when a collision is
 * found. Update picks one mode per frame in a fixed order: dimension fade, run-in, card-name fade,
 * first-win notice, tutorial or after-battle text, and normal play. Only normal play runs the
 * collision code. Input goes through controller, which drives the pause menu, tutorial pages,
 * block reveal and the dimension switch, and Draw reads the same shared state to render the scene,
 * menus and overlays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace Sample
{
    class Meadow
    {
        /// <summary>
        /// True while in the ethereal dimension, where blocks are solid and drawn untinted;
        /// transition() flips it when the fade peaks.
        /// </summary>
        protected bool dimension = false;
        /// <summary>
        /// Indexed by fixed slot numbers up to 104, so the caller must pass an array of at least
        /// 105 textures.
        /// </summary>
        protected Texture2D[] textures;
        /// <summary>
        /// Five horizontal bands, each 50 px tall and made of three 1280 px tiles; dimensionUpdate
        /// scrolls them and Draw shows them in the ethereal.
        /// </summary>
        protected Rectangle[] rects = new Rectangle[3];
        protected Rectangle[] rects2 = new Rectangle[3];
        protected Rectangle[] rects3 = new Rectangle[3];
        protected Rectangle[] rects4 = new Rectangle[3]; //these rects are the background behind the darkness
        protected Rectangle[] rects5 = new Rectangle[3];
        /// <summary>
        /// One direction flag per band, where true means it is moving left. Inside the collision
        /// loops a local Rectangle named left shadows this field.
        /// </summary>
        protected bool[] left = new bool[5];
        /// <summary>
        /// Solid only in the ethereal; otherBlocks are solid in both dimensions.
        /// </summary>
        protected List<Sprite> blocks = new List<Sprite>();
        protected List<Sprite> otherBlocks = new List<Sprite>();
        protected Character character;
        protected PlayerIndex index;
        protected Player player;
        /// <summary>
        /// Floor strip that only moves vertically with the map, so it is under the character
        /// wherever it walks.
        /// </summary>
        protected Rectangle groundRect = new Rectangle(0, 507, 1000, 10);
        /// <summary>
        /// Fade level from 0 to 255, used both as the overlay tint and as the timer for the
        /// dimension switch.
        /// </summary>
        protected int transitionColor = 0;
        protected bool transitionGoing = false;
        /// <summary>
        /// Set by BuildLevel; Draw also checks it because signsShow is empty until the level is
        /// built.
        /// </summary>
        protected bool doThisOnce = false;
        /// <summary>
        /// Sign points with one signsShow entry each, which marks whether the character stands near
        /// that sign.
        /// </summary>
        protected List<Vector2> signs = new List<Vector2>();
        protected List<bool> signsShow = new List<bool>();
        /// <summary>
        /// Last frame's gamepad state; comparing it with the current state gives press and release
        /// edges.
        /// </summary>
        GamePadState prevP;
        /// <summary>
        /// Collectible card sprites; the fly-off code only ever handles cardS[0].
        /// </summary>
        protected List<Sprite> cardS = new  List<Sprite>();
        /// <summary>
        /// X of the sliding title image; it starts off screen at -230.
        /// </summary>
        protected int titleX = -230;
        protected int delayTimer = 50;
        protected bool titleIn = true;
        /// <summary>
        /// Card fly-off fade from 255 down to 0; 255 also marks a card that has not been touched
        /// yet.
        /// </summary>
        protected int cardColor = 255;
        protected bool cardRemove = false;
        /// <summary>
        /// Supplies the fonts and looks up cards by name through FindCard.
        /// </summary>
        protected MonsterCards MC;
        /// <summary>
        /// Pool for the random pick made when a card is collected.
        /// </summary>
        protected List<string> cardNames = new List<string>();
        protected Random rndGen = new Random();
        protected string fieldCard = "";
        protected bool inBattle = false;
        /// <summary>
        /// Tint used for normal-world blocks, from 0 (hidden) to 255 (fully shown).
        /// </summary>
        protected int blockColor = 0;
        protected AnimationSprite1 bossSpirit;
        /// <summary>
        /// Whether the previous frame was grounded, so the land cue plays only once per landing.
        /// </summary>
        protected bool onGroundPrev = true;
        protected bool canUseItem1;
        /// <summary>
        /// Card-name panel fade: 255 means not started, 0 means finished, and any value in between
        /// means it is fading.
        /// </summary>
        protected int cardNameExit = 255;
        protected bool foundStone = false;
        protected bool alreadyTalk = false;
        /// <summary>
        /// After-battle text state: firstTime marks a player with no wins at construction,
        /// showAfterint is the page, and doOnce gives the single tutorial step.
        /// </summary>
        private bool showAfterBattle = false;
        private bool firstTime = false;
        private int showAfterint = 0;
        private bool doOnce = true;
        protected SoundBank soundBank;
        public Character Character
        {
            get { return character; }
            set { character = value; }
        }
        /// <summary>
        /// Name of the card picked at random when the last card was touched; empty until then.
        /// </summary>
        public string FieldCard
        {
            get { return fieldCard; }
        }
        protected int battleCharNum = 0;
        public int BattleCharNum
        {
            get { return battleCharNum; }
            set { battleCharNum = value; }
        }
        /// <summary>
        /// Set true when the character touches the spirit; the public setter lets the caller clear
        /// it.
        /// </summary>
        public bool InBattle
        {
            get { return inBattle; }
            set { inBattle = value; }
        }
        /// <summary>
        /// True while the dimension fade runs in either direction, until transitionColor is back at
        /// 0.
        /// </summary>
        public bool transitioning
        {
            get 
            {
                return (transitionGoing || transitionColor != 0);
            }
        }
        public bool FoundStone
        { 
            get { return foundStone; }
            set{foundStone = value;}
        }
        public bool AlreadyTalked
        {
            get { return alreadyTalk; }
            set { alreadyTalk = value; }
        }
        /// <summary>
        /// Pause menu state: menuNUM is the list cursor (0 to 2), choice opens the quit prompt with
        /// cursor choiceNum (0 or 1), and PLAYERSTATUS shows the status page.
        /// </summary>
        protected bool menu = false;
        protected int menuNUM = 0;
        protected bool QUITGAME = false;
        protected bool choice = false;
        protected int choiceNum = 0;
        protected bool PLAYERSTATUS = false;
        public Player thePlayer
        {
            get { return player; }
            set { player = value; }
        }
        /// <summary>
        /// True while a collected card is flying off.
        /// </summary>
        public bool CardRemove
        {
            get { return cardRemove; }
        }
        /// <summary>
        /// Set when the quit prompt is confirmed; nothing in this class clears it.
        /// </summary>
        public bool QUITgame
        {
            get { return QUITGAME; }
        }
        bool playingFirstTime;
        /// <summary>
        /// Sets up input, sound, the spirit and the character; BuildLevel adds the level contents
        /// later, on the first Update.
        /// </summary>
        public Meadow(Texture2D[] textures, PlayerIndex index, Player player, MonsterCards MC, bool canUseItem1, SoundBank soundBank, bool playingFirstTime)
        {
            // Starting from the real input state means edge checks in controller compare against
            // actual buttons, not an all-released default.
            prevP = GamePad.GetState(index);
            if (player.Wins == 0)
                firstTime = true;
            this.soundBank = soundBank;
            bossSpirit = new AnimationSprite1(75, new Vector2(5600, 375), textures[61], 3);
            this.MC = MC;
            this.canUseItem1 = canUseItem1;
            this.player = player;
            this.index = index;
            this.playingFirstTime = playingFirstTime;
            this.textures = textures;
            // The character starts just left of the screen with RunIn set, so the level opens with
            // its run-in.
            character = new Character(textures, new Vector2(-102, 350), index, -5000, soundBank);
            character.RunIn = true;
            //start the left/right booleans
            left[0] = false;
            // All bands start out moving right; dimensionUpdate reverses them on its first call.
            left[1] = false;
            left[2] = false;
            left[3] = false;
            left[4] = false;

            //initialize the background transition
            rects[0] = new Rectangle(0,0,1280,50);
            rects[1] = new Rectangle(1280,0,1280,50);
            rects[2] = new Rectangle(2560,0,1280,50);
            rects2[0] = new Rectangle(0,50,1280,50);
            rects2[1] = new Rectangle(1280,50,1280,50);
            rects2[2] = new Rectangle(2560,50,1280,50);
            rects3[0] = new Rectangle(0,100,1280,50);
            rects3[1] = new Rectangle(1280,100,1280,50);
            rects3[2] = new Rectangle(2560,100,1280,50);
            rects4[0] = new Rectangle(0,150,1280,50);
            rects4[1] = new Rectangle(1280,150,1280,50);
            rects4[2] = new Rectangle(2560,150,1280,50);
            rects5[0] = new Rectangle(0,200,1280,50);
            rects5[1] = new Rectangle(1280,200,1280,50);
            rects5[2] = new Rectangle(2560,200,1280,50);
        }
        public virtual void Update(GameTime gameTime)
        {
            // Captured before the character moves, so a wall hit later in this frame can restore
            // it.
            int startCount = character.BattleCount;
            if (!doThisOnce)
                BuildLevel();
            // The bands animate every frame, including during fades, run-in and menus.
            dimensionUpdate();
            // Each call moves transitionColor one step, so up to four steps run per frame and the
            // rest of Update waits for the fade. Rising from 0 takes 255 calls: the peak comes in
            // frame 64, whose fourth call starts the fall. Falling takes 255 more calls, about 128
            // frames for a whole switch. The check before each later call stops transitionColor
            // going below 0.
            if (transitionGoing || transitionColor != 0)
            {
                transition();
                if (transitionGoing || transitionColor != 0)
                {
                    transition();
                }
                if (transitionGoing || transitionColor != 0)
                {
                    transition();
                }
                if (transitionGoing || transitionColor != 0)
                {
                    transition();
                }
            }
            else
            {
                //if going to a new level run character in
                if (character.RunIn)
                {
                    // Slides the title in and out. From -230 it gains 5 a frame until it passes 50
                    // (57 frames, reaching 55). It holds for the 50 frames of delayTimer, then
                    // loses 5 a frame until it reaches -235, where the outer test fails for good.
                    // The same block is repeated in the tutorial and normal-play branches.
                    if (titleX > -231)
                    {
                        if (titleIn)
                        {
                            titleX += 5;
                            if (titleX > 50)
                                titleIn = false;
                        }
                        else if (delayTimer != 0)
                            delayTimer--;
                        else
                            titleX -= 5;
                    }
                    // During run-in the character updates without controller input, and no world
                    // shifting or collision is done here.
                    character.Update(gameTime, dimension);
                    // The character hitbox used throughout starts 30 px right of the sprite's X,
                    // is 58 px wide and takes the texture's full height. A sign counts as touched
                    // when this box overlaps a 110 by 100 area placed 17 px left of and 43 px
                    // above the sign point.
                    Rectangle charRect = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);
                    //does it hit the (?)
                    if (charRect.Intersects(new Rectangle((int)signs[0].X - 17, (int)signs[0].Y - 43, 110, 100)))
                    {
                        signsShow[0] = true;
                    }
                    else
                    {
                        signsShow[0] = false;
                    }
                    if (charRect.Intersects(new Rectangle((int)signs[1].X - 17, (int)signs[1].Y - 43, 110, 100)))
                    {
                        signsShow[1] = true;
                    }
                    else
                    {
                        signsShow[1] = false;
                    }
                }
                //if the card name is still fading out
                else if (cardNameExit != 255 && cardNameExit != 0)
                {
                    // Card-name fade, entered once the fly-off has moved cardNameExit off 255. It
                    // drops by 1 down to 200, then by 5. From 254 that is 54 frames to 200 and 40
                    // more to exactly 0, which ends this branch. Input and movement are frozen
                    // meanwhile.
                    if (cardNameExit < 201)
                        cardNameExit -= 5;
                    else
                        cardNameExit--;
                }
                //if after battle instructions
                else if (firstTime && player.Wins == 1)
                {
                    // Runs once, on the first Update after the first win while firstTime is still
                    // set; clearing firstTime keeps the cue from repeating.
                    showAfterBattle = true;
                    soundBank.PlayCue("hey");
                    firstTime = false;
                }
                else if (showAfterBattle || playingFirstTime)
                {
                    // Tutorial or after-battle text: input does not move the character, and
                    // controller only reacts to Start (first-play image) or B (page turns).
                    if (titleX > -231)
                    {
                        if (titleIn)
                        {
                            titleX += 5;
                            if (titleX > 50)
                                titleIn = false;
                        }
                        else if (delayTimer != 0)
                            delayTimer--;
                        else
                            titleX -= 5;
                    }
                    // The first time this branch runs, the character gets one Update in the normal
                    // dimension; doOnce is never set back to true here.
                    if (doOnce)
                    {
                        character.Update(gameTime, false);
                        doOnce = false;
                    }
                    controller();
                }
                else
                {
                    // The system guide overlay becoming visible forces the pause menu on.
                    if (Guide.IsVisible)
                        menu = true;
                    //does the spirit get touched
                    if (!bossSpirit.Defeated)
                    {
                        // Touching the spirit's 75 by 75 box marks it defeated at once and raises
                        // inBattle, which callers read through InBattle.
                        Rectangle playerRect = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);
                        Rectangle spirit = new Rectangle((int)bossSpirit.X, (int)bossSpirit.Y, 75, 75);
                        if (spirit.Intersects(playerRect))
                        {
                            inBattle = true;
                            bossSpirit.Defeated = true;
                        }
                    }
                    // Fly-off of a collected card: each frame it dims by 5, rises 4 px and turns
                    // by 0.2. From 255 it reaches exactly 0 after 51 frames. The card is then
                    // removed, the name fade starts by moving cardNameExit off 255, and the card
                    // that fieldCard names goes into the player's BoxCards.
                    if (cardRemove)
                    {
                        cardColor -= 5;
                        cardS[0].Y -= 4;
                        cardS[0].Rotation += .2f;
                        if (cardColor == 0)
                        {
                            cardNameExit--;
                            cardS.RemoveAt(0);
                            cardRemove = false;
                            player.BoxCards.Add(MC.FindCard(fieldCard));
                        }
                    }
                    if (titleX > -231)
                    {
                        if (titleIn)
                        {
                            titleX += 5;
                            if (titleX > 50)
                                titleIn = false;
                        }
                        else if (delayTimer != 0)
                            delayTimer--;
                        else
                            titleX -= 5;
                    }                    
                    // Input is read before the character moves, so a menu opened this frame
                    // already stops character.Update below.
                    controller();
                    // Positions before the move. The difference between prevMap and the new
                    // MapPosition is the scroll applied to every object below, and restoring these
                    // values is how a collision cancels movement.
                    Vector2 prevPosition = character.Position;
                    Vector2 prevMap = character.MapPosition;
                    if (!menu)
                        character.Update(gameTime, dimension);
                    // Limits the BattleCount restore to the first wall hit of the frame.
                    bool battleCountReset = false;
                    Rectangle charRect = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);
                    //what happens when you hit a card in the ethereal
                    if (dimension)
                    {
                        // Cards can only be picked up in the ethereal. The sound and the random
                        // pick of fieldCard happen only while cardColor is still 255, so staying
                        // on the card during the fly-off does not pick again. Buck and Rott each
                        // appear twice in cardNames, giving each a 2 in 9 chance against 1 in 9
                        // for the others.
                        for (int i = 0; i < cardS.Count; i++)
                        {
                            Rectangle card = new Rectangle((int)cardS[i].X, (int)cardS[i].Y, 57, 59);
                            if (charRect.Intersects(card))
                            {
                                cardRemove = true;
                                if (cardColor == 255)
                                {
                                    soundBank.PlayCue("collectCard");
                                    fieldCard = cardNames[rndGen.Next(0, cardNames.Count)];
                                }
                            }
                        }
                    }
                    //does it hit the (?)
                    if (charRect.Intersects(new Rectangle((int)signs[0].X - 17, (int)signs[0].Y - 43, 110, 100)))
                    {
                        signsShow[0] = true;
                    }
                    else
                    {
                        signsShow[0] = false;
                    }
                    if (charRect.Intersects(new Rectangle((int)signs[1].X - 17, (int)signs[1].Y - 43, 110, 100)))
                    {
                        signsShow[1] = true;
                    }
                    else
                    {
                        signsShow[1] = false;
                    }
                    //collision between blocks
                    bool onGround = false;
                    // The ground strip follows the vertical scroll like every object below, but
                    // never moves sideways.
                    groundRect.Y -= (int)(prevMap.Y - character.MapPosition.Y);
                    //move everything with the map
                    for (int i = 0; i < signs.Count; i++)
                    {
                        // Shifting each object by the change in MapPosition keeps it fixed to the
                        // map; if MapPosition.X goes from -100 to -104, each X also drops by 4.
                        signs[i] = new Vector2(signs[i].X - (prevMap.X - character.MapPosition.X), signs[i].Y - (prevMap.Y - character.MapPosition.Y));
                    }
                    for (int i = 0; i < cardS.Count; i++)
                    {
                        cardS[i].Position = new Vector2(cardS[i].X - (prevMap.X - character.MapPosition.X), cardS[i].Y - (prevMap.Y - character.MapPosition.Y));
                    }
                    bossSpirit.Position = new Vector2(bossSpirit.X - (prevMap.X - character.MapPosition.X), bossSpirit.Y - (prevMap.Y - character.MapPosition.Y));
                    for (int i = 0; i < otherBlocks.Count; i++)
                    {
                        // otherBlocks are scrolled, updated and checked in both dimensions.
                        otherBlocks[i].Position = new Vector2(otherBlocks[i].Position.X - (prevMap.X - character.MapPosition.X), otherBlocks[i].Position.Y - (prevMap.Y - character.MapPosition.Y));
                        otherBlocks[i].Update(gameTime);
                        // The side box is the whole block. The floor box is inset 5 px on each
                        // side and is 33 px shorter than the texture from the top, so it covers
                        // the block's upper part.
                        Rectangle left = new Rectangle((int)otherBlocks[i].X, (int)otherBlocks[i].Y, otherBlocks[i].Texture.Width, otherBlocks[i].Texture.Height);
                        Rectangle floor = new Rectangle((int)otherBlocks[i].X + 5, (int)otherBlocks[i].Y, otherBlocks[i].Texture.Width - 10, otherBlocks[i].Texture.Height - 33);
                        //floor collision
                        if ((floor.Intersects(charRect) && character.fall) || (floor.Intersects(charRect) && !character.Jump))
                        {
                            // Landing cancels this frame's vertical scroll by adding back
                            // prevMap.Y - MapPosition.Y. That undoes the shift already applied to
                            // this block and the earlier ones, the spirit, the signs, the cards
                            // and the ground strip. Once MapPositionY is restored the delta is 0,
                            // so later otherBlocks and the whole blocks loop get no vertical
                            // shift. Character.Y returns to its old value and onGround skips the
                            // fall step.
                            for (int j = i; j > -1; j--)
                            {
                                otherBlocks[j].Y += prevMap.Y - character.MapPosition.Y;
                                otherBlocks[j].Update(gameTime);
                            }
                            bossSpirit.Position += new Vector2(0, prevMap.Y - character.MapPosition.Y);
                            for (int j = 0; j < signs.Count; j++)
                            {
                                signs[j] += new Vector2(0, prevMap.Y - character.MapPosition.Y);
                            }
                            for (int j = 0; j < cardS.Count; j++)
                            {
                                cardS[j].Y += prevMap.Y - character.MapPosition.Y;
                            }
                            groundRect.Y += (int)(prevMap.Y - character.MapPosition.Y);
                            character.Y = prevPosition.Y;
                            character.MapPositionY = prevMap.Y;
                            onGround = true;
                        }
                        // When not jumping, the side box starts 4 px lower, so standing on the
                        // block's top edge is not taken as a wall hit.
                        if (!character.Jump)
                            left = new Rectangle((int)otherBlocks[i].X, (int)otherBlocks[i].Y + 4, otherBlocks[i].Texture.Width, otherBlocks[i].Texture.Height);
                        if (left.Intersects(charRect))
                        {
                            // A wall hit undoes the horizontal scroll the same way and restores
                            // Character.X and MapPositionX. It also puts BattleCount back to its
                            // value at the start of Update, so that frame's change to it is
                            // dropped.
                            for (int j = i; j > -1; j--)
                            {
                                otherBlocks[j].X += prevMap.X - character.MapPosition.X;
                                otherBlocks[j].Update(gameTime);
                            }
                            bossSpirit.Position += new Vector2(prevMap.X - character.MapPosition.X, 0);
                            for (int j = 0; j < signs.Count; j++)
                            {
                                signs[j] += new Vector2(prevMap.X - character.MapPosition.X, 0);
                            }
                            for (int j = 0; j < cardS.Count; j++)
                            {
                                cardS[j].X += prevMap.X - character.MapPosition.X;
                            }
                            character.X = prevPosition.X;
                            if (!battleCountReset)
                            {
                                battleCountReset = true;
                                character.BattleCount = startCount;
                            }
                            character.MapPositionX = prevMap.X;
                        }
                    }
                    //colision with blocks
                    charRect = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);
                    // Blocks scroll in both dimensions but only collide in the ethereal; in the
                    // normal world they can be passed through. The hitbox is rebuilt first because
                    // the otherBlocks checks may have restored the character's position.
                    for (int i = 0; i < blocks.Count; i++)
                    {
                        blocks[i].Position = new Vector2(blocks[i].Position.X - (prevMap.X - character.MapPosition.X), blocks[i].Position.Y - (prevMap.Y - character.MapPosition.Y));
                        blocks[i].Update(gameTime);
                        if (dimension)
                        {
                            Rectangle left = new Rectangle((int)blocks[i].X, (int)blocks[i].Y, blocks[i].Texture.Width, blocks[i].Texture.Height);
                            Rectangle floor = new Rectangle((int)blocks[i].X + 5, (int)blocks[i].Y, blocks[i].Texture.Width - 10, blocks[i].Texture.Height - 33);
                            //floor collision
                            if ((floor.Intersects(charRect) && character.fall) || (floor.Intersects(charRect) && !character.Jump))
                            {
                                // Same undo as for otherBlocks, except that all otherBlocks are
                                // already shifted by now, so each of them is moved back, not only
                                // those up to i.
                                for (int j = i; j > -1; j--)
                                {
                                    blocks[j].Y += prevMap.Y - character.MapPosition.Y;
                                    blocks[j].Update(gameTime);
                                }
                                for (int j = 0; j < otherBlocks.Count; j++)
                                {
                                    otherBlocks[j].Y += prevMap.Y - character.MapPosition.Y;
                                    otherBlocks[j].Update(gameTime);
                                }
                                bossSpirit.Position += new Vector2(0, prevMap.Y - character.MapPosition.Y);
                                for (int j = 0; j < signs.Count; j++)
                                {
                                    signs[j] += new Vector2(0, prevMap.Y - character.MapPosition.Y);
                                }
                                for (int j = 0; j < cardS.Count; j++)
                                {
                                    cardS[j].Y += prevMap.Y - character.MapPosition.Y;
                                }
                                groundRect.Y += (int)(prevMap.Y - character.MapPosition.Y);
                                character.Y = prevPosition.Y;
                                character.MapPositionY = prevMap.Y;
                                onGround = true;
                            }
                            if (!character.Jump)
                                left = new Rectangle((int)blocks[i].X, (int)blocks[i].Y + 4, blocks[i].Texture.Width, blocks[i].Texture.Height);
                            // Wall hit: horizontal undo across blocks up to i, all otherBlocks,
                            // the spirit, the signs and the cards, with the same one-time
                            // BattleCount restore.
                            if (left.Intersects(charRect))
                            {
                                for (int j = i; j > -1; j--)
                                {
                                    blocks[j].X += prevMap.X - character.MapPosition.X;
                                    blocks[j].Update(gameTime);
                                }
                                for (int j = 0; j < otherBlocks.Count; j++)
                                {
                                    otherBlocks[j].X += prevMap.X - character.MapPosition.X;
                                    otherBlocks[j].Update(gameTime);
                                }
                                bossSpirit.Position += new Vector2(prevMap.X - character.MapPosition.X, 0);
                                for (int j = 0; j < signs.Count; j++)
                                {
                                    signs[j] += new Vector2(prevMap.X - character.MapPosition.X, 0);
                                }
                                for (int j = 0; j < cardS.Count; j++)
                                {
                                    cardS[j].X += prevMap.X - character.MapPosition.X;
                                }
                                character.X = prevPosition.X;
                                if (!battleCountReset)
                                {
                                    battleCountReset = true;
                                    character.BattleCount = startCount;
                                }
                                character.MapPositionX = prevMap.X;
                            }
                        }  
                    }
                    // Gravity: with no ground strip or block under the hitbox, the whole world
                    // rises 4 px and MapPosition.Y drops 4. The character seems to fall 4 px a
                    // frame while its own Y is unchanged. None of this runs while character.Leave
                    // is set.
                    if (!charRect.Intersects(groundRect) && !onGround && !character.Leave)
                    {
                        for (int j = 0; j < blocks.Count; j++)
                        {
                            blocks[j].Position -= new Vector2(0, 4);
                            blocks[j].Update(gameTime);
                        }
                        for (int j = 0; j < otherBlocks.Count; j++)
                        {
                            otherBlocks[j].Position -= new Vector2(0, 4);
                            otherBlocks[j].Update(gameTime);
                        }
                        bossSpirit.Position -= new Vector2(0, 4);
                        for (int j = 0; j < signs.Count; j++)
                        {
                            signs[j] -= new Vector2(0, 4);
                        }
                        for (int j = 0; j < cardS.Count; j++)
                        {
                            cardS[j].Position -= new Vector2(0, 4);
                        }
                        character.MapPosition -= new Vector2(0, 4);
                        groundRect.Y -= 4;
                        onGroundPrev = false;
                    }
                    else if (!character.Leave)
                    {
                        // The land cue plays on the first grounded frame after a falling frame;
                        // onGroundPrev starts true, so the level start is silent.
                        if (!onGroundPrev)
                        {
                            soundBank.PlayCue("land");
                            onGroundPrev = true;
                        }
                        // fall is cleared on every grounded frame; the floor tests above treat a
                        // falling character as landing even while Jump is set.
                        character.fall = false;
                    }
                    // Card and spirit animations update last, after all of the frame's position
                    // changes.
                    for(int q = 0; q < cardS.Count; q++)
                        cardS[q].Update(gameTime);
                    bossSpirit.Update(gameTime);
                }
            }
        }
        /// <summary>
        /// Reads the gamepad and changes the menu, tutorial, reveal and dimension state; it does
        /// nothing during run-in. Because prevP is refreshed only at the end, Start, A and B act on
        /// release (down last frame, up now) and the directions act on first press.
        /// </summary>
        public virtual void controller()
        {
            //if its not the beginning of a level
            if (!character.RunIn)
            {
                GamePadState nowP = GamePad.GetState(index);
                // The menu uses an else-if chain, so it handles at most one button per frame.
                // Start closes the menu from any page, and B leaves the status page.
                if (menu)
                {
                    if (nowP.IsButtonUp(Buttons.Start) && prevP.IsButtonDown(Buttons.Start))
                    {
                        menu = false;
                        choice = false;
                        PLAYERSTATUS = false;
                        soundBank.PlayCue("select");
                    }
                    else if (nowP.IsButtonUp(Buttons.B) && prevP.IsButtonDown(Buttons.B))
                    {
                        if (PLAYERSTATUS)
                        {
                            PLAYERSTATUS = false;
                            soundBank.PlayCue("select");
                        }
                    }
                    else if (nowP.IsButtonUp(Buttons.A) && prevP.IsButtonDown(Buttons.A))
                    {
                        // In the quit prompt, A on choiceNum 0 sets QUITGAME and on 1 returns to
                        // the list. On the list, menuNUM 0 closes the menu, 1 opens the status
                        // page and 2 opens the quit prompt. A does nothing while the status page
                        // is up.
                        if (choice)
                        {
                            if (choiceNum == 0)
                                QUITGAME = true;
                            else
                                choice = false;
                            soundBank.PlayCue("select");
                        }
                        else
                            if (!PLAYERSTATUS)
                            {
                                if (menuNUM == 0)
                                {
                                    menu = false;
                                    soundBank.PlayCue("select");
                                }
                                else if (menuNUM == 1)
                                {
                                    PLAYERSTATUS = true;
                                    soundBank.PlayCue("select");
                                }
                                else if (menuNUM == 2)
                                {
                                    choice = true;
                                    soundBank.PlayCue("select");
                                }
                            }
                    }
                    else if ((nowP.IsButtonDown(Buttons.DPadLeft) && prevP.IsButtonUp(Buttons.DPadLeft)) || (nowP.IsButtonDown(Buttons.LeftThumbstickLeft) && prevP.IsButtonUp(Buttons.LeftThumbstickLeft)))
                    {
                        // Left and right move choiceNum between 0 and 1 only inside the quit
                        // prompt; up and down move menuNUM from 0 to 2 only on the plain list.
                        if (choice)
                            if (choiceNum != 0)
                            {
                                choiceNum--;
                                soundBank.PlayCue("move");
                            }
                    }
                    else if ((nowP.IsButtonDown(Buttons.DPadRight) && prevP.IsButtonUp(Buttons.DPadRight)) || (nowP.IsButtonDown(Buttons.LeftThumbstickRight) && prevP.IsButtonUp(Buttons.LeftThumbstickRight)))
                    {
                        if (choice)
                            if (choiceNum != 1)
                            {
                                choiceNum++;
                                soundBank.PlayCue("move");
                            }
                    }
                    else if ((nowP.IsButtonDown(Buttons.DPadDown) && prevP.IsButtonUp(Buttons.DPadDown)) || (nowP.IsButtonDown(Buttons.LeftThumbstickDown) && prevP.IsButtonUp(Buttons.LeftThumbstickDown)))
                    {
                        if (!choice && !PLAYERSTATUS)
                            if (menuNUM != 2)
                            {
                                menuNUM++;
                                soundBank.PlayCue("move");
                            }
                    }
                    else if ((nowP.IsButtonDown(Buttons.DPadUp) && prevP.IsButtonUp(Buttons.DPadUp)) || (nowP.IsButtonDown(Buttons.LeftThumbstickUp) && prevP.IsButtonUp(Buttons.LeftThumbstickUp)))
                    {
                        if (!choice && !PLAYERSTATUS)
                            if (menuNUM != 0)
                            {
                                menuNUM--;
                                soundBank.PlayCue("move");
                            }
                    }

                }
                else
                {
                    // Start dismisses the first-play image and opens the pause menu at its first
                    // entry.
                    if (playingFirstTime)
                    {
                        if (nowP.IsButtonUp(Buttons.Start) && prevP.IsButtonDown(Buttons.Start))
                        {
                            playingFirstTime = false;
                            menu = true;
                            soundBank.PlayCue("select");
                            menuNUM = 0;
                        }
                    }
                    else if (showAfterBattle)
                    {
                        // Each B release turns one page, and the third release hides the text.
                        if (nowP.IsButtonUp(Buttons.B) && prevP.IsButtonDown(Buttons.B))
                        {
                            showAfterint++;
                            if (showAfterint == 3)
                                showAfterBattle = false;
                            firstTime = false;
                            soundBank.PlayCue("select");
                        }
                    }
                    else
                    {
                        //pausing
                        if (nowP.IsButtonUp(Buttons.Start) && prevP.IsButtonDown(Buttons.Start))
                        {
                            // Opening the pause menu resets the list cursor, while choiceNum keeps
                            // its last value.
                            menu = true;
                            soundBank.PlayCue("select");
                            menuNUM = 0;
                        }
                        //reveal the blocks
                        if (nowP.IsButtonDown(Buttons.Y) && canUseItem1)
                        {
                            // Holding Y, if canUseItem1 allows it, raises blockColor by 5 a frame
                            // up to 255 (51 frames); otherwise it fades down by 5 to 0. All
                            // changes are steps of 5 from 0, so it lands exactly on 0 or 255.
                            if (blockColor < 255)
                                blockColor += 5;
                        }
                        else if (blockColor > 0)
                        {
                            blockColor -= 5;
                        }
                        //the dimension
                        if ((nowP.IsButtonDown(Buttons.X) && cardNameExit == 255 && !character.Leave && !showAfterBattle && !cardRemove) || (nowP.IsButtonDown(Buttons.X) && !showAfterBattle && cardNameExit == 0 && !character.Leave && !cardRemove))
                        {
                            // X starts a switch only when no card-name fade or fly-off is running,
                            // the after-battle text is hidden and the character is not leaving.
                            // Controller is not called during the fade, so a held X starts a new
                            // switch only after the previous one has ended.
                            if (!dimension)
                            {
                                // Entering the ethereal is refused while the hitbox overlaps any
                                // block's floor or side box, since blocks only collide there.
                                // Leaving the ethereal has no such check.
                                bool intersects = false;
                                Rectangle charRect = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);
                                for (int i = 0; i < blocks.Count; i++)
                                {
                                    Rectangle left = new Rectangle((int)blocks[i].X, (int)blocks[i].Y, blocks[i].Texture.Width, blocks[i].Texture.Height);
                                    Rectangle floor = new Rectangle((int)blocks[i].X + 5, (int)blocks[i].Y, blocks[i].Texture.Width - 10, blocks[i].Texture.Height - 33);
                                    //floor collision
                                    if ((floor.Intersects(charRect) && character.fall) || (floor.Intersects(charRect) && !character.Jump))
                                    {
                                        intersects = true;
                                        break;
                                    }
                                    if (left.Intersects(charRect))
                                    {
                                        intersects = true;
                                        break;
                                    }
                                }
                                if (!intersects)
                                {
                                    transitionGoing = true;
                                    // While the player has no wins, entering the ethereal sets
                                    // BattleCount to 50.
                                    if(player.Wins == 0)
                                        character.BattleCount = 50;
                                    soundBank.PlayCue("Dimension");
                                }
                            }
                            else
                            {
                                transitionGoing = true;
                                soundBank.PlayCue("Dimension");
                            }
                        }
                    }                    
                }
                // Saved only here, so branches that skip controller leave prevP at its older
                // value.
                prevP = nowP;
            }
        }
        /// <summary>
        /// Fills the level; Update calls it once, guarded by doThisOnce. Each call appends, so a
        /// second call would double every list. Positions are screen coordinates at the starting
        /// scroll, and Update moves them from then on.
        /// </summary>
        public virtual void BuildLevel()
        {
            cardNames.Add("Mole");
            cardNames.Add("Buck");
            cardNames.Add("Ponchy");
            cardNames.Add("Squeek");
            cardNames.Add("Rott");
            cardNames.Add("Brainy");
            cardNames.Add("Grizz");
            cardNames.Add("Buck");
            cardNames.Add("Rott");
            doThisOnce = true;
            // First stair of 13 blocks about 44 px apart. It rises about 26 px a step from y 462
            // to 357, runs flat for five blocks, then falls back to 462.
            blocks.Add(new Sprite(textures[31], new Vector2(2695, 462)));
            blocks.Add(new Sprite(textures[31], new Vector2(2740, 436)));
            blocks.Add(new Sprite(textures[31], new Vector2(2785, 410)));
            blocks.Add(new Sprite(textures[31], new Vector2(2830, 384)));
            blocks.Add(new Sprite(textures[31], new Vector2(2875, 357)));
            blocks.Add(new Sprite(textures[31], new Vector2(2919, 357)));
            blocks.Add(new Sprite(textures[31], new Vector2(2963, 357)));
            blocks.Add(new Sprite(textures[31], new Vector2(3004, 357)));
            blocks.Add(new Sprite(textures[31], new Vector2(3048, 357)));
            blocks.Add(new Sprite(textures[31], new Vector2(3093, 384)));
            blocks.Add(new Sprite(textures[31], new Vector2(3138, 410)));
            blocks.Add(new Sprite(textures[31], new Vector2(3183, 436)));
            blocks.Add(new Sprite(textures[31], new Vector2(3228, 462)));
            
            // A single otherBlock under the flat top of the stair, with its own texture and solid
            // in both dimensions.
            otherBlocks.Add(new Sprite(textures[33], new Vector2(2916, 379)));

            // The signs and signsShow lists must both hold at least two entries, because Update
            // reads indexes 0 and 1 directly.
            signs.Add(new Vector2(320, 422));
            signs.Add(new Vector2(2408, 422));
            signsShow.Add(false);
            signsShow.Add(false);
            // Second stair, three blocks per step and each step 34 px higher, from y 464 up to
            // 328. A column at x 4881 then runs back down to 464. The blocks at 4793 and 4837, y
            // 294, sit on the top step, with the card just above them.
            blocks.Add(new Sprite(textures[31], new Vector2(4133, 464)));
            blocks.Add(new Sprite(textures[31], new Vector2(4177, 464)));
            blocks.Add(new Sprite(textures[31], new Vector2(4221, 464)));
            blocks.Add(new Sprite(textures[31], new Vector2(4265, 430)));
            blocks.Add(new Sprite(textures[31], new Vector2(4309, 430)));
            blocks.Add(new Sprite(textures[31], new Vector2(4353, 430)));
            blocks.Add(new Sprite(textures[31], new Vector2(4397, 396)));
            blocks.Add(new Sprite(textures[31], new Vector2(4441, 396)));
            blocks.Add(new Sprite(textures[31], new Vector2(4485, 396)));
            blocks.Add(new Sprite(textures[31], new Vector2(4529, 362)));
            blocks.Add(new Sprite(textures[31], new Vector2(4573, 362)));
            blocks.Add(new Sprite(textures[31], new Vector2(4617, 362)));
            blocks.Add(new Sprite(textures[31], new Vector2(4661, 328)));
            blocks.Add(new Sprite(textures[31], new Vector2(4705, 328)));
            blocks.Add(new Sprite(textures[31], new Vector2(4749, 328)));
            blocks.Add(new Sprite(textures[31], new Vector2(4793, 328)));
            blocks.Add(new Sprite(textures[31], new Vector2(4793, 294)));
            // The card is added only while the player holds fewer than 72 cards in BoxCards.
            if (player.BoxCards.Count < 72)
                cardS.Add(new Sprite(textures[43], new Vector2(4835, 237)));
            blocks.Add(new Sprite(textures[31], new Vector2(4837, 328)));
            blocks.Add(new Sprite(textures[31], new Vector2(4837, 294)));
            blocks.Add(new Sprite(textures[31], new Vector2(4881, 328)));
            blocks.Add(new Sprite(textures[31], new Vector2(4881, 362)));
            blocks.Add(new Sprite(textures[31], new Vector2(4881, 396)));
            blocks.Add(new Sprite(textures[31], new Vector2(4881, 430)));
            blocks.Add(new Sprite(textures[31], new Vector2(4881, 464)));
        }
        /// <summary>
        /// Swings each of the five bands at its own speed: 8, 6, 5, 7 and 4 px a frame. A band
        /// turns left once its first tile is past -20 and turns right once its last tile is below
        /// 20, so it travels about 2560 px. On the first call band one moves right to X 8 and turns
        /// at once. Its last tile then starts at 2568 and drops below 20 after 319 frames.
        /// </summary>
        public void dimensionUpdate()
        {
            if (left[0])
            {
                for (int j = 0; j < rects.Length; j++)
                {
                    rects[j].X -= 8;
                }
                if (rects[2].X < 20)
                    left[0] = false;
            }
            else
            {
                for (int j = 0; j < rects.Length; j++)
                {
                    rects[j].X += 8;
                }
                if (rects[0].X > -20)
                    left[0] = true;
            }
            if (left[1])
            {
                for (int j = 0; j < rects2.Length; j++)
                {
                    rects2[j].X -= 6;
                }
                if (rects2[2].X < 20)
                    left[1] = false;
            }
            else
            {
                for (int j = 0; j < rects2.Length; j++)
                {
                    rects2[j].X += 6;
                }
                if (rects2[0].X > -20)
                    left[1] = true;
            }
            if (left[2])
            {
                for (int j = 0; j < rects3.Length; j++)
                {
                    rects3[j].X -= 5;
                }
                if (rects3[2].X < 20)
                    left[2] = false;
            }
            else
            {
                for (int j = 0; j < rects3.Length; j++)
                {
                    rects3[j].X += 5;
                }
                if (rects3[0].X > -20)
                    left[2] = true;
            }
            if (left[3])
            {
                for (int j = 0; j < rects4.Length; j++)
                {
                    rects4[j].X -= 7;
                }
                if (rects4[2].X < 20)
                    left[3] = false;
            }
            else
            {
                for (int j = 0; j < rects4.Length; j++)
                {
                    rects4[j].X += 7;
                }
                if (rects4[0].X > -20)
                    left[3] = true;
            }
            if (left[4])
            {
                for (int j = 0; j < rects5.Length; j++)
                {
                    rects5[j].X -= 4;
                }
                if (rects5[2].X < 20)
                    left[4] = false;
            }
            else
            {
                for (int j = 0; j < rects5.Length; j++)
                {
                    rects5[j].X += 4;
                }
                if (rects5[0].X > -20)
                    left[4] = true;
            }
        }
        /// <summary>
        /// Steps the fade by one, up while transitionGoing and down otherwise. At exactly 255 the
        /// dimension flips, the reveal tint is cleared and transitionGoing ends, so later calls
        /// fade back down. With a step of 1, 255 is always hit exactly.
        /// </summary>
        public void transition()
        {
            if (transitionGoing)
                transitionColor += 1;
            else
                transitionColor -= 1;
            if (transitionColor == 255)
            {
                blockColor = 0;
                transitionGoing = false;
                if (dimension)
                    dimension = false;
                else if (!dimension)
                    dimension = true;
            }
        }
        /// <summary>
        /// Draws the scene for the current dimension, then the spirit while undefeated, the menu,
        /// the fade overlay, the card-name panel, the after-battle text and the first-play image.
        /// Later layers cover earlier ones.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            if (dimension)
            {
                // Ethereal backdrop: the five bands cover y 0 to 250, are drawn again 250 px
                // lower, and the first two once more 500 px lower, filling y 0 to 600.
                for (int i = 0; i < rects.Length; i++)
                {
                    spriteBatch.Draw(textures[30], rects[i], Color.White);
                    spriteBatch.Draw(textures[30], rects2[i], Color.White);
                    spriteBatch.Draw(textures[30], rects3[i], Color.White);
                    spriteBatch.Draw(textures[30], rects4[i], Color.White);
                    spriteBatch.Draw(textures[30], rects5[i], Color.White);
                    spriteBatch.Draw(textures[30], new Rectangle(rects[i].X, rects[i].Y + 250, rects[i].Width, rects[i].Height), Color.White);
                    spriteBatch.Draw(textures[30], new Rectangle(rects2[i].X, rects2[i].Y + 250, rects2[i].Width, rects2[i].Height), Color.White);
                    spriteBatch.Draw(textures[30], new Rectangle(rects3[i].X, rects3[i].Y + 250, rects3[i].Width, rects3[i].Height), Color.White);
                    spriteBatch.Draw(textures[30], new Rectangle(rects4[i].X, rects4[i].Y + 250, rects4[i].Width, rects4[i].Height), Color.White);
                    spriteBatch.Draw(textures[30], new Rectangle(rects5[i].X, rects5[i].Y + 250, rects5[i].Width, rects5[i].Height), Color.White);
                    spriteBatch.Draw(textures[30], new Rectangle(rects[i].X, rects[i].Y + 500, rects[i].Width, rects[i].Height), Color.White);
                    spriteBatch.Draw(textures[30], new Rectangle(rects2[i].X, rects2[i].Y + 500, rects2[i].Width, rects2[i].Height), Color.White);
                }
                for (int i = 0; i < blocks.Count; i++)
                {
                    blocks[i].Draw(spriteBatch);
                }
                for (int i = 0; i < cardS.Count; i++)
                {
                    // cardColor drives the fly-off fade; it stays 255 until the card is touched.
                    cardS[i].Draw(spriteBatch, new Color(cardColor, cardColor, cardColor, cardColor));
                }
                for (int i = 0; i < otherBlocks.Count; i++)
                {
                    otherBlocks[i].Draw(spriteBatch);
                }
                character.Draw(spriteBatch);
            }
            else
            {
                // Normal world: three 2000 by 800 map panels placed end to end from MapPosition,
                // spanning 6000 px and scrolling with it.
                spriteBatch.Draw(textures[3], new Rectangle((int)character.MapPosition.X, (int)character.MapPosition.Y, 2000, 800), Color.White);
                spriteBatch.Draw(textures[12], new Rectangle((int)character.MapPosition.X + 2000, (int)character.MapPosition.Y, 2000, 800), Color.White);
                spriteBatch.Draw(textures[11], new Rectangle((int)character.MapPosition.X + 4000, (int)character.MapPosition.Y, 2000, 800), Color.White);
                // The first sign's popup is also hidden while the first-play image is up; neither
                // popup shows during the menu.
                if (doThisOnce && signsShow[0] && !playingFirstTime && !menu)
                {
                    spriteBatch.Draw(textures[42], new Rectangle((int)signs[0].X - 182, (int)signs[0].Y - 244, 433, 217), Color.White);
                }
                if (doThisOnce && signsShow[1] && !menu)
                {
                    spriteBatch.Draw(textures[41], new Rectangle((int)signs[1].X - 182, (int)signs[1].Y - 244, 433, 217), Color.White);
                }
                character.Draw(spriteBatch);
                // Blocks, cards and otherBlocks all use the blockColor tint here, so they are
                // invisible at 0 and show only while the reveal is held or fading.
                Color blockCol = new Color(blockColor, blockColor, blockColor, blockColor);
                for (int i = 0; i < blocks.Count; i++)
                {
                    blocks[i].Draw(spriteBatch, blockCol);
                }
                for (int i = 0; i < cardS.Count; i++)
                {
                    cardS[i].Draw(spriteBatch, blockCol);
                }
                for (int i = 0; i < otherBlocks.Count; i++)
                {
                    otherBlocks[i].Draw(spriteBatch, blockCol);
                }
                // One overlay texture is laid over all three map panels after the character and
                // blocks, then the title image is drawn at titleX.
                spriteBatch.Draw(textures[4], new Rectangle((int)character.MapPosition.X, (int)character.MapPosition.Y, 2000, 800), Color.White);
                spriteBatch.Draw(textures[4], new Rectangle((int)character.MapPosition.X + 2000, (int)character.MapPosition.Y, 2000, 800), Color.White);
                spriteBatch.Draw(textures[4], new Rectangle((int)character.MapPosition.X + 4000, (int)character.MapPosition.Y, 2000, 800), Color.White);
                spriteBatch.Draw(textures[56], new Rectangle(titleX, 100, 201, 51), Color.White);
            }
            //boss spirit
            if (!bossSpirit.Defeated)
                bossSpirit.Draw(spriteBatch);
            // Menu pages: the quit prompt with its cursor at choiceNum, the status page with the
            // player's stats, or the main list with the cursor at one of three fixed spots.
            if(menu)
            {
                if (choice)
                {
                    spriteBatch.Draw(textures[96], new Rectangle(295, 200, 210, 200), Color.White);
                    if (choiceNum == 0)
                        spriteBatch.Draw(textures[14], new Rectangle(357, 261, 41, 34), Color.White);
                    else if (choiceNum == 1)
                        spriteBatch.Draw(textures[14], new Rectangle(443, 261, 41, 34), Color.White);
                }
                else if (PLAYERSTATUS)
                {
                    spriteBatch.Draw(textures[97], new Rectangle(100, 70, 600, 381), Color.White);
                    spriteBatch.DrawString(MC.Font2, "LVL: " + player.Lvl.ToString(), new Vector2(139, 187), Color.White);
                    spriteBatch.DrawString(MC.Font2, player.EXP.ToString() + " exp", new Vector2(139, 250), Color.White);
                    spriteBatch.DrawString(MC.Font2, "HP: " + player.Health.ToString() + "/" + player.MaxHealth.ToString(), new Vector2(530, 250), Color.White);
                    spriteBatch.DrawString(MC.Font2, "CP: "+ player.CardPower.ToString() + "/" + player.MaxCardPower.ToString(), new Vector2(530, 314), Color.White);
                    spriteBatch.DrawString(MC.Font2, "Zen: " + player.Zen.ToString(), new Vector2(300, 398), Color.White);
                }
                else
                {
                    spriteBatch.Draw(textures[95], new Rectangle(295, 200, 210, 200), Color.White);
                    if (menuNUM == 0)
                        spriteBatch.Draw(textures[14], new Rectangle(412, 263, 41, 34), Color.White);
                    else if (menuNUM == 1)
                        spriteBatch.Draw(textures[14], new Rectangle(400, 300, 41, 34), Color.White);
                    else if (menuNUM == 2)
                        spriteBatch.Draw(textures[14], new Rectangle(370, 335, 41, 34), Color.White);
                }           
            }
            // Full-screen fade with every color channel set to transitionColor: invisible at 0 and
            // fully drawn at 255, which covers the dimension flip.
            spriteBatch.Draw(textures[32], new Rectangle(0, 0, 1000, 800), new Color(transitionColor, transitionColor, transitionColor, transitionColor));
            // Card-name panel for fieldCard, faded by cardNameExit. It shows only while that value
            // is strictly between 0 and 255, the same range in which Update runs the fade.
            if (cardNameExit != 255 && cardNameExit != 0)
            {
                spriteBatch.DrawString(MC.Font, MC.FindCard(fieldCard).Name, new Vector2(342, 180), new Color(255, 255, 255, cardNameExit));
                spriteBatch.Draw(textures[0], new Rectangle(342, 221, 115, 158), new Color(cardNameExit, cardNameExit, cardNameExit, cardNameExit));
                spriteBatch.Draw(MC.FindCard(fieldCard).CardTex, new Rectangle(374, 250, 50, 50), new Color(cardNameExit, cardNameExit, cardNameExit, cardNameExit));
                spriteBatch.DrawString(MC.Font2, "POW: " + MC.FindCard(fieldCard).Atk, new Vector2(362, 301), new Color(255, 255, 255, cardNameExit));
                spriteBatch.DrawString(MC.Font2, "TAX: " + MC.FindCard(fieldCard).Tax, new Vector2(362, 328), new Color(255, 255, 255, cardNameExit));
            }
            if(showAfterBattle)
            {
                // Pages 0 and 1 show their own lines and any later value shows the last lines; the
                // panel disappears once showAfterint reaches 3.
                spriteBatch.Draw(textures[80], new Rectangle(100, 177, 600, 381), Color.White);
                if (showAfterint == 0)
                {
                    spriteBatch.DrawString(MC.Font, "Hey Rik! You just won your first battle.", new Vector2(115, 433), Color.White);
                    spriteBatch.DrawString(MC.Font, "Come see me so you can level up. You can", new Vector2(115, 461), Color.White);
                    spriteBatch.DrawString(MC.Font, "only hold 100 Exp.", new Vector2(115, 489), Color.White);
                }
                else if (showAfterint == 1)
                {
                    spriteBatch.DrawString(MC.Font, "To leave an area you can either go back", new Vector2(115, 433), Color.White);
                    spriteBatch.DrawString(MC.Font, "the way you came or continue on until", new Vector2(115, 461), Color.White);
                    spriteBatch.DrawString(MC.Font, "the end is reached. When you leave an area", new Vector2(115, 489), Color.White);
                }
                else
                {
                    spriteBatch.DrawString(MC.Font, "your HP and CP are recoverd. I'd suggest you", new Vector2(115, 433), Color.White);
                    spriteBatch.DrawString(MC.Font, "train and build your deck before you try and", new Vector2(115, 461), Color.White);
                    spriteBatch.DrawString(MC.Font, "reach the end.", new Vector2(115, 489), Color.White);
                }
            }
            // The first-play image waits for run-in to finish, matching controller, which ignores
            // Start until then.
            if(playingFirstTime && !character.RunIn)
                spriteBatch.Draw(textures[104], new Rectangle(245, 200, 310, 101), Color.White);
        }
    }
}
