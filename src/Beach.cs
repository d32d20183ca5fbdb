/*
 * Runs one side-scrolling beach level on top of the Meadow base class. The constructor lays out
 * the water strips and the background tile rows, and BuildLevel fills the block, gate, key and
 * card lists the first time Update finds doThisOnce false. Every later play frame moves each world
 * object by the change in the character's MapPosition. When a block stops the character, Update
 * puts that position and every object already moved this frame back to their start-of-frame
 * values. Touching a gate block after picking up the key starts removeBlockTime, which deletes the
 * gate one sprite at a time. WaterUpdate sweeps three water strips every frame, and Draw picks one
 * of two views of the level from the inherited dimension flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    /// Uses Meadow's shared state (character, blocks, otherBlocks, cardS, bossSpirit, groundRect,
    /// and the transition and menu fields) and overrides Update, BuildLevel and Draw. The fields
    /// below belong to this level only.
    /// </summary>
    class Beach : Meadow
    {
        /// <summary>
        /// Created in BuildLevel. Within one Update call, the game branch reads it only after
        /// BuildLevel has run.
        /// </summary>
        Sprite key;
        /// <summary>
        /// Gate sprites, solid in both dimension modes. removeBlockTime always removes index 0, so
        /// the list order is also the removal order.
        /// </summary>
        List<Sprite> removeSprites = new List<Sprite>();
        /// <summary>
        /// Set once the body box touches the key. It hides the key in Draw and lets gate contact
        /// start removal. Nothing in this class clears it.
        /// </summary>
        bool gotKey = false;
        /// <summary>
        /// True while the gate is being taken apart. Gate contact with the key in hand sets it, and
        /// removeBlockTime clears it when removeSprites is empty.
        /// </summary>
        bool removeBlocks = false;
        /// <summary>
        /// Frame counter for removeBlockTime. It climbs from 0 to 8 between removals.
        /// </summary>
        int removeTimer = 0;
        /// <summary>
        /// Three water strips. WaterUpdate moves their X; their Y follows the vertical scroll, the
        /// falls and the landing corrections in Update.
        /// </summary>
        Rectangle[] waterRects = new Rectangle[3];
        /// <summary>
        /// Direction of each strip: true means the strip is moving left.
        /// </summary>
        bool[] waterLeft = new bool[3];

        /// <summary>
        /// Passes every argument to Meadow, then sets up the water, a character that runs in, and
        /// the tile grid for the dimension view. The level objects themselves are created in
        /// BuildLevel, not here.
        /// </summary>
        public Beach(Texture2D[] textures, PlayerIndex index, Player player, MonsterCards MC,
            bool item, SoundBank soundBank, bool playingFirstTime)
            : base(textures, index, player, MC, item, soundBank, playingFirstTime)
        {
            // Every strip starts at X -20 with a width of 1984. Only their vertical positions
            // differ (412, 386, 368).
            waterRects[0] = new Rectangle(-20, 412, 1984, 188);
            waterRects[1] = new Rectangle(-20, 386, 1984, 188);
            waterRects[2] = new Rectangle(-20, 368, 1984, 188);

            // With false, the first WaterUpdate moves strip 0 to -15, strip 1 to -14 and strip 2
            // to -15. Each of these is past -20, so every strip flips to moving left at once.
            waterLeft[0] = false;
            waterLeft[1] = false;
            waterLeft[2] = false;

            // Assigned here again, after the base constructor has received the same values.
            this.index = index;
            this.textures = textures;
           
            //Load up items in game
            character = new Character(textures, new Vector2(-102, 350), index, -4000, soundBank);
            // While RunIn is true, Update runs the entrance branch (title slide plus
            // character.Update) and skips collisions and scrolling. The character starts off
            // screen at X -102.
            character.RunIn = true;

           
            //Left
            left[0] = false;
            left[1] = false;
            left[2] = false;
            left[3] = false;
            left[4] = false;

            //Rects!
            rects[0] = new Rectangle(0, 0, 1280, 50);
            // Five rows of three 1280-wide tiles make a grid 3840 px across. Draw repeats the rows
            // 250 px lower, and repeats the first two rows 500 px lower, which covers Y 0 to 600.
            rects[1] = new Rectangle(1280, 0, 1280, 50);
            rects[2] = new Rectangle(2560, 0, 1280, 50);

            rects2[0] = new Rectangle(0, 50, 1280, 50);
            rects2[1] = new Rectangle(1280, 50, 1280, 50);
            rects2[2] = new Rectangle(2560, 50, 1280, 50);

            rects3[0] = new Rectangle(0, 100, 1280, 50);
            rects3[1] = new Rectangle(1280, 100, 1280, 50);
            rects3[2] = new Rectangle(2560, 100, 1280, 50);

            rects4[0] = new Rectangle(0, 150, 1280, 50);
            rects4[1] = new Rectangle(1280, 150, 1280, 50);
            rects4[2] = new Rectangle(2560, 150, 1280, 50);

            rects5[0] = new Rectangle(0, 200, 1280, 50);
            rects5[1] = new Rectangle(1280, 200, 1280, 50);
            rects5[2] = new Rectangle(2560, 200, 1280, 50);
        }

        /// <summary>
        /// Each frame runs the water and gate timers first, then the one-time build and the
        /// dimension check. After that exactly one branch runs: transition, entrance, card-name
        /// fade or normal play. Normal play moves the world by the character's movement, undoes
        /// that move on any block hit, then applies gravity by lifting the world.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // BattleCount before this frame's character.Update. A sideways block hit writes this
            // value back, which cancels any change made during a move that was blocked.
            int cardCheck = character.BattleCount;

            // Runs in every state, including transitions, the entrance and the menu, so the water
            // never stops.
            WaterUpdate();

            // Runs before BuildLevel, but removeBlocks can only become true during play, which
            // comes after the build.
            if (removeBlocks)
                removeBlockTime();

            //Build level if needed first!
            if (!doThisOnce)
                BuildLevel();

            //Dimension Update
            dimensionUpdate();

            //If a transition has happened
            if (transitionGoing || transitionColor != 0)
            {
                // Runs up to four transition steps per Update. Each extra call checks the
                // condition again, so no step runs after the transition ends within the same
                // frame.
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

            //Characters entrance
            else if (character.RunIn)
            {
                // The title slides right 5 px a frame until it passes 50, waits out delayTimer,
                // then slides left until it is at or below -231. It is 137 px wide, so at -231 it
                // is fully off screen.
                if (titleX > -231)
                {
                    if (titleIn)
                    {
                        titleX += 5;
                        if (titleX > 50)
                            titleIn = false;
                    }

                    else if (delayTimer != 0) delayTimer--;

                    else titleX -= 5;
                }

                // Only the character moves during the entrance; no world object is moved to match
                // MapPosition here.
                character.Update(gameTime, dimension);
            }

            else if (cardNameExit != 255 && cardNameExit != 0)//Card Nam check!
            {
                // A collected card sets cardNameExit to 254. It then drops by 1 per frame down to
                // 200, and by 5 per frame from there to 0, giving 54 + 40 = 94 frames. Reaching 0
                // ends this branch and play resumes.
                if (cardNameExit < 201)
                    cardNameExit -= 5;

                else cardNameExit--;
            }


            //Game stuff!
            else
            {

                //Checks if xbox button has been pressed
                if (Guide.IsVisible)
                    menu = true;

                //Check Boss Battle!
                Rectangle playerRect, spirit;
                // Touching the spirit marks it defeated at once and sets inBattle. After that this
                // check no longer runs.
                if (!bossSpirit.Defeated)
                {
                    // Player hitbox: 58 px wide, starting 30 px into the sprite, with the full
                    // texture height.
                    playerRect = new Rectangle((int)character.X + 30, (int)character.Y,
                   58, character.Texture.Height);
                    // The spirit's hitbox is a fixed 75x75 square at its position.
                    spirit = new Rectangle((int)bossSpirit.X, (int)bossSpirit.Y, 75, 75);

                    if (spirit.Intersects(playerRect))
                    {
                        bossSpirit.Defeated = true;
                        inBattle = true;
                    }
                }

                // Collect animation for the first card: each frame it fades by 5 and rises 4 px
                // while spinning. Starting from 255 it reaches exactly 0 after 51 frames, because
                // the steps of 5 land on 0.
                if (cardRemove)
                {
                    cardColor -= 5;
                    cardS[0].Y -= 4;
                    cardS[0].Rotation += .2f;

                    if (cardColor == 0)
                    {
                        // Moving cardNameExit from 255 to 254 starts the name-display branch,
                        // which pauses play until the value reaches 0.
                        cardNameExit--;
                        // Index 0 is the only card animated and removed, whichever card was
                        // touched. BuildLevel places at most one card.
                        cardS.RemoveAt(0);
                        cardRemove = false;
                        // Adds the card chosen at pickup (fieldCard) to the player's box.
                        player.BoxCards.Add(MC.FindCard(fieldCard));
                    }
                }

                //Title Manage
                if (titleX > -231)
                {
                    // The same title slide as in the entrance, continued during play.
                    if (titleIn)
                    {
                        titleX += 5;
                        if (titleX > 50)
                            titleIn = false;
                    }

                    else if (delayTimer != 0) delayTimer--;

                    else titleX -= 5;
                }

                //Before controller give reference point for character!
                controller();

                // Start-of-frame positions. Every correction below restores from these. An object
                // at X moves to X - (prev - current): if MapPosition.X goes from 100 to 96, the
                // object moves 4 px left.
                Vector2 prevCharPos = character.Position;
                Vector2 prevCharMap = character.MapPosition;
                // Kept apart because the key is set straight back to this position instead of
                // being moved back by the delta.
                Vector2 prevKey = key.Position;

                //Only update if not cutting off source!
                if (!menu)
                    character.Update(gameTime, dimension);

                // Makes the BattleCount write-back happen only on the first sideways hit of the
                // frame.
                bool onGround = false;

                //Character collision
                Rectangle player1 = new Rectangle((int)character.X + 30, (int)character.Y,
                    58, character.Texture.Height);

                //Check collisions with cards and collect cards
                if (dimension)
                {
                    //Check card collisions
                    for (int x = 0; x < cardS.Count; x++)
                    {
                        // Card hitbox is a fixed 57x59. Cards can only be collected while
                        // dimension is true.
                        Rectangle card = new Rectangle((int)cardS[x].X, (int)cardS[x].Y, 57, 59);

                        if (player1.Intersects(card))
                        {
                            // cardRemove stays true while the overlap lasts. On later frames
                            // cardColor is below 255, so the sound and the random pick do not
                            // repeat.
                            cardRemove = true;

                            if (cardColor == 255)
                            {
                                soundBank.PlayCue("collectCard");
                                // Next excludes its upper bound, so any index from 0 to Count - 1
                                // can be picked.
                                fieldCard = cardNames[rndGen.Next(0, cardNames.Count)];
                            }
                        }
                    }
                }//Card collision check end!

                //Check Key Collision!
                Rectangle rekey;
                if (!gotKey)
                {
                    // Key hitbox is 11x18. Unlike the cards, the key is checked in both dimension
                    // modes.
                    rekey = new Rectangle((int)key.X, (int)key.Y, 11, 18);

                    if (rekey.Intersects(player1))
                    {
                        // The key stays collected and hidden for the rest of the level.
                        gotKey = true;
                        soundBank.PlayCue("collectCard");
                    }
                }


                //Block collision
                bool gnd = false;
                // groundRect follows only the vertical scroll; this class never changes its X.
                groundRect.Y -= (int)(prevCharMap.Y - character.MapPosition.Y);

                //Cards
                for (int x = 0; x < cardS.Count; x++)
                {
                    // Cards follow the scroll on both axes.
                    cardS[x].Position = new Vector2(cardS[x].X - (prevCharMap.X -
                        character.MapPosition.X), cardS[x].Y -
                        (prevCharMap.Y - character.MapPosition.Y));
                }

                for (int x = 0; x < waterRects.Length; x++)
                {
                    // Water follows only the vertical scroll; WaterUpdate owns its horizontal
                    // motion.
                    waterRects[x].Y -= (int)(prevCharMap.Y - character.MapPosition.Y);
                }

                // The spirit follows the scroll on both axes.
                bossSpirit.Position = new Vector2(bossSpirit.X - (prevCharMap.X - character.MapPosition.X),
                bossSpirit.Y - (prevCharMap.Y - character.MapPosition.Y));

                // The key moves with the scroll; prevKey holds its position from before this move.
                key.Y -= (prevCharMap.Y - character.MapPosition.Y);
                key.X -= (prevCharMap.X - character.MapPosition.X);
                key.Update(gameTime);

                // Each gate sprite is moved and then tested right away. A hit restores
                // MapPosition, so later gate sprites and all later lists see a zero delta on that
                // axis. This is why the undo loops only go back over indices 0..x.
                for (int x = 0; x < removeSprites.Count; x++)
                {
                    //Update removeSprites!

                    removeSprites[x].Position = new Vector2(removeSprites[x].Position.X - (prevCharMap.X - character.MapPosition.X),
                removeSprites[x].Position.Y - (prevCharMap.Y - character.MapPosition.Y));
                    removeSprites[x].Update(gameTime);

                    // Feet strip: a 58x10 box from the sprite's last pixel row to 9 px below it.
                    player1 = new Rectangle((int)character.X + 30, (int)character.Y + character.Texture.Height - 1,
                  58, 10);

                    // Full block box, used for sideways hits.
                    Rectangle bottomRect = new Rectangle((int)removeSprites[x].X, (int)removeSprites[x].Y,
                        removeSprites[x].Texture.Width, removeSprites[x].Texture.Height);

                    // Landing zone: the block's top, inset 5 px on each side and 33 px shorter
                    // than the texture.
                    Rectangle middleRect = new Rectangle(((int)removeSprites[x].X) + 5, (int)removeSprites[x].Y,
                       removeSprites[x].Texture.Width - 10, removeSprites[x].Texture.Height - 33);

                    // && binds tighter than ||, so this reads (hit && fall) || (hit && !Jump). A
                    // rising jump passes up through the landing zone without landing.
                    if (middleRect.Intersects(player1) && character.fall || middleRect.Intersects(player1) && !character.Jump)
                    {
                        // Standing on a gate sprite while holding the key starts its removal.
                        if (gotKey)
                            removeBlocks = true;

                        // Undoes the vertical move for this sprite and the ones before it only.
                        // Later sprites are moved after MapPositionY is restored, so they get a
                        // zero delta.
                        for (int i = x; i > -1; i--)
                        {
                            removeSprites[i].Y += (prevCharMap.Y - character.MapPosition.Y);
                            removeSprites[i].Update(gameTime);
                        }

                        // The spirit, cards, water, key and ground go back to their pre-move Y,
                        // then the character does, so nothing moves vertically this frame.
                        bossSpirit.Position = bossSpirit.Position + new Vector2(0, prevCharMap.Y - character.MapPosition.Y);

                        for (int i = 0; i < cardS.Count; i++)
                        {
                            cardS[i].Y += (prevCharMap.Y - character.MapPosition.Y);
                        }

                        for (int i = 0; i < waterRects.Length; i++)
                        {
                            waterRects[i].Y += (int)(prevCharMap.Y - character.MapPosition.Y);
                        }

                        key.Y = prevKey.Y;

                        groundRect.Y += (int)(prevCharMap.Y - character.MapPosition.Y);

                        character.Y = prevCharPos.Y;
                        // With MapPositionY restored, every delta worked out later in this frame
                        // is zero on Y.
                        character.MapPositionY = prevCharMap.Y;

                        // Records support, so the fall step below is skipped.
                        gnd = true;
                        key.Update(gameTime);
                    }

                    // When not jumping, the side box is moved 4 px down. A body that overlaps the
                    // block's top by up to 4 px, as when standing on it, then does not count as a
                    // side hit.
                    if (!character.Jump)
                        bottomRect = new Rectangle((int)removeSprites[x].X, (int)removeSprites[x].Y + 4,
                     removeSprites[x].Texture.Width, removeSprites[x].Texture.Height);

                    // Side hits use the full body box again.
                    player1 = new Rectangle((int)character.X + 30, (int)character.Y,
                       58, character.Texture.Height);

                    // Any overlap left after the landing step counts as being blocked sideways,
                    // and the X move is undone the same way the Y move was.
                    if (bottomRect.Intersects(player1))
                    {
                        if (gotKey)
                            removeBlocks = true;

                        for (int i = x; i > -1; i--)
                        {
                            // Undoes X for gate sprites 0..x only, for the same reason as the Y
                            // undo.
                            removeSprites[i].X += (prevCharMap.X - character.MapPosition.X);
                            removeSprites[i].Update(gameTime);
                        }

                        bossSpirit.Position = bossSpirit.Position + new Vector2(prevCharMap.X - character.MapPosition.X,
                            0);

                        for (int i = 0; i < cardS.Count; i++)
                        {
                            cardS[i].X += (prevCharMap.X - character.MapPosition.X);
                        }

                        // Character, key and MapPositionX go back to their start-of-frame X, so
                        // later X deltas this frame are zero.
                        character.X = prevCharPos.X;
                        key.X = prevKey.X;
                        character.MapPositionX = prevCharMap.X;


                        key.Update(gameTime);



                        // The first sideways hit of the frame writes back the BattleCount read at
                        // the top of Update.
                        if (!onGround)
                        {
                            onGround = true;
                            character.BattleCount = cardCheck;

                        }
                    }
                }

                // Fixed obstacles are moved and tested after every gate sprite has moved, so their
                // undo also reverts the whole gate list.
                for (int x = 0; x < otherBlocks.Count; x++)
                {
                    otherBlocks[x].Position = new Vector2(otherBlocks[x].Position.X - (prevCharMap.X -
                      character.MapPosition.X), otherBlocks[x].Position.Y -
                      (prevCharMap.Y - character.MapPosition.Y));
                    otherBlocks[x].Update(gameTime);


                    Rectangle bottomRect = new Rectangle((int)otherBlocks[x].X, (int)otherBlocks[x].Y,
                        otherBlocks[x].Texture.Width, otherBlocks[x].Texture.Height);

                    Rectangle middleRect = new Rectangle(((int)otherBlocks[x].X) + 5, (int)otherBlocks[x].Y,
                       otherBlocks[x].Texture.Width - 10, otherBlocks[x].Texture.Height - 33);

                    // Landing uses the feet strip, as on the gate blocks, so a block the body meets
                    // from below or from the side is not stood on.
                    player1 = new Rectangle((int)character.X + 30, (int)character.Y + character.Texture.Height - 1,
                        58, 10);

                    // Same landing rule as the gate sprites, without the key check.
                    if (middleRect.Intersects(player1) && character.fall || middleRect.Intersects(player1) && !character.Jump)
                    {
                        // Indices after x have not moved yet this frame; earlier ones and all gate
                        // sprites have.
                        for (int i = x; i > -1; i--)
                        {
                            otherBlocks[i].Y += (prevCharMap.Y - character.MapPosition.Y);
                            otherBlocks[i].Update(gameTime);
                        }

                        for (int i = 0; i < removeSprites.Count; i++)
                        {
                            removeSprites[i].Y += (prevCharMap.Y - character.MapPosition.Y);
                            removeSprites[i].Update(gameTime);
                        }

                        bossSpirit.Position = bossSpirit.Position + new Vector2(0, prevCharMap.Y - character.MapPosition.Y);

                        for (int i = 0; i < cardS.Count; i++)
                        {
                            cardS[i].Y += (prevCharMap.Y - character.MapPosition.Y);
                        }

                        for (int i = 0; i < waterRects.Length; i++)
                        {
                            waterRects[i].Y += (int)(prevCharMap.Y - character.MapPosition.Y);
                        }

                        key.Y = prevKey.Y;

                        groundRect.Y += (int)(prevCharMap.Y - character.MapPosition.Y);

                        character.Y = prevCharPos.Y;
                        character.MapPositionY = prevCharMap.Y;

                        gnd = true;
                        key.Update(gameTime);
                    }

                    if (!character.Jump)
                        bottomRect = new Rectangle((int)otherBlocks[x].X, (int)otherBlocks[x].Y + 4,
                        otherBlocks[x].Texture.Width, otherBlocks[x].Texture.Height);

                    player1 = new Rectangle((int)character.X + 30, (int)character.Y,
                        58, character.Texture.Height);

                    // Side hit, handled like a gate side hit but without the key check.
                    if (bottomRect.Intersects(player1))
                    {

                        for (int i = x; i > -1; i--)
                        {
                            otherBlocks[i].X += (prevCharMap.X - character.MapPosition.X);
                            otherBlocks[i].Update(gameTime);

                        }

                        for (int i = 0; i < removeSprites.Count; i++)
                        {
                            removeSprites[i].X += (prevCharMap.X - character.MapPosition.X);
                            removeSprites[i].Update(gameTime);
                        }

                        bossSpirit.Position = bossSpirit.Position + new Vector2(prevCharMap.X - character.MapPosition.X,
                            0);

                        for (int i = 0; i < cardS.Count; i++)
                        {
                            cardS[i].X += (prevCharMap.X - character.MapPosition.X);
                        }

                        character.X = prevCharPos.X;
                        character.MapPositionX = prevCharMap.X;
                        key.X = prevKey.X;

                        // Writes back the start-of-frame BattleCount if no earlier side hit did.
                        if (!onGround)
                        {
                            onGround = true;
                            character.BattleCount = cardCheck;

                        }


                        key.Update(gameTime);
                    }
                }

                // When dimension is false the blocks loop never reassigns player1, so the fall
                // check uses this body box.
                player1 = new Rectangle((int)character.X + 30, (int)character.Y,
                    58, character.Texture.Height);

                // Main terrain. It moves with the scroll in both modes so it stays lined up, but
                // it is solid only while dimension is true.
                for (int x = 0; x < blocks.Count; x++)
                {
                    blocks[x].Position = new Vector2(blocks[x].Position.X - (prevCharMap.X -
                        character.MapPosition.X), blocks[x].Position.Y -
                        (prevCharMap.Y - character.MapPosition.Y));
                    blocks[x].Update(gameTime);

                    if (dimension)
                    {
                        Rectangle bottomRect = new Rectangle((int)blocks[x].X, (int)blocks[x].Y,
                            blocks[x].Texture.Width, blocks[x].Texture.Height);

                        Rectangle middleRect = new Rectangle(((int)blocks[x].X) + 5, (int)blocks[x].Y,
                           blocks[x].Texture.Width - 10, blocks[x].Texture.Height - 33);

                        // These blocks use a 20 px strip inside the bottom of the body, not the 10
                        // px strip below it, so they catch the feet slightly higher.
                        player1 = new Rectangle((int)character.X + 30, (int)character.Y + character.Texture.Height - 20,
                        58, 20);

                        if (middleRect.Intersects(player1) && character.fall || middleRect.Intersects(player1) && !character.Jump)
                        {
                            // Undo covers blocks 0..x plus all of otherBlocks and removeSprites,
                            // which have already moved this frame.
                            for (int i = x; i > -1; i--)
                            {
                                blocks[i].Y += (prevCharMap.Y - character.MapPosition.Y);
                                blocks[i].Update(gameTime);

                            }

                            for (int i = 0; i < otherBlocks.Count; i++)
                            {
                                otherBlocks[i].Y += (prevCharMap.Y - character.MapPosition.Y);
                                otherBlocks[i].Update(gameTime);
                            }

                            for (int i = 0; i < removeSprites.Count; i++)
                            {
                                removeSprites[i].Y += (prevCharMap.Y - character.MapPosition.Y);
                                removeSprites[i].Update(gameTime);
                            }

                            for (int i = 0; i < waterRects.Length; i++)
                            {
                                waterRects[i].Y += (int)(prevCharMap.Y - character.MapPosition.Y);
                            }

                            // The spirit, cards, water and ground go back by the same Y delta as
                            // the blocks.
                            bossSpirit.Position = bossSpirit.Position + new Vector2(0, prevCharMap.Y - character.MapPosition.Y);

                            for (int i = 0; i < cardS.Count; i++)
                            {
                                cardS[i].Y += (prevCharMap.Y - character.MapPosition.Y);
                            }

                            groundRect.Y += (int)(prevCharMap.Y - character.MapPosition.Y);

                            character.Y = prevCharPos.Y;
                            character.MapPositionY = prevCharMap.Y;

                            gnd = true;
                            key.Y = prevKey.Y;
                            key.Update(gameTime);
                        }

                        // The body box used for the side test and, after the loop, for the fall
                        // check.
                        player1 = new Rectangle((int)character.X + 30, (int)character.Y,
                        58, character.Texture.Height);

                        if (!character.Jump)
                            bottomRect = new Rectangle((int)blocks[x].X, (int)blocks[x].Y + 4,
                            blocks[x].Texture.Width, blocks[x].Texture.Height);

                        // Side hit on terrain. It also reverts X for every gate sprite and
                        // obstacle.
                        if (bottomRect.Intersects(player1))
                        {
                            for (int i = x; i > -1; i--)
                            {
                                blocks[i].X += (prevCharMap.X - character.MapPosition.X);
                                blocks[i].Update(gameTime);

                            }

                            for (int i = 0; i < removeSprites.Count; i++)
                            {
                                removeSprites[i].X += (prevCharMap.X - character.MapPosition.X);
                                removeSprites[i].Update(gameTime);
                            }

                            for (int i = 0; i < otherBlocks.Count; i++)
                            {
                                otherBlocks[i].X += (prevCharMap.X - character.MapPosition.X);
                                otherBlocks[i].Update(gameTime);
                            }

                            bossSpirit.Position = bossSpirit.Position + new Vector2(prevCharMap.X - character.MapPosition.X,
                                0);

                            for (int i = 0; i < cardS.Count; i++)
                            {
                                cardS[i].X += (prevCharMap.X - character.MapPosition.X);
                            }

                            character.X = prevCharPos.X;
                            character.MapPositionX = prevCharMap.X;
                            key.X = prevKey.X;

                            // The first sideways hit of the frame writes back the start-of-frame
                            // BattleCount.
                            if (!onGround)
                            {
                                onGround = true;
                                character.BattleCount = cardCheck;
                            }

                            key.Update(gameTime);

                        }



                    }

                }


                //Fall when nothing is below
                if (!player1.Intersects(groundRect) && gnd == false && !character.Leave)
                {
                    // Gravity moves the world, not the character. Every object, the ground, the
                    // water and MapPosition rise 4 px per frame while the body misses groundRect,
                    // no block gave support, and the character is not leaving. character.Y itself
                    // does not change.
                    key.Position -= new Vector2(0, 4);
                    key.Update(gameTime);

                    for (int i = 0; i < blocks.Count; i++)
                    {
                        blocks[i].Position -= new Vector2(0, 4);
                        blocks[i].Update(gameTime);
                    }

                    for (int i = 0; i < otherBlocks.Count; i++)
                    {
                        otherBlocks[i].Position -= new Vector2(0, 4);
                        otherBlocks[i].Update(gameTime);
                    }

                    for (int i = 0; i < removeSprites.Count; i++)
                    {
                        removeSprites[i].Position -= new Vector2(0, 4);
                        removeSprites[i].Update(gameTime);
                    }

                    bossSpirit.Position -= new Vector2(0, 4);

                    for (int i = 0; i < cardS.Count; i++)
                    {
                        cardS[i].Position -= new Vector2(0, 4);
                    }

                    // Lowering MapPosition by 4 keeps it in step with the lifted objects for the
                    // next frame's deltas.
                    character.MapPosition -= new Vector2(0, 4);

                    groundRect.Y -= 4;

                    for (int i = 0; i < waterRects.Length; i++)
                    {
                        waterRects[i].Y -= 4;
                    }

                    // Cleared while airborne so the landing cue plays on the next grounded frame.
                    onGroundPrev = false;
                }

                else if (!character.Leave)
                {
                    // Plays "land" once each time the character goes from airborne to grounded.
                    if (!onGroundPrev)
                    {
                        soundBank.PlayCue("land");
                        onGroundPrev = true;

                    }
                    // Cleared on every grounded frame.
                    character.fall = false;
                }

                // Cards and the spirit are updated once, after all position corrections.
                for (int x = 0; x < cardS.Count; x++)
                {
                    cardS[x].Update(gameTime);
                }

                // The spirit is updated here even after it is defeated; only its drawing stops.
                bossSpirit.Update(gameTime);
            }


        }

        /// <summary>
        /// Positions are screen pixels at the time of the build; Update moves the objects after
        /// that. doThisOnce is set first, so the build runs once. The inherited lists are added to,
        /// not cleared.
        /// </summary>
        public override void BuildLevel()
        {
            doThisOnce = true;
            // The spirit is placed at X 4600 and keeps its current Y.
            bossSpirit.Position = new Vector2(4600, bossSpirit.Position.Y);
            // Key sprite at (535, 273).
            key = new Sprite(textures[40], new Vector2(535, 273));

            // Gate stack at X 1866 (2084 - 218), added from the bottom up. removeBlockTime's
            // RemoveAt(0) therefore removes the sprite at 463 first and works upward.
            removeSprites.Add(new Sprite(textures[68], new Vector2(2084 - 218, 463)));
            removeSprites.Add(new Sprite(textures[68], new Vector2(2084 - 218, 429)));
            removeSprites.Add(new Sprite(textures[68], new Vector2(2084 - 218, 395)));

            // Uses the key's texture and sits in the middle of the stack. As part of removeSprites
            // it collides and is removed like a gate sprite, fourth in order.
            removeSprites.Add(new Sprite(textures[40], new Vector2(2084 - 201, 401)));

            removeSprites.Add(new Sprite(textures[68], new Vector2(2084 - 218, 359)));
            removeSprites.Add(new Sprite(textures[68], new Vector2(2084 - 218, 325)));

            // Two standalone obstacles with their own textures, solid in both dimension modes.
            otherBlocks.Add(new Sprite(textures[67], new Vector2(449, 245 + 62)));
            otherBlocks.Add(new Sprite(textures[75], new Vector2(3241, 225 + 160)));

            // Duplicate names give a weighted draw: OctaG 3 in 9, Blob 2 in 9, and each of the
            // others 1 in 9.
            cardNames.Add("Blob");
            cardNames.Add("OctaG");
            cardNames.Add("OctaB");
            cardNames.Add("Shock");
            cardNames.Add("Blud");
            cardNames.Add("Storm");
            cardNames.Add("OctaG");
            cardNames.Add("Blob");
            cardNames.Add("OctaG");

            //blocks Steps of 34
            //LONG
            blocks.Add(new Sprite(textures[68], new Vector2(-2066 + 2084, 359)));
            // Column X values are written as offset + 2084. Columns sit 44 px apart: -2066 + 2084
            // = 18, and -2066 + 2128 = 62.
            blocks.Add(new Sprite(textures[68], new Vector2(-2066 + 2084, 393)));
            blocks.Add(new Sprite(textures[68], new Vector2(-2066 + 2084, 429)));
            blocks.Add(new Sprite(textures[68], new Vector2(-2066 + 2084, 463)));

            blocks.Add(new Sprite(textures[68], new Vector2(-2066 + 2128, 359)));
            blocks.Add(new Sprite(textures[68], new Vector2(-2066 + 2128, 393)));
            blocks.Add(new Sprite(textures[68], new Vector2(-2066 + 2128, 429)));
            blocks.Add(new Sprite(textures[68], new Vector2(-2066 + 2128, 463)));



            //MEDIUM
            blocks.Add(new Sprite(textures[68], new Vector2(-2066 + 2172, 429)));
            blocks.Add(new Sprite(textures[68], new Vector2(-2066 + 2172, 463)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1934 + 2084, 429)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1934 + 2084, 463)));


            //LONG 3
            blocks.Add(new Sprite(textures[68], new Vector2(-1890 + 2084, 359)));
            // Another four-high column, at X 194.
            blocks.Add(new Sprite(textures[68], new Vector2(-1890 + 2084, 393)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1890 + 2084, 429)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1890 + 2084, 463)));


            //ROW 1
            blocks.Add(new Sprite(textures[68], new Vector2(-1846 + 2084, 291)));
            // Two six-high columns at X 238 and 282, topped at Y 291.
            blocks.Add(new Sprite(textures[68], new Vector2(-1846 + 2084, 325)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1846 + 2084, 359)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1846 + 2084, 393)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1846 + 2084, 429)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1846 + 2084, 463)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1802 + 2084, 291)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1802 + 2084, 325)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1802 + 2084, 359)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1802 + 2084, 393)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1802 + 2084, 429)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1802 + 2084, 463)));
            //ROW 2


            blocks.Add(new Sprite(textures[68], new Vector2(-1758 + 2084, 223)));
            // Two eight-high columns at X 326 and 370, topped at Y 223.
            blocks.Add(new Sprite(textures[68], new Vector2(-1758 + 2084, 257)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1758 + 2084, 291)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1758 + 2084, 325)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1758 + 2084, 359)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1758 + 2084, 393)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1758 + 2084, 429)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1758 + 2084, 463)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1714 + 2084, 223)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1714 + 2084, 257)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1714 + 2084, 291)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1714 + 2084, 325)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1714 + 2084, 359)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1714 + 2084, 393)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1714 + 2084, 429)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1714 + 2084, 463)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1670 + 2084, 189)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1670 + 2084, 223)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1670 + 2084, 257)));

            //ROW 3
            blocks.Add(new Sprite(textures[68], new Vector2(-1626 + 2084, 119)));
            // A stack at X 458 from Y 257 up to 119, then a single row at Y 119 running right to X
            // 986.
            blocks.Add(new Sprite(textures[68], new Vector2(-1626 + 2084, 155)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1626 + 2084, 189)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1626 + 2084, 223)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1626 + 2084, 257)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1582 + 2084, 119)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1538 + 2084, 119)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1494 + 2084, 119)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1450 + 2084, 119)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1406 + 2084, 119)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1362 + 2084, 119)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1318 + 2084, 119)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1274 + 2084, 119)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1230 + 2084, 119)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1186 + 2084, 119)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1142 + 2084, 119)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1098 + 2084, 119)));

            // Rising staircase of block pairs 44 px apart, each pair 25 to 27 px higher than the
            // one before (463, 437, 412, 385, 359, 334). Three single steps follow, each 61 px
            // higher (273, 212, 151).
            blocks.Add(new Sprite(textures[68], new Vector2(-1383 + 2084, 463)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1339 + 2084, 463)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1295 + 2084, 437)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1251 + 2084, 437)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1207 + 2084, 412)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1163 + 2084, 412)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1119 + 2084, 385)));
            blocks.Add(new Sprite(textures[68], new Vector2(-1075 + 2084, 385)));

            blocks.Add(new Sprite(textures[68], new Vector2(-1031 + 2084, 359)));
            blocks.Add(new Sprite(textures[68], new Vector2(-987 + 2084, 359)));

            blocks.Add(new Sprite(textures[68], new Vector2(-943 + 2084, 334)));
            blocks.Add(new Sprite(textures[68], new Vector2(-899 + 2084, 334)));

            blocks.Add(new Sprite(textures[68], new Vector2(-855 + 2084, 273)));
            blocks.Add(new Sprite(textures[68], new Vector2(-811 + 2084, 212)));
            blocks.Add(new Sprite(textures[68], new Vector2(-767 + 2084, 151)));
            blocks.Add(new Sprite(textures[68], new Vector2(-723 + 2084, 151)));

            // Column stacked above the block at X 1361, reaching up to Y -21, partly above the top
            // of the screen.
            blocks.Add(new Sprite(textures[68], new Vector2(-723 + 2084, 117)));
            blocks.Add(new Sprite(textures[68], new Vector2(-723 + 2084, 83)));
            blocks.Add(new Sprite(textures[68], new Vector2(-723 + 2084, 49)));
            blocks.Add(new Sprite(textures[68], new Vector2(-723 + 2084, 13)));
            blocks.Add(new Sprite(textures[68], new Vector2(-723 + 2084, -21)));

            // Three-block ledge at Y 138 starting at X 2124, then single blocks at different
            // heights further right.
            blocks.Add(new Sprite(textures[68], new Vector2(40 + 2084, 138)));
            blocks.Add(new Sprite(textures[68], new Vector2(84 + 2084, 138)));
            blocks.Add(new Sprite(textures[68], new Vector2(128 + 2084, 138)));

            blocks.Add(new Sprite(textures[68], new Vector2(271 + 2084, 183)));
            blocks.Add(new Sprite(textures[68], new Vector2(358 + 2084, 241)));
            blocks.Add(new Sprite(textures[68], new Vector2(438 + 2084, 241 + 50)));

            blocks.Add(new Sprite(textures[68], new Vector2(646 + 2084, 241)));
            blocks.Add(new Sprite(textures[68], new Vector2(1068 + 2084, 293)));

            // Single blocks at X 2921 and 2877 step down to a row at Y 438 and then one at Y 464.
            blocks.Add(new Sprite(textures[68], new Vector2(2084 + 837, 285)));

            blocks.Add(new Sprite(textures[68], new Vector2(2084 + 793, 361)));

            blocks.Add(new Sprite(textures[68], new Vector2(2084 + 749, 438)));
            blocks.Add(new Sprite(textures[68], new Vector2(2084 + 705, 438)));

            blocks.Add(new Sprite(textures[68], new Vector2(2084 + 661, 464)));
            blocks.Add(new Sprite(textures[68], new Vector2(2084 + 617, 464)));
            blocks.Add(new Sprite(textures[68], new Vector2(2084 + 573, 464)));
            blocks.Add(new Sprite(textures[68], new Vector2(2084 + 529, 464)));
            // Five-high column at X 2613 rising from the Y 464 row.
            blocks.Add(new Sprite(textures[68], new Vector2(2084 + 529, 430)));
            blocks.Add(new Sprite(textures[68], new Vector2(2084 + 529, 395)));
            blocks.Add(new Sprite(textures[68], new Vector2(2084 + 529, 361)));
            blocks.Add(new Sprite(textures[68], new Vector2(2084 + 529, 327)));

            // Four-high column at X 3354.
            blocks.Add(new Sprite(textures[68], new Vector2(3154 + 200, 360)));
            blocks.Add(new Sprite(textures[68], new Vector2(3154 + 200, 395)));
            blocks.Add(new Sprite(textures[68], new Vector2(3154 + 200, 429)));
            blocks.Add(new Sprite(textures[68], new Vector2(3154 + 200, 464)));




            // The card is placed only while the player's box holds fewer than 72 cards.
            if (player.BoxCards.Count < 72)
                cardS.Add(new Sprite(textures[43], new Vector2(2228 - 60, 61)));
        }

        /// <summary>
        /// Removes one gate sprite every 8 frames. The timer counts 1 to 8, and on the 8th call the
        /// gate cue plays and index 0 is removed. The six built gate sprites take 48 frames, and
        /// removal stops once the list is empty.
        /// </summary>
        public void removeBlockTime()
        {
            removeTimer++;

            if (removeTimer == 8)
            {
                soundBank.PlayCue("gate");
                removeSprites.RemoveAt(0);
                removeTimer = 0;

                if (removeSprites.Count == 0)
                {
                    removeBlocks = false;
                }
            }
        }

        /// <summary>
        /// Each strip swings between X -20 and about -1964 at its own speeds. Strip 0 moves left 8
        /// / right 5, strip 1 left 3 / right 6, and strip 2 left 5 / right 5 px per frame. A strip
        /// flips only after stepping past a bound. Strip 0, starting from -15, reaches -1967 after
        /// 244 left steps, then -17 after 390 right steps.
        /// </summary>
        public void WaterUpdate()
        {
            if (waterLeft[0])
            {
                waterRects[0].X -= 8;

                if (waterRects[0].X < -1964)
                    waterLeft[0] = false;
            }

            else
            {
                waterRects[0].X += 5;

                if (waterRects[0].X > -20)
                    waterLeft[0] = true;
            }

            if (waterLeft[1])
            {
                waterRects[1].X -= 3;

                if (waterRects[1].X < -1964)
                    waterLeft[1] = false;
            }

            else
            {
                waterRects[1].X += 6;

                if (waterRects[1].X > -20)
                    waterLeft[1] = true;
            }

            if (waterLeft[2])
            {
                waterRects[2].X -= 5;

                if (waterRects[2].X < -1964)
                    waterLeft[2] = false;
            }

            else
            {
                waterRects[2].X += 5;

                if (waterRects[2].X > -20)
                    waterLeft[2] = true;
            }
        }

        /// <summary>
        /// Draws the background, then either the tiled dimension view or the scenic view, then the
        /// spirit, the menu, the transition fade and the collected-card popup. Later items cover
        /// earlier ones.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            //Background
            spriteBatch.Draw(textures[32],
                new Rectangle(0, 0, 800, 600), new Color(0, 160, 208));

            //Blocks

            if (dimension)
            {
                // Draws each of the five rows at offsets 0 and +250, and the first two rows also
                // at +500, for each of the three columns. Update in this class does not move these
                // tile rects.
                for (int i = 0; i < rects.Length; i++)
                {
                    //Base Rectangle
                    spriteBatch.Draw(textures[69], rects[i],
                        Color.White);
                    spriteBatch.Draw(textures[69], rects2[i],
                        Color.White);
                    spriteBatch.Draw(textures[69], rects3[i],
                        Color.White);
                    spriteBatch.Draw(textures[69], rects4[i],
                        Color.White);
                    spriteBatch.Draw(textures[69], rects5[i],
                        Color.White);


                    //Offs
                    spriteBatch.Draw(textures[69], new Rectangle(rects[i].X,
                        rects[i].Y + 250, rects[i].Width, rects[i].Height),
                        Color.White);
                    spriteBatch.Draw(textures[69], new Rectangle(rects2[i].X,
                        rects2[i].Y + 250, rects2[i].Width, rects2[i].Height),
                        Color.White);
                    spriteBatch.Draw(textures[69], new Rectangle(rects3[i].X,
                        rects3[i].Y + 250, rects3[i].Width, rects3[i].Height),
                        Color.White);
                    spriteBatch.Draw(textures[69], new Rectangle(rects4[i].X,
                        rects4[i].Y + 250, rects4[i].Width, rects4[i].Height),
                        Color.White);
                    spriteBatch.Draw(textures[69], new Rectangle(rects5[i].X,
                        rects5[i].Y + 250, rects5[i].Width, rects5[i].Height),
                        Color.White);


                    //Far Offs
                    spriteBatch.Draw(textures[69], new Rectangle(rects[i].X,
                        rects[i].Y + 500, rects[i].Width, rects[i].Height),
                        Color.White);
                    spriteBatch.Draw(textures[69], new Rectangle(rects2[i].X,
                        rects2[i].Y + 500, rects2[i].Width, rects2[i].Height),
                        Color.White);
                }

                // In this view the character is drawn last, over blocks, gates, key, cards and
                // obstacles.
                for (int i = 0; i < blocks.Count; i++)
                {
                    blocks[i].Draw(spriteBatch);
                }

                for (int i = 0; i < removeSprites.Count; i++)
                {
                    removeSprites[i].Draw(spriteBatch);
                }

                // Once collected, the key is no longer drawn.
                if (!gotKey)
                    key.Draw(spriteBatch);

                for (int i = 0; i < cardS.Count; i++) //For cards only
                {
                    // cardColor fills all four channels, so the collect animation fades the card.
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
                // Three 2000x800 panels anchored at MapPosition make a 6000 px backdrop that
                // follows the scroll and the falls.
                spriteBatch.Draw(textures[71], new Rectangle((int)character.MapPosition.X,
                    (int)character.MapPosition.Y, 2000, 800), Color.White);

                spriteBatch.Draw(textures[71], new Rectangle((int)character.MapPosition.X + 2000,
                    (int)character.MapPosition.Y, 2000, 800), Color.White);

                spriteBatch.Draw(textures[71], new Rectangle((int)character.MapPosition.X + 4000,
                    (int)character.MapPosition.Y, 2000, 800), Color.White);

                // Strips are drawn back to front (2, 1, 0), so strip 0, the lowest, ends up on
                // top. Each strip is a pair of textures 1980 px apart. At the leftmost X of -1967
                // the first piece ends at 17 and the second starts at 13, so the 800 px view stays
                // covered.
                for (int i = waterRects.Length - 1; i > -1; i--)
                {
                    spriteBatch.Draw(textures[70], waterRects[i], Color.White);
                    spriteBatch.Draw(textures[73], new Rectangle(waterRects[i].X + 1980,
                        waterRects[i].Y, 1984, 188), Color.White);
                }

                // Foreground panels drawn over the water: one texture for the first 2000 px and
                // another repeated for the next two panels.
                spriteBatch.Draw(textures[72], new Rectangle((int)character.MapPosition.X,
                    (int)character.MapPosition.Y, 2000, 800), Color.White);

                spriteBatch.Draw(textures[76], new Rectangle((int)character.MapPosition.X + 2000,
                    (int)character.MapPosition.Y, 2000, 800), Color.White);

                spriteBatch.Draw(textures[76], new Rectangle((int)character.MapPosition.X + 4000,
                    (int)character.MapPosition.Y, 2000, 800), Color.White);


                // In this view the character is drawn before blocks, gates, key and obstacles, so
                // they cover it.
                character.Draw(spriteBatch);

                // The inherited blockColor tints terrain and obstacles in all four channels; gate
                // sprites are drawn untinted.
                Color blockC = new Color(blockColor, blockColor, blockColor, blockColor);

                for (int i = 0; i < blocks.Count; i++)
                {
                    blocks[i].Draw(spriteBatch, blockC);
                }

                for (int i = 0; i < removeSprites.Count; i++)
                {
                    removeSprites[i].Draw(spriteBatch);
                }

                if (!gotKey && key != null)
                    key.Draw(spriteBatch);

                for (int i = 0; i < otherBlocks.Count; i++)
                {
                    otherBlocks[i].Draw(spriteBatch, blockC);

                }

                // The title appears only in this view, at the X that Update slides.
                spriteBatch.Draw(textures[74],
                    new Rectangle(titleX, 100, 137, 49), Color.White);


            }

            // The spirit is drawn in both views until it is touched.
            if (!bossSpirit.Defeated)
              bossSpirit.Draw(spriteBatch);

            // Three exclusive menu states, checked in order: choice, then player status, then the
            // main menu. Each places the textures[14] cursor from its own index.
            if (menu)
            {
                if (choice)//Choice between fusion and restart
                {
                    spriteBatch.Draw(textures[96],
                        new Rectangle(295, 200, 210, 200), Color.White);

                    // choiceNum 0 or 1 picks the left or right cursor spot; other values show no
                    // cursor.
                    if (choiceNum == 0)
                        spriteBatch.Draw(textures[14],
                            new Rectangle(357, 261, 41, 34), Color.White);

                    else if (choiceNum == 1)
                        spriteBatch.Draw(textures[14],
                            new Rectangle(443, 261, 41, 34), Color.White);
                }

                else if (PLAYERSTATUS)
                {
                    spriteBatch.Draw(textures[97],
                        new Rectangle(100, 70, 600, 381), Color.White);

                    // Stats are joined into text with Font2 at fixed places on the panel.
                    spriteBatch.DrawString(MC.Font2, "LVL: " + player.Lvl, new Vector2(139, 187), Color.White);
                    spriteBatch.DrawString(MC.Font2, player.EXP + " exp", new Vector2(139, 250), Color.White);

                    spriteBatch.DrawString(MC.Font2, "HP: " + player.Health + "/" + player.MaxHealth, new Vector2(530, 250), Color.White);
                    spriteBatch.DrawString(MC.Font2, "CP: " + player.CardPower + "/" + player.MaxCardPower, new Vector2(530, 314), Color.White);

                    spriteBatch.DrawString(MC.Font2, "Zen: " + player.Zen, new Vector2(300, 398), Color.White);

                }

                else
                {
                    spriteBatch.Draw(textures[95],
                        new Rectangle(295, 200, 210, 200), Color.White);

                    // menuNUM 0 to 2 picks one of three cursor spots; other values show no cursor.
                    if (menuNUM == 0)
                        spriteBatch.Draw(textures[14],
                            new Rectangle(412, 263, 41, 34), Color.White);

                    else if (menuNUM == 1)
                        spriteBatch.Draw(textures[14],
                            new Rectangle(400, 300, 41, 34), Color.White);

                    else if (menuNUM == 2)
                        spriteBatch.Draw(textures[14],
                            new Rectangle(370, 335, 41, 34), Color.White);

                }
            }

            //Transition
            spriteBatch.Draw(textures[32],
                new Rectangle(0, 0, 1000, 800), new Color(transitionColor,
                    transitionColor, transitionColor, transitionColor));

            // Same bounds as in Update, so the popup shows while cardNameExit runs from 254 down
            // to 1, fading with it.
            if (cardNameExit != 255 && cardNameExit != 0)
            {
                // FindCard is called again for each element, using the name picked at pickup.
                spriteBatch.DrawString(MC.Font, MC.FindCard(fieldCard).Name,
                 new Vector2(342, 180), new Color(255, 255, 255, cardNameExit));

                spriteBatch.Draw(textures[0], new Rectangle(342, 221, 115, 158),
                    new Color(cardNameExit, cardNameExit, cardNameExit, cardNameExit));

                // The card's own texture drawn inside the frame, with the same fade.
                spriteBatch.Draw(MC.FindCard(fieldCard).CardTex,
                    new Rectangle(374, 250, 50, 50), new Color(cardNameExit, cardNameExit, cardNameExit, cardNameExit));

                spriteBatch.DrawString(MC.Font2, "POW: " + MC.FindCard(fieldCard).Atk,
                new Vector2(362, 301), new Color(255, 255, 255, cardNameExit));


                spriteBatch.DrawString(MC.Font2, "TAX: " + MC.FindCard(fieldCard).Tax,
                    new Vector2(362, 328), new Color(255, 255, 255, cardNameExit));

            }

        }
    }
}
