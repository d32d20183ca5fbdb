/*
 * Runs one side-scrolling mountain level: it builds a fixed layout of block sprites, a key, a
 * collectable card and a removable gate column, then during play shifts every object by the change
 * in the character's map position and undoes that shift when the character runs into something.
 * Update picks one mode per frame in priority order: screen transition, the character's run-in,
 * the opening dialogue and its fade-out, the collected card's name reveal, and otherwise normal
 * play. Normal play checks the menu, boss contact, card and key pickup, collision against three
 * block lists, and then either a fixed 4-pixel fall or a landing. Touching the gate after taking
 * the key makes removeBlockTime drop the gate sprites one at a time, and Draw mirrors all this
 * state, choosing one of two layouts by dimension and layering dialogue, menus and fade overlays
 * on top.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

#endregion

namespace Sample
{
    /// <summary>
    /// Reuses the Meadow base for its shared state (character, block lists, card fields, menu and
    /// transition flags) and replaces the level layout, the per-frame logic and the drawing.
    /// </summary>
    class Mountain:Meadow
    {
        

        /// <summary>
        /// Created in BuildLevel, not the constructor, so Update and Draw rely on BuildLevel having
        /// run before they touch it.
        /// </summary>
        Sprite key;
        /// <summary>
        /// Drawn only while firstTimePlayed is true, so it vanishes at the peak of the leave fade,
        /// when leaveTrans clears that flag.
        /// </summary>
        Sprite enemyChar;
        /// <summary>
        /// Set once on pickup and never cleared in this class; it hides the key and lets any
        /// contact with a gate sprite start the gate removal.
        /// </summary>
        bool gotKey = false;
        /// <summary>
        /// While true, Update calls removeBlockTime every frame; removeBlockTime clears it once
        /// removeSprites is empty.
        /// </summary>
        bool removeBlocks = false;
        /// <summary>
        /// Frame counter for removeBlockTime; it counts to 8 and resets after each removal.
        /// </summary>
        int removeTimer = 0;
        /// <summary>
        /// Shows the dialogue box in Draw; the dialogue branch of Update sets it every frame and
        /// controller clears it when A is pressed.
        /// </summary>
        bool talkingTime = false;
        /// <summary>
        /// The gate column; index 0 is the bottom sprite, so removeBlockTime takes the column away
        /// from the bottom up.
        /// </summary>
        List<Sprite> removeSprites = new List<Sprite>();

        /// <summary>
        /// Sets up the entrance: the character starts off screen to the left with RunIn set, so
        /// Update's run-in branch plays before anything else.
        /// </summary>
        public Mountain(Texture2D[] textures, PlayerIndex index, Player player, MonsterCards MC, bool item, SoundBank soundBank, bool firstTimePlayed, bool playingFirstTime)
            : base(textures, index, player, MC, item, soundBank, playingFirstTime)
        {
            this.index = index;
            // Every sprite and draw call in this class picks its texture by index into this array,
            // and Draw reads up to index 97, so the array needs at least 98 entries.
            this.textures = textures;
            this.firstTimePlayed = firstTimePlayed;
            // This sprite stays at this screen position, because Update never shifts it with the
            // map.
            enemyChar = new Sprite(textures[91], new Vector2(500, 347));
            // At x = -102 the character starts fully off the left edge of the screen.
            character = new Character(textures, new Vector2(-102, 350), index, -5000, soundBank);
            character.RunIn = true;

            left[0] = false;
            left[1] = false;
            left[2] = false;
            left[3] = false;
            left[4] = false;

            // Builds five 50-pixel rows, each split into three 1280-wide tiles spanning x 0 to
            // 3840, which covers y 0 to 250. Draw repeats all five rows 250 lower and the first
            // two rows 500 lower, so the tiles reach y 600, the bottom of the 800x600 screen.
            rects[0] = new Rectangle(0, 0, 1280, 50);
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
        /// Runs one frame. The if/else chain below lets only one mode act per frame. Normal play
        /// runs only after the transition, the run-in, the dialogue, its fade and any card-name
        /// reveal have all finished.
        /// </summary>
        public override void Update(GameTime gameTime)
        {



            // Saved before the character moves; a blocked sideways move restores BattleCount to
            // this value, so running into a wall leaves it as it was at the start of the frame.
            int cBatt = character.BattleCount;


            // The gate keeps dropping sprites even on frames spent in a transition or another
            // mode, because this check comes before the mode chain.
            if (removeBlocks)
                removeBlockTime();

            #region backgroundStuff
            // BuildLevel sets doThisOnce, so the layout is built on the first frame only; calling
            // it again would add a second copy of every sprite and card name.
            if (!doThisOnce)
            {
                BuildLevel();
            }

            // Runs every frame before any mode is chosen, including transition frames.
            dimensionUpdate();
            #endregion



            #region transitions

            // The transition is stepped up to four times per frame, re-checking before each call,
            // so it ends four times faster. While it runs, the else chain below skips all level
            // logic.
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


            #endregion

            #region LEVEL_STUFF
            else
                if (character.RunIn)
                {
                    // Title banner slide: titleX rises 5 per frame until it passes 50, waits
                    // delayTimer frames, then falls 5 per frame until it reaches -231 or less,
                    // where the 201-wide banner is fully off screen. The same slide is repeated in
                    // the dialogue and play branches so it keeps moving in every mode.
                    if (titleX > -231)
                    {
                        if (titleIn)
                        {
                            titleX += 5;
                            if (titleX > 50)
                                titleIn = false;
                        }
                        else //begin leaving
                            if (delayTimer != 0)
                                delayTimer--;
                            else
                                titleX -= 5;
                    }
                    // Only the character updates during the run-in, so no world object shifts;
                    // this branch ends when RunIn is cleared inside Character.
                    character.Update(gameTime, dimension);
                }
                else
                    if (enemyLeave || leaveTransInt != 0)
                        leaveTrans();
                    else
                        if (firstTimePlayed)
                        {
                            if (titleX > -231)
                            {
                                if (titleIn)
                                {
                                    titleX += 5;
                                    if (titleX > 50)
                                        titleIn = false;
                                }
                                else
                                    if (delayTimer != 0)
                                        delayTimer--;
                                    else
                                        titleX -= 5;
                            }
                            // The character gets exactly one update during the dialogue.
                            // updateCharOnce is never reset, so this holds for the whole life of
                            // this instance.
                            if (updateCharOnce != 1)
                            {
                                updateCharOnce++;
                                character.Update(gameTime, dimension);
                            }
                            // Set again on every dialogue frame. Once A is pressed, enemyLeave
                            // sends later frames to the leave branch instead, so the flag stays
                            // false from then on.
                            talkingTime = true;
                            controller();
                        }
                #region card stuff
                else
                    if (cardNameExit != 255 && cardNameExit != 0)
                    {
                        if (cardNameExit < 201)
                            cardNameExit -= 5;
                        else
                            cardNameExit--;
                    }
                #endregion
                    #region the rest of the level
                    else
                    {
                        // Opening the system guide forces the in-game menu open, which stops
                        // character.Update below, so all movement deltas for the frame are zero.
                        if (Guide.IsVisible)
                            menu = true;



                        // Boss contact uses a 58-wide box starting 30 pixels in from the
                        // character's left edge (a character at X 400 covers x 430 to 488) against
                        // a 75x75 box at the spirit's position.
                        Rectangle BattleBox;
                        if (!bossSpirit.Defeated)
                        {
                            BattleBox = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);

                            Rectangle spirit = new Rectangle((int)bossSpirit.X, (int)bossSpirit.Y, 75, 75);
                            if (spirit.Intersects(BattleBox))
                            {
                                // Marking the spirit defeated first means contact starts a battle
                                // only once, and Draw stops showing the spirit.
                                bossSpirit.Defeated = true;
                                inBattle = true;
                            }
                        }
                        #region card stuff

                        // Pickup animation: the card fades 5 per frame from 255, so it takes 51
                        // frames to reach 0 while it rises 4 pixels and turns 0.2 radians per
                        // frame. cardColor reaches exactly 0 only because 255 divides by 5.
                        if (cardRemove)
                        {
                            cardColor -= 5;
                            cardS[0].Y -= 4;
                            cardS[0].Rotation += .2f;
                            if (cardColor == 0)
                            {
                                // Moving cardNameExit off 255 starts the name reveal branch on the
                                // next frame. The card removed is always the first in cardS,
                                // whichever card was touched.
                                cardNameExit--;
                                cardS.RemoveAt(0);
                                cardRemove = false;
                                // The card awarded is the one fieldCard named when the pickup
                                // began.
                                player.BoxCards.Add(MC.FindCard(fieldCard));
                            }
                        }

                        #endregion

                        #region opening menu stuff

                        if (titleX > -231)
                        {
                            if (titleIn)
                            {
                                titleX += 5;
                                if (titleX > 50)
                                    titleIn = false;
                            }
                            else //begin leaving
                                if (delayTimer != 0)
                                    delayTimer--;
                                else
                                    titleX -= 5;
                        }

                        #endregion
                        // Input is read before the positions are saved, so movement caused this
                        // frame is measured against the saved values.
                        controller();
                        // These three snapshots let every collision below undo this frame's move.
                        // The character and its map position go back to these values, and the key
                        // goes back to where it was before this frame's shift.
                        Vector2 oldPos = character.Position;
                        Vector2 mapPosPrev = character.MapPosition;
                        Vector2 oldPos2 = key.Position;



                        // With the menu open the character does not move, so every mapPosPrev
                        // minus MapPosition difference below is zero and nothing scrolls.
                        if (!menu)
                            character.Update(gameTime, dimension);

                        bool check4collision = false;
                        BattleBox = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);
                        // Cards can be collected only while dimension is true, which is also the
                        // only layout that draws them.
                        if (dimension)
                        {
                            for (int c = 0; c < cardS.Count; c++)
                            {
                                Rectangle CardCollectBox = new Rectangle((int)cardS[c].X, (int)cardS[c].Y, 57, 59);
                                if (BattleBox.Intersects(CardCollectBox))
                                {

                                    cardRemove = true;
                                    // cardColor is still 255 only on the first overlapping frame,
                                    // so the sound plays and a card is picked once, even though
                                    // cardRemove is set again on later frames while the card still
                                    // overlaps.
                                    if (cardColor == 255)
                                    {
                                        soundBank.PlayCue("collectCard");

                                        // Next returns an index from 0 up to Count - 1. Because
                                        // BuildLevel adds Mech, Tiny and Zom twice each, those
                                        // come up 2 times in 9 and Dino, Yelo and Doom 1 time in
                                        // 9.
                                        fieldCard = cardNames[rndGen.Next(0, cardNames.Count)];
                                    }




                                }
                            }
                        }
                        if (dimension == true)
                        {
                            if (gotKey == false)
                            {
                                // The key's pickup box is a fixed 11x18 pixels.
                                Rectangle CollectBox = new Rectangle((int)key.X, (int)key.Y, 11, 18);
                                if (CollectBox.Intersects(BattleBox))
                                {
                                    gotKey = true;
                                    soundBank.PlayCue("collectCard");
                                }
                            }
                        }
                        // Set when the character lands on any block this frame; a landing skips
                        // the fall step at the end.
                        bool checkOnce = false;

                        // Every world object moves by how far the map position changed this frame,
                        // so objects keep their place on the map while the view scrolls. The
                        // ground rectangle follows only vertically, and the cast to int drops the
                        // fraction.
                        groundRect.Y -= (int)(mapPosPrev.Y - character.MapPosition.Y);

                        for (int c = 0; c < cardS.Count; c++)
                        {
                            cardS[c].Position = new Vector2(cardS[c].X - (mapPosPrev.X - character.MapPosition.X), cardS[c].Y - (mapPosPrev.Y - character.MapPosition.Y));
                        }

                        bossSpirit.Position = new Vector2(bossSpirit.X - (mapPosPrev.X - character.MapPosition.X), bossSpirit.Y - (mapPosPrev.Y - character.MapPosition.Y));

                        // The key is shifted even after it has been collected, so the two axes
                        // stay in step with the map.
                        key.Y -= mapPosPrev.Y - character.MapPosition.Y;
                        key.X -= mapPosPrev.X - character.MapPosition.X;
                        key.Update(gameTime);

                        #region remove spot blocks

                        // Gate sprites are solid in both dimensions, unlike blocks, which collide
                        // only while dimension is true.
                        for (int c = 0; c < removeSprites.Count; c++)
                        {
                            // A 10-pixel strip at the character's feet, used only for landing
                            // tests.
                            BattleBox = new Rectangle((int)character.X + 30, (int)character.Y + character.Texture.Height - 1, 58, 10);
                            removeSprites[c].Position = new Vector2(removeSprites[c].Position.X - (mapPosPrev.X - character.MapPosition.X), removeSprites[c].Position.Y - (mapPosPrev.Y - character.MapPosition.Y));
                            removeSprites[c].Update(gameTime);


                            // Collide covers the whole sprite for side hits. Collide2 is a top
                            // strip, inset 5 pixels on each side and 33 pixels shorter than the
                            // sprite, used for landing.
                            Rectangle Collide = new Rectangle((int)removeSprites[c].X, (int)removeSprites[c].Y, removeSprites[c].Texture.Width, removeSprites[c].Texture.Height);
                            Rectangle Collide2 = new Rectangle((int)removeSprites[c].X + 5, (int)removeSprites[c].Y, removeSprites[c].Texture.Width - 10, removeSprites[c].Texture.Height - 33);

                            // Both halves need the top strip to touch the feet, so this is a
                            // landing when the character is falling or not jumping.
                            if ((Collide2.Intersects(BattleBox) && character.fall) || (Collide2.Intersects(BattleBox) && !character.Jump))
                            {
                                // Standing on the gate with the key starts removal; without the
                                // key the gate only blocks.
                                if (gotKey == true)
                                    removeBlocks = true;

                                // Only sprites up to index c have been shifted at this point. Once
                                // MapPositionY is reset below, the vertical delta becomes zero, so
                                // later sprites get no vertical shift when the loop reaches them,
                                // and every gate sprite ends up where it started the frame.
                                for (int rc = c; rc > -1; rc--)
                                {
                                    removeSprites[rc].Y += mapPosPrev.Y - character.MapPosition.Y;
                                    removeSprites[rc].Update(gameTime);

                                }
                                // The boss, cards, key and ground were already shifted before this
                                // loop, so they are undone in full. Blocks and otherBlocks have
                                // not been shifted yet, so the reset below keeps them from moving
                                // vertically this frame.
                                bossSpirit.Position += new Vector2(0, mapPosPrev.Y - character.MapPosition.Y);
                                for (int rc = 0; rc < cardS.Count; rc++)
                                {
                                    cardS[rc].Y += mapPosPrev.Y - character.MapPosition.Y;
                                }

                                key.Y = oldPos2.Y;
                                groundRect.Y += (int)(mapPosPrev.Y - character.MapPosition.Y);

                                // Resetting the character's screen Y and map Y together cancels
                                // the vertical part of this frame's move.
                                character.Y = oldPos.Y;
                                character.MapPositionY = mapPosPrev.Y;
                                // Marks the character as standing, which skips the fall step at
                                // the end of the frame.
                                checkOnce = true;

                                key.Update(gameTime);

                            }


                            // When not jumping, the side box is moved 4 pixels down, so feet
                            // sinking up to 4 pixels into a block's top are not taken as a side
                            // hit.
                            if (!character.Jump)
                                Collide = new Rectangle((int)removeSprites[c].X, (int)removeSprites[c].Y + 4, removeSprites[c].Texture.Width, removeSprites[c].Texture.Height);
                            // Side hits use the character's full-height box, not the foot strip.
                            BattleBox = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);
                            if (Collide.Intersects(BattleBox))
                            {
                                if (gotKey == true)
                                    removeBlocks = true;
                                // Same partial undo as above, this time for the horizontal delta.
                                for (int rc = c; rc > -1; rc--)
                                {

                                    removeSprites[rc].X += mapPosPrev.X - character.MapPosition.X;
                                    removeSprites[rc].Update(gameTime);
                                }
                                bossSpirit.Position += new Vector2(mapPosPrev.X - character.MapPosition.X, 0);
                                for (int rc = 0; rc < cardS.Count; rc++)
                                {
                                    cardS[rc].X += mapPosPrev.X - character.MapPosition.X;
                                }
                                character.X = oldPos.X;
                                key.X = oldPos2.X;
                                character.MapPositionX = mapPosPrev.X;

                                key.Update(gameTime);

                                // check4collision makes BattleCount restore once per frame,
                                // however many blocks are hit.
                                if (!check4collision)
                                {
                                    check4collision = true;
                                    character.BattleCount = cBatt;
                                }
                            }
                        }

                        #endregion

                        #region more blocks

                        // otherBlocks test landing with this full-height box, not a foot strip, so
                        // a landing on them can trigger as soon as the body overlaps the top
                        // strip.
                        BattleBox = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);

                        // Same collision pattern as the gate. These never start gate removal.
                        // Because the gate sprites were already shifted this frame, the undo moves
                        // all of them back.
                        for (int c = 0; c < otherBlocks.Count; c++)
                        {
                            otherBlocks[c].Position = new Vector2(otherBlocks[c].Position.X - (mapPosPrev.X - character.MapPosition.X), otherBlocks[c].Position.Y - (mapPosPrev.Y - character.MapPosition.Y));
                            otherBlocks[c].Update(gameTime);


                            Rectangle Collide = new Rectangle((int)otherBlocks[c].X, (int)otherBlocks[c].Y, otherBlocks[c].Texture.Width, otherBlocks[c].Texture.Height);
                            Rectangle Collide2 = new Rectangle((int)otherBlocks[c].X + 5, (int)otherBlocks[c].Y, otherBlocks[c].Texture.Width - 10, otherBlocks[c].Texture.Height - 33);

                            if ((Collide2.Intersects(BattleBox) && character.fall) || (Collide2.Intersects(BattleBox) && !character.Jump))
                            {

                                // Like the gate loop, only entries up to c are undone, because the
                                // Y reset gives later entries a zero delta.
                                for (int rc = c; rc > -1; rc--)
                                {
                                    otherBlocks[rc].Y += mapPosPrev.Y - character.MapPosition.Y;
                                    otherBlocks[rc].Update(gameTime);

                                }
                                // Gate sprites were shifted in full earlier this frame, so all of
                                // them are undone.
                                for (int rc = 0; rc < removeSprites.Count; rc++)
                                {
                                    removeSprites[rc].Y += mapPosPrev.Y - character.MapPosition.Y;
                                    removeSprites[rc].Update(gameTime);

                                }
                                bossSpirit.Position += new Vector2(0, mapPosPrev.Y - character.MapPosition.Y);
                                for (int rc = 0; rc < cardS.Count; rc++)
                                {
                                    cardS[rc].Y += mapPosPrev.Y - character.MapPosition.Y;
                                }

                                key.Y = oldPos2.Y;
                                groundRect.Y += (int)(mapPosPrev.Y - character.MapPosition.Y);

                                character.Y = oldPos.Y;
                                character.MapPositionY = mapPosPrev.Y;
                                checkOnce = true;

                                key.Update(gameTime);

                            }

                            // Same 4-pixel allowance for a resting character as in the gate loop.
                            if (!character.Jump)
                                Collide = new Rectangle((int)otherBlocks[c].X, (int)otherBlocks[c].Y + 4, otherBlocks[c].Texture.Width, otherBlocks[c].Texture.Height);
                            if (Collide.Intersects(BattleBox))
                            {

                                // Horizontal undo: this list up to c, and every object that was
                                // already shifted in full.
                                for (int rc = c; rc > -1; rc--)
                                {

                                    otherBlocks[rc].X += mapPosPrev.X - character.MapPosition.X;
                                    otherBlocks[rc].Update(gameTime);
                                }
                                for (int rc = 0; rc < removeSprites.Count; rc++)
                                {
                                    removeSprites[rc].X += mapPosPrev.X - character.MapPosition.X;
                                    removeSprites[rc].Update(gameTime);
                                }
                                bossSpirit.Position += new Vector2(mapPosPrev.X - character.MapPosition.X, 0);
                                for (int rc = 0; rc < cardS.Count; rc++)
                                {
                                    cardS[rc].X += mapPosPrev.X - character.MapPosition.X;
                                }
                                character.X = oldPos.X;
                                character.MapPositionX = mapPosPrev.X;
                                key.X = oldPos2.X;

                                key.Update(gameTime);

                                if (!check4collision)
                                {
                                    check4collision = true;
                                    character.BattleCount = cBatt;
                                }
                            }
                        }

                        #endregion

                        // Main blocks always scroll, but collide only while dimension is true; in
                        // the other dimension they are drawn faded and the character passes
                        // through them.
                        BattleBox = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);
                        for (int c = 0; c < blocks.Count; c++)
                        {
                            blocks[c].Position = new Vector2(blocks[c].Position.X - (mapPosPrev.X - character.MapPosition.X), blocks[c].Position.Y - (mapPosPrev.Y - character.MapPosition.Y));
                            blocks[c].Update(gameTime);

                            if (dimension)
                            {
                                Rectangle Collide = new Rectangle((int)blocks[c].X, (int)blocks[c].Y, blocks[c].Texture.Width, blocks[c].Texture.Height);
                                Rectangle Collide2 = new Rectangle((int)blocks[c].X + 5, (int)blocks[c].Y, blocks[c].Texture.Width - 10, blocks[c].Texture.Height - 33);
                                // The main blocks use a 20-pixel foot strip, twice the height used
                                // for gate sprites.
                                BattleBox = new Rectangle((int)character.X + 30, (int)character.Y + character.Texture.Height - 20, 58, 20);
                                if ((Collide2.Intersects(BattleBox) && character.fall) || (Collide2.Intersects(BattleBox) && !character.Jump))
                                { // the character is colliding with this Rectangle so move all the tiles down

                                    // Every other list was already fully shifted by this point, so
                                    // all of them are undone, along with entries up to c of this
                                    // one.
                                    for (int rc = c; rc > -1; rc--)
                                    {
                                        blocks[rc].Y += mapPosPrev.Y - character.MapPosition.Y;
                                        blocks[rc].Update(gameTime);

                                    }

                                    for (int rc = 0; rc < otherBlocks.Count; rc++)
                                    {
                                        otherBlocks[rc].Y += mapPosPrev.Y - character.MapPosition.Y;
                                        otherBlocks[rc].Update(gameTime);

                                    }
                                    for (int rc = 0; rc < removeSprites.Count; rc++)
                                    {
                                        removeSprites[rc].Y += mapPosPrev.Y - character.MapPosition.Y;
                                        removeSprites[rc].Update(gameTime);
                                    }
                                    bossSpirit.Position += new Vector2(0, mapPosPrev.Y - character.MapPosition.Y);
                                    for (int rc = 0; rc < cardS.Count; rc++)
                                    {
                                        cardS[rc].Y += mapPosPrev.Y - character.MapPosition.Y;
                                    }
                                    groundRect.Y += (int)(mapPosPrev.Y - character.MapPosition.Y);
                                    character.Y = oldPos.Y;
                                    character.MapPositionY = mapPosPrev.Y;
                                    checkOnce = true;
                                    key.Y = oldPos2.Y;

                                    key.Update(gameTime);

                                }
                                // The full-height box set here is also the box the ground check
                                // below uses.
                                BattleBox = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);
                                if (!character.Jump)
                                    Collide = new Rectangle((int)blocks[c].X, (int)blocks[c].Y + 4, blocks[c].Texture.Width, blocks[c].Texture.Height);
                                // A side hit undoes horizontal movement for all objects, in the
                                // same order as the landing undo.
                                if (Collide.Intersects(BattleBox))
                                {

                                    for (int rc = c; rc > -1; rc--)
                                    {
                                        blocks[rc].X += mapPosPrev.X - character.MapPosition.X;
                                        blocks[rc].Update(gameTime);

                                    }

                                    for (int rc = 0; rc < removeSprites.Count; rc++)
                                    {
                                        removeSprites[rc].X += mapPosPrev.X - character.MapPosition.X;
                                        removeSprites[rc].Update(gameTime);
                                    }
                                    for (int rc = 0; rc < otherBlocks.Count; rc++)
                                    {
                                        otherBlocks[rc].X += mapPosPrev.X - character.MapPosition.X;
                                        otherBlocks[rc].Update(gameTime);
                                    }
                                    bossSpirit.Position += new Vector2(mapPosPrev.X - character.MapPosition.X, 0);
                                    for (int rc = 0; rc < cardS.Count; rc++)
                                    {
                                        cardS[rc].X += mapPosPrev.X - character.MapPosition.X;
                                    }
                                    character.X = oldPos.X;
                                    character.MapPositionX = mapPosPrev.X;
                                    key.X = oldPos2.X;

                                    key.Update(gameTime);
                                    // Restores BattleCount once per frame, shared with the earlier
                                    // loops through check4collision.
                                    if (!check4collision)
                                    {
                                        check4collision = true;
                                        character.BattleCount = cBatt;
                                    }
                                }
                            }

                        }

                        // Falling: unless the body overlaps the ground or the character landed on
                        // a block, the whole world moves up 4 pixels per frame while the character
                        // stays put, so the fall is a fixed 4 pixels per frame with no
                        // acceleration.
                        if (!BattleBox.Intersects(groundRect) && checkOnce == false)
                        {
                            key.Position -= new Vector2(0, 4);
                            key.Update(gameTime);
                            for (int c = 0; c < blocks.Count; c++)
                            {
                                blocks[c].Position -= new Vector2(0, 4);
                                blocks[c].Update(gameTime);

                            }
                            for (int c = 0; c < otherBlocks.Count; c++)
                            {
                                otherBlocks[c].Position -= new Vector2(0, 4);
                                otherBlocks[c].Update(gameTime);

                            }
                            for (int c = 0; c < removeSprites.Count; c++)
                            {
                                removeSprites[c].Position -= new Vector2(0, 4);
                                removeSprites[c].Update(gameTime);
                            }
                            bossSpirit.Position -= new Vector2(0, 4);
                            for (int c = 0; c < cardS.Count; c++)
                            {
                                cardS[c].Position -= new Vector2(0, 4);
                            }
                            // Lowering MapPosition moves the backgrounds drawn at MapPosition up
                            // as well, and the next frame's deltas include this fall.
                            character.MapPosition -= new Vector2(0, 4);
                            groundRect.Y -= 4;




                            // Cleared while falling, so the next landing plays its sound.
                            onGroundPrev = false;

                        }
                        else
                        {
                            // The landing sound plays once, on the first frame back on the ground
                            // or a block, and not on every frame spent standing.
                            if (!onGroundPrev)
                            {
                                soundBank.PlayCue("land");
                                onGroundPrev = true;
                            }
                            character.fall = false;
                        }
                        // Cards and the boss are updated once here, after all collision shifts,
                        // while blocks were updated inside their loops.
                        for (int c = 0; c < cardS.Count; c++)
                        {
                            cardS[c].Update(gameTime);
                        }
                        bossSpirit.Update(gameTime);
                    }
        }

        #endregion
        #endregion


        /// <summary>
        /// During the first-time dialogue only A is read, and it starts the leave fade; otherwise
        /// the shared Meadow controls handle input.
        /// </summary>
        public override void controller()
        {
            GamePadState gamePad = GamePad.GetState(index);

                if (firstTimePlayed)
                {
                    // A can register on several frames, but after the first press Update leaves
                    // the dialogue branch, so controller is not called from there again.
                    if (gamePad.IsButtonDown(Buttons.A))
                    {
                        talkingTime = false;
                        enemyLeave = true;
                        soundBank.PlayCue("select");
                    }
                }
                else
                    base.controller();

        }
        /// <summary>
        /// Fills the level in screen coordinates for a scroll offset of zero; Update shifts
        /// everything with MapPosition afterwards. The order of entries in each list matters,
        /// because the collision undo loops walk indices from c down to 0.
        /// </summary>
        public override void BuildLevel()
        {
            // Only the boss's X is set here, at 5600, so its Y stays whatever the base class set.
            bossSpirit.Position = new Vector2(5600, bossSpirit.Position.Y);
            // The card pool for random picks; the repeats are what weight the chances (2 in 9 for
            // Mech, Tiny and Zom).
            cardNames.Add("Mech");
            cardNames.Add("Tiny");
            cardNames.Add("Dino");
            cardNames.Add("Zom");
            cardNames.Add("Tiny");
            cardNames.Add("Yelo");
            cardNames.Add("Doom");
            cardNames.Add("Zom");
            cardNames.Add("Mech");
            // Set before any sprite is added; Update checks it so BuildLevel runs only once.
            doThisOnce = true;

            // A rising staircase: each step is 44 pixels further right and about 24 to 27 pixels
            // higher.
            blocks.Add(new Sprite(textures[45], new Vector2(290, 412)));
            blocks.Add(new Sprite(textures[45], new Vector2(334, 388)));
            blocks.Add(new Sprite(textures[45], new Vector2(378, 361)));
            blocks.Add(new Sprite(textures[45], new Vector2(422, 334)));
            blocks.Add(new Sprite(textures[45], new Vector2(466, 307)));
            blocks.Add(new Sprite(textures[45], new Vector2(510, 280)));
            blocks.Add(new Sprite(textures[45], new Vector2(554, 253)));
            blocks.Add(new Sprite(textures[45], new Vector2(714, 253)));
            blocks.Add(new Sprite(textures[45], new Vector2(758, 196)));


            blocks.Add(new Sprite(textures[45], new Vector2(802, 133)));
            blocks.Add(new Sprite(textures[45], new Vector2(846, 133)));
            blocks.Add(new Sprite(textures[45], new Vector2(890, 133)));
            blocks.Add(new Sprite(textures[45], new Vector2(932, 133)));


            blocks.Add(new Sprite(textures[45], new Vector2(1062, 133)));
            blocks.Add(new Sprite(textures[45], new Vector2(1192, 133)));
            blocks.Add(new Sprite(textures[45], new Vector2(1236, 133)));
            blocks.Add(new Sprite(textures[45], new Vector2(1280, 133)));
            blocks.Add(new Sprite(textures[45], new Vector2(1324, 133)));
            blocks.Add(new Sprite(textures[45], new Vector2(1368, 133)));


            blocks.Add(new Sprite(textures[45], new Vector2(1632, 307)));

            blocks.Add(new Sprite(textures[45], new Vector2(1676, 307)));
            blocks.Add(new Sprite(textures[45], new Vector2(1720, 307)));
            blocks.Add(new Sprite(textures[45], new Vector2(1764, 307)));
            blocks.Add(new Sprite(textures[45], new Vector2(1808, 307)));
            blocks.Add(new Sprite(textures[45], new Vector2(1852, 307)));

            // otherBlocks use texture 44, are drawn above the key and cards, and collide in both
            // dimensions.
            otherBlocks.Add(new Sprite(textures[44], new Vector2(1855, 361)));


            blocks.Add(new Sprite(textures[45], new Vector2(1955, 412)));

            //mid

            blocks.Add(new Sprite(textures[45], new Vector2(2383, 291)));


            blocks.Add(new Sprite(textures[45], new Vector2(2427, 291)));
            blocks.Add(new Sprite(textures[45], new Vector2(2427, 257)));


            blocks.Add(new Sprite(textures[45], new Vector2(2471, 291)));
            blocks.Add(new Sprite(textures[45], new Vector2(2515, 291)));
            blocks.Add(new Sprite(textures[45], new Vector2(2559, 291)));
            blocks.Add(new Sprite(textures[45], new Vector2(2603, 291)));
            blocks.Add(new Sprite(textures[45], new Vector2(2647, 291)));
            blocks.Add(new Sprite(textures[45], new Vector2(2691, 291)));
            blocks.Add(new Sprite(textures[45], new Vector2(2735, 351)));
            blocks.Add(new Sprite(textures[45], new Vector2(2779, 412)));


            blocks.Add(new Sprite(textures[45], new Vector2(2941, 412)));
            blocks.Add(new Sprite(textures[45], new Vector2(2985, 378)));
            blocks.Add(new Sprite(textures[45], new Vector2(3029, 378)));
            blocks.Add(new Sprite(textures[45], new Vector2(3073, 378)));

            blocks.Add(new Sprite(textures[45], new Vector2(3118, 352)));

            blocks.Add(new Sprite(textures[45], new Vector2(3162, 327)));
            blocks.Add(new Sprite(textures[45], new Vector2(3206, 327)));
            blocks.Add(new Sprite(textures[45], new Vector2(3250, 327)));
            blocks.Add(new Sprite(textures[45], new Vector2(3295, 301)));


            blocks.Add(new Sprite(textures[45], new Vector2(3482, 291)));
            blocks.Add(new Sprite(textures[45], new Vector2(3526, 233)));
            blocks.Add(new Sprite(textures[45], new Vector2(3570, 172)));
            blocks.Add(new Sprite(textures[45], new Vector2(3621, 105)));
            blocks.Add(new Sprite(textures[45], new Vector2(3665, 105)));
            blocks.Add(new Sprite(textures[45], new Vector2(3709, 105)));
            // The key keeps this texture and position until collected, and after that it is only
            // hidden.
            key = new Sprite(textures[40], new Vector2(3682, 162));

            // The gate column is listed from the bottom up, with a texture-40 sprite between the
            // middle blocks, so removeBlockTime drops the bottom block first and the top one last,
            // 8 frames apart.
            removeSprites.Add(new Sprite(textures[45], new Vector2(2515, 257)));
            removeSprites.Add(new Sprite(textures[45], new Vector2(2515, 222)));
            removeSprites.Add(new Sprite(textures[40], new Vector2(2531, 229)));

            removeSprites.Add(new Sprite(textures[45], new Vector2(2515, 188)));
            removeSprites.Add(new Sprite(textures[45], new Vector2(2515, 154)));

            // The card is placed only while the player holds fewer than 72 box cards; otherwise
            // cardS stays empty and no pickup can happen.
            if (player.BoxCards.Count < 72)
                cardS.Add(new Sprite(textures[43], new Vector2(2421, 185)));

            //boss

            blocks.Add(new Sprite(textures[45], new Vector2(4077, 455)));
            blocks.Add(new Sprite(textures[45], new Vector2(4121, 455)));
            blocks.Add(new Sprite(textures[45], new Vector2(4165, 455)));
            blocks.Add(new Sprite(textures[45], new Vector2(4209, 455)));
            blocks.Add(new Sprite(textures[45], new Vector2(4253, 455)));

            blocks.Add(new Sprite(textures[45], new Vector2(4121, 419)));
            blocks.Add(new Sprite(textures[45], new Vector2(4165, 419)));
            blocks.Add(new Sprite(textures[45], new Vector2(4209, 419)));
            blocks.Add(new Sprite(textures[45], new Vector2(4253, 419)));

            blocks.Add(new Sprite(textures[45], new Vector2(4209, 383)));
            blocks.Add(new Sprite(textures[45], new Vector2(4253, 383)));

            blocks.Add(new Sprite(textures[45], new Vector2(4209, 349)));
            blocks.Add(new Sprite(textures[45], new Vector2(4253, 349)));

            blocks.Add(new Sprite(textures[45], new Vector2(4253, 315)));
            blocks.Add(new Sprite(textures[45], new Vector2(4253, 281)));


            // A descending staircase from (4843, 455) to (4183, -57), each step 44 pixels left and
            // about 34 pixels up; the upper steps start above the top of the screen and come into
            // view as the map scrolls.
            blocks.Add(new Sprite(textures[45], new Vector2(4843, 455)));
            blocks.Add(new Sprite(textures[45], new Vector2(4799, 419)));

            blocks.Add(new Sprite(textures[45], new Vector2(4755, 385)));

            blocks.Add(new Sprite(textures[45], new Vector2(4711, 351)));

            blocks.Add(new Sprite(textures[45], new Vector2(4667, 317)));

            blocks.Add(new Sprite(textures[45], new Vector2(4623, 283)));

            blocks.Add(new Sprite(textures[45], new Vector2(4579, 249)));

            blocks.Add(new Sprite(textures[45], new Vector2(4535, 214)));

            blocks.Add(new Sprite(textures[45], new Vector2(4491, 181)));

            blocks.Add(new Sprite(textures[45], new Vector2(4447, 147)));

            blocks.Add(new Sprite(textures[45], new Vector2(4403, 113)));

            blocks.Add(new Sprite(textures[45], new Vector2(4359, 79)));

            blocks.Add(new Sprite(textures[45], new Vector2(4315, 45)));

            blocks.Add(new Sprite(textures[45], new Vector2(4271, 11)));

            blocks.Add(new Sprite(textures[45], new Vector2(4227, -23)));

            blocks.Add(new Sprite(textures[45], new Vector2(4183, -57)));

            // A ceiling row at y -84, with a column rising from its right end, all above the
            // screen until the view scrolls up.
            blocks.Add(new Sprite(textures[45], new Vector2(4501, -84)));
            blocks.Add(new Sprite(textures[45], new Vector2(4545, -84)));
            blocks.Add(new Sprite(textures[45], new Vector2(4589, -84)));
            blocks.Add(new Sprite(textures[45], new Vector2(4633, -84)));
            blocks.Add(new Sprite(textures[45], new Vector2(4677, -84)));
            blocks.Add(new Sprite(textures[45], new Vector2(4721, -84)));
            blocks.Add(new Sprite(textures[45], new Vector2(4765, -84)));
            blocks.Add(new Sprite(textures[45], new Vector2(4809, -84)));
            blocks.Add(new Sprite(textures[45], new Vector2(4853, -84)));
            blocks.Add(new Sprite(textures[45], new Vector2(4897, -84)));
            blocks.Add(new Sprite(textures[45], new Vector2(4941, -84)));
            blocks.Add(new Sprite(textures[45], new Vector2(4985, -84)));

            blocks.Add(new Sprite(textures[45], new Vector2(4985, -118)));

            blocks.Add(new Sprite(textures[45], new Vector2(4985,  -152)));

            blocks.Add(new Sprite(textures[45], new Vector2(4985, -186)));

            blocks.Add(new Sprite(textures[45], new Vector2(4985,  - 220)));

            // A platform at y 113 ending in a column at x 5255 that rises to y -23.
            blocks.Add(new Sprite(textures[45], new Vector2(4903, 113)));
            blocks.Add(new Sprite(textures[45], new Vector2(4947, 113)));
            blocks.Add(new Sprite(textures[45], new Vector2(4991, 113)));
            blocks.Add(new Sprite(textures[45], new Vector2(5035, 113)));
            blocks.Add(new Sprite(textures[45], new Vector2(5079, 113)));
            blocks.Add(new Sprite(textures[45], new Vector2(5123, 113)));
            blocks.Add(new Sprite(textures[45], new Vector2(5167, 113)));
            blocks.Add(new Sprite(textures[45], new Vector2(5211, 113)));
            blocks.Add(new Sprite(textures[45], new Vector2(5255, 113)));
            blocks.Add(new Sprite(textures[45], new Vector2(5255, 79)));
            blocks.Add(new Sprite(textures[45], new Vector2(5255, 45)));
            blocks.Add(new Sprite(textures[45], new Vector2(5255, 11)));
            blocks.Add(new Sprite(textures[45], new Vector2(5255, -23)));

            // Two stacked otherBlocks at x 5088 (y 343 and 297), plus one at x 4320.
            otherBlocks.Add(new Sprite(textures[44], new Vector2(5088, 343)));
            otherBlocks.Add(new Sprite(textures[44], new Vector2(4320, 343)));


            blocks.Add(new Sprite(textures[45], new Vector2(4419, 412)));
            otherBlocks.Add(new Sprite(textures[44], new Vector2(5088, 297)));

        }




        /// <summary>
        /// Called every frame while removeBlocks is set: every 8th call plays the gate sound and
        /// drops the bottom gate sprite. The five sprites take 40 frames, and the flag clears when
        /// the list is empty.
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
        /// Set by controller's A press; while set, leaveTrans raises the fade.
        /// </summary>
        bool enemyLeave = false;
        /// <summary>
        /// Fade level from 0 to 255 for the full-screen overlay Draw paints last.
        /// </summary>
        int leaveTransInt = 0;
        /// <summary>
        /// Raises the fade 5 per frame; at exactly 255 (51 frames) it ends the dialogue by clearing
        /// firstTimePlayed. Later calls, with enemyLeave false, lower it 5 per frame back to 0, and
        /// Update keeps calling this until it reaches 0.
        /// </summary>
        public void leaveTrans()
        {
                if (enemyLeave)
                {
                    leaveTransInt += 5;
                    if (leaveTransInt == 255)
                    {
                        enemyLeave = false;
                        firstTimePlayed = false;
                        
                    }
                }

                else
                    leaveTransInt -= 5;
            
        }
        /// <summary>
        /// Counts the single character update allowed during the dialogue.
        /// </summary>
        int updateCharOnce = 0;
        /// <summary>
        /// Taken from the constructor; while true, Update runs the dialogue branch and Draw shows
        /// the other character.
        /// </summary>
        bool firstTimePlayed = false;
        /// <summary>
        /// Paints back to front: sky, then the level layout chosen by dimension, dialogue, boss,
        /// menus, transition overlay, card reveal, and last the leave fade.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The sky fills the 800x600 screen with one texture tinted by a fixed color.
            spriteBatch.Draw(textures[32], new Rectangle(0, 0, 800, 600), new Color(83, 199, 255));
            //main
            if (dimension)
            {

                // Tiles the screen from the five tile rows built in the constructor, plus copies
                // 250 and 500 pixels lower.
                for (int c = 0; c < rects.Length; c++)
                {
                    spriteBatch.Draw(textures[48], rects[c], Color.White);
                    spriteBatch.Draw(textures[48], rects2[c], Color.White);
                    spriteBatch.Draw(textures[48], rects3[c], Color.White);
                    spriteBatch.Draw(textures[48], rects4[c], Color.White);
                    spriteBatch.Draw(textures[48], rects5[c], Color.White);
                    spriteBatch.Draw(textures[48], new Rectangle(rects[c].X, rects[c].Y + 250, rects[c].Width, rects[c].Height), Color.White);
                    spriteBatch.Draw(textures[48], new Rectangle(rects2[c].X, rects2[c].Y + 250, rects2[c].Width, rects2[c].Height), Color.White);
                    spriteBatch.Draw(textures[48], new Rectangle(rects3[c].X, rects3[c].Y + 250, rects3[c].Width, rects3[c].Height), Color.White);
                    spriteBatch.Draw(textures[48], new Rectangle(rects4[c].X, rects4[c].Y + 250, rects4[c].Width, rects4[c].Height), Color.White);
                    spriteBatch.Draw(textures[48], new Rectangle(rects5[c].X, rects5[c].Y + 250, rects5[c].Width, rects5[c].Height), Color.White);
                    spriteBatch.Draw(textures[48], new Rectangle(rects[c].X, rects[c].Y + 500, rects[c].Width, rects[c].Height), Color.White);
                    spriteBatch.Draw(textures[48], new Rectangle(rects2[c].X, rects2[c].Y + 500, rects2[c].Width, rects2[c].Height), Color.White);

                }


                // In this layout the character is drawn last, over every block, the key and the
                // cards.
                for (int c = 0; c < blocks.Count; c++)
                {
                    blocks[c].Draw(spriteBatch);
                }


                for (int c = 0; c < removeSprites.Count; c++)
                {
                    removeSprites[c].Draw(spriteBatch);
                }
                // The key disappears once collected, though Update keeps moving it.
                if (gotKey == false)
                    key.Draw(spriteBatch);
                for (int c = 0; c < cardS.Count; c++)
                {
                    // Passing cardColor in all four channels makes the card fade out in step with
                    // the pickup animation, from fully drawn at 255 to invisible at 0.
                    cardS[c].Draw(spriteBatch, new Color(cardColor, cardColor, cardColor, cardColor));
                }
                for (int c = 0; c < otherBlocks.Count; c++)
                {
                    otherBlocks[c].Draw(spriteBatch);
                }
                character.Draw(spriteBatch);
            }

            else
            {
                // Three 2000-wide backgrounds placed end to end from MapPosition give a 6000-pixel
                // strip that scrolls with the map.
                spriteBatch.Draw(textures[46], new Rectangle((int)character.MapPosition.X, (int)character.MapPosition.Y, 2000, 800), Color.White);
                spriteBatch.Draw(textures[50], new Rectangle((int)character.MapPosition.X + 2000, (int)character.MapPosition.Y, 2000, 800), Color.White);
                spriteBatch.Draw(textures[52], new Rectangle((int)character.MapPosition.X + 4000, (int)character.MapPosition.Y, 2000, 800), Color.White);
                // In this layout the character is drawn before the blocks, so blocks cover it. Key
                // and cards are not drawn, which matches their being collectable only while
                // dimension is true.
                character.Draw(spriteBatch);
                for (int c = 0; c < blocks.Count; c++)
                {
                    // blockColor lets blocks and otherBlocks fade in this layout, while gate
                    // sprites are drawn at full color.
                    blocks[c].Draw(spriteBatch, new Color(blockColor, blockColor, blockColor, blockColor));
                }
                for (int c = 0; c < removeSprites.Count; c++)
                {
                    removeSprites[c].Draw(spriteBatch);
                }
                for (int c = 0; c < otherBlocks.Count; c++)
                {
                    otherBlocks[c].Draw(spriteBatch, new Color(blockColor, blockColor, blockColor, blockColor));
                }

                // A 2000-wide overlay drawn over the character and blocks, tied to the first
                // background panel only.
                spriteBatch.Draw(textures[47], new Rectangle((int)character.MapPosition.X, (int)character.MapPosition.Y, 2000, 800), Color.White);

                // The title banner appears only in this layout, at the titleX that Update slides.
                spriteBatch.Draw(textures[58], new Rectangle(titleX, 100, 201, 51), Color.White);
            }


            if (firstTimePlayed)
                enemyChar.Draw(spriteBatch);

            // The three text lines sit inside the lower part of the 600x381 dialogue panel at
            // 28-pixel spacing.
            if (talkingTime)
            {
                spriteBatch.Draw(textures[85], new Rectangle(100, 177, 600, 381), Color.White);
                spriteBatch.DrawString(MC.Font, "You're a joke! BAHAHA! YOU! A DEFENDER! Go", new Vector2(115, 433), Color.White);
                spriteBatch.DrawString(MC.Font, "home kid. You will get destroyed. Now get outta", new Vector2(115, 461), Color.White);
                spriteBatch.DrawString(MC.Font, "my way, I've got what I need.", new Vector2(115, 489), Color.White);
            }

            // The spirit is drawn in both layouts until contact marks it defeated.
            if (!bossSpirit.Defeated)
                bossSpirit.Draw(spriteBatch);

            #region menu stuff
            // The menu has three views: the choice view with two cursor spots, the player status
            // panel, or the main menu with three cursor spots.
            if (menu)
            {
                if (choice)
                {
                    spriteBatch.Draw(textures[96], new Rectangle(295, 200, 210, 200), Color.White);
                    if (choiceNum == 0)
                        spriteBatch.Draw(textures[14], new Rectangle(357, 261, 41, 34), Color.White);
                    else
                        if (choiceNum == 1)
                            spriteBatch.Draw(textures[14], new Rectangle(443, 261, 41, 34), Color.White);
                }
                else
                    if (PLAYERSTATUS)
                    {
                        // The status panel prints level, experience, health, card power and Zen at
                        // fixed offsets inside the 600x381 panel.
                        spriteBatch.Draw(textures[97], new Rectangle(100, 70, 600, 381), Color.White);
                        spriteBatch.DrawString(MC.Font2, "LVL: " + player.Lvl.ToString(), new Vector2(107 + 32, 141 + 46), Color.White);
                        spriteBatch.DrawString(MC.Font2, player.EXP.ToString() + " exp", new Vector2(107 + 32, 190 + 60), Color.White);
                        spriteBatch.DrawString(MC.Font2, "HP: " + player.Health.ToString() + "/" + player.MaxHealth.ToString(), new Vector2(105 + 425, 190 + 60), Color.White);
                        spriteBatch.DrawString(MC.Font2, "CP: " + player.CardPower.ToString() + "/" + player.MaxCardPower.ToString(), new Vector2(105 + 425, 192 + 122), Color.White);
                        spriteBatch.DrawString(MC.Font2, "Zen: " + player.Zen.ToString(), new Vector2(105 + 195, 272 + 126), Color.White);
                    }
                    else
                    {
                        // menuNUM picks one of three fixed cursor spots; any other value draws no
                        // cursor.
                        spriteBatch.Draw(textures[95], new Rectangle(295, 200, 210, 200), Color.White);
                        if (menuNUM == 0)
                            spriteBatch.Draw(textures[14], new Rectangle(412, 263, 41, 34), Color.White);
                        else
                            if (menuNUM == 1)
                                spriteBatch.Draw(textures[14], new Rectangle(400, 300, 41, 34), Color.White);
                            else
                                if (menuNUM == 2)
                                    spriteBatch.Draw(textures[14], new Rectangle(370, 335, 41, 34), Color.White);
                    }
            }

            #endregion

            #region second flared
            // The transition overlay uses transitionColor in all four channels, so it is invisible
            // at 0 and fully drawn at 255.
            spriteBatch.Draw(textures[32], new Rectangle(0, 0, 1000, 800), new Color(transitionColor, transitionColor, transitionColor, transitionColor));
            // Shown only while the reveal counts down. The name, frame and picture fade in all
            // four channels, and the POW and TAX lines change only their alpha.
            if (cardNameExit != 255 && cardNameExit != 0)
            {
                spriteBatch.DrawString(MC.Font, MC.FindCard(fieldCard).Name, new Vector2(342, 180), new Color(cardNameExit, cardNameExit, cardNameExit, cardNameExit));
                spriteBatch.Draw(textures[0], new Rectangle(342, 221, 115, 158), new Color(cardNameExit, cardNameExit, cardNameExit, cardNameExit));
                spriteBatch.Draw(MC.FindCard(fieldCard).CardTex, new Rectangle(342 + 32, 221 + 29, 50, 50), new Color(cardNameExit, cardNameExit, cardNameExit, cardNameExit));
                spriteBatch.DrawString(MC.Font2, "POW: " + MC.FindCard(fieldCard).Atk, new Vector2(342 + 20, 226 + 75), new Color(255, 255, 255, cardNameExit));
                spriteBatch.DrawString(MC.Font2, "TAX: " + MC.FindCard(fieldCard).Tax, new Vector2(342 + 20, 221 + 107), new Color(255, 255, 255, cardNameExit));
            }


            #endregion

                // Drawn last so the leave fade covers everything, including menus and the card
                // reveal.
                spriteBatch.Draw(textures[16], new Rectangle(0, 0, 800, 600), new Color(leaveTransInt, leaveTransInt, leaveTransInt, leaveTransInt));
        }
    }
}
