/*
 * Runs one side-scrolling platform level. The world scrolls: every world object and the ground
 * rectangle are shifted by each frame's change in character.MapPosition. When a block stops that
 * move, the shift is taken back one list at a time. Update builds the level on its first call,
 * then runs one of four modes: a sped-up fade transition, an intro run-in, a paused item dialog,
 * or full gameplay. Gameplay switches on dimension: the key and solid blocks belong to the
 * dimension view, the item pickup to the normal view. Holding the key and touching the gate column
 * in removeSprites starts a timed removal driven from the top of Update.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace Sample
{
    /// <summary>
    /// Adds a key, a removable gate column and a one-time item pickup to the inherited level state:
    /// blocks, otherBlocks, cardS, signs, bossSpirit, groundRect, the menu and transition fields.
    /// </summary>
    class Forest : Meadow
    {
        /// <summary>
        /// Set when the key is picked up in the dimension view. From then on, touching any
        /// removeSprites entry starts the gate removal, and Draw stops drawing the key.
        /// </summary>
        bool gotKey = false;
        /// <summary>
        /// While true, Update calls removeBlockTime every frame before anything else. It is cleared
        /// when removeSprites becomes empty.
        /// </summary>
        bool removeBlocks = false;
        /// <summary>
        /// Frames since the last gate piece was removed; it goes back to 0 on reaching 8.
        /// </summary>
        int removeTimer = 0;
        /// <summary>
        /// True while the found-item dialog is up. Update then only runs controller, so the world
        /// is frozen, and Draw shows the dialog on top of everything.
        /// </summary>
        bool foundKeyDialog = false;
        /// <summary>
        /// Gate column, solid in both views; once removal starts, it loses its entry at index 0
        /// every 8 frames.
        /// </summary>
        List<Sprite> removeSprites = new List<Sprite>();
        /// <summary>
        /// Created in BuildLevel, so it is only set after the first Update has run.
        /// </summary>
        Sprite key;
        /// <summary>
        /// Item pickup. It is null when not created or once collected, and every use checks for
        /// null.
        /// </summary>
        Sprite itemPic;
        /// <summary>
        /// Pad state from the previous controller call, used to detect a B release: down last time,
        /// up now.
        /// </summary>
        GamePadState prevPad;
        /// <summary>
        /// The item sprite is only created when both item and foundtheStone are false. The
        /// character starts at (-102, 350) with RunIn set, so Update plays the intro branch until
        /// RunIn is cleared elsewhere.
        /// </summary>
        public Forest(Texture2D[] textures, PlayerIndex index, Player player, MonsterCards MC, bool item, SoundBank soundBank, bool foundtheStone, bool playingFirstTime)
            : base(textures, index, player, MC, item, soundBank, playingFirstTime)
        {
            prevPad = GamePad.GetState(index);
            if(!item && !foundtheStone)itemPic = new Sprite(textures[78], new Vector2(921, 465));
            this.index = index;
            this.textures = textures;
            character = new Character(textures, new Vector2(-102, 350), index, -3000, soundBank);
            character.RunIn = true;
            left[0] = false;
            left[1] = false;
            left[2] = false;
            left[3] = false;
            left[4] = false;
            // rects through rects5 are five rows of three 1280x50 strips, at y 0, 50, 100, 150 and
            // 200, each row spanning x 0 to 3840. Draw tiles textures[39] over them and over
            // copies at +250 and +500 for the dimension background.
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
        public override void Update(GameTime gameTime)
        {
            // BattleCount before this frame's character.Update. It is written back below on the
            // first blocked horizontal move, so a step that gets undone leaves the count as it
            // was.
            int check = character.BattleCount;
            // Runs before the mode checks, so the gate keeps disappearing during transitions, the
            // intro, the menu and the item dialog.
            if (removeBlocks)removeBlockTime();
            // BuildLevel sets doThisOnce, so the level is filled exactly once, on the first
            // Update, before key is read below.
            if (!doThisOnce)BuildLevel();
            dimensionUpdate();
            // transition runs up to four times per frame, each call behind the same test. The
            // effect plays four times as fast and stops as soon as it ends.
            if (transitionGoing || transitionColor != 0)
            {
                transition();
                if (transitionGoing || transitionColor != 0)transition();
                if (transitionGoing || transitionColor != 0)transition();
                if (transitionGoing || transitionColor != 0)transition();
            }
            else
            {
                // Intro mode: the character runs in with no scrolling, collisions or pickups. Only
                // the title slide, character.Update and the sign check run.
                if (character.RunIn)
                {
                    // Title slide: while titleIn, titleX grows by 5 per frame, and titleIn turns
                    // off on the first frame it exceeds 50 (45 to 50 keeps sliding, 50 to 55
                    // stops). delayTimer then counts down to 0, and titleX falls by 5 per frame
                    // until it is -231 or less, where the 201-wide title ends at x -30, off
                    // screen.
                    if (titleX > -231)
                    {
                        if(titleIn)
                        {
                            titleX += 5;
                            if (titleX > 50)titleIn = false;
                        }
                        else if(delayTimer != 0)delayTimer--;
                        else titleX -= 5;
                    }
                    character.Update(gameTime, dimension);
                    Rectangle charRect = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);
                    // The sign's trigger box is 110x100, starting 17 px left of and 43 px above
                    // the sign point. signsShow[0] is recomputed every frame, so the popup only
                    // shows while the player touches it.
                    if (charRect.Intersects(new Rectangle((int)signs[0].X-17, (int)signs[0].Y-43, 110, 100)))
                    {
                        signsShow[0] = true;
                    }
                    else
                    {
                        signsShow[0] = false;
                    }
                }
                else if(foundKeyDialog)controller();
                else
                {
                    // An open guide overlay forces the menu on, which in turn stops
                    // character.Update below.
                    if (Guide.IsVisible)menu = true;
                    // Boss contact compares a 75x75 box at the spirit's position with the player
                    // box (sprite X + 30, 58 wide, full texture height). The first contact marks
                    // the spirit defeated and sets inBattle; Draw then hides it and this test
                    // stops running.
                    if (!bossSpirit.Defeated)
                    {
                        Rectangle playerRect = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);
                        Rectangle spirit = new Rectangle((int)bossSpirit.X, (int)bossSpirit.Y, 75, 75);
                        if (spirit.Intersects(playerRect))
                        {
                            bossSpirit.Defeated = true;
                            inBattle = true;
                        }
                    }
                    if (titleX > -231)
                    {
                        if(titleIn)
                        {
                            titleX += 5;
                            if (titleX > 50)titleIn = false;
                        }
                        else if(delayTimer != 0)delayTimer--;
                        else titleX -= 5;
                    }
                    controller();
                    // Snapshot of screen position, map origin and key position before the move;
                    // collisions below restore parts of the frame to these values. pos2 minus the
                    // current MapPosition is the amount each world object is moved back. For
                    // example, if MapPosition.X goes from 0 to -5, pos2.X - MapPosition.X is 5,
                    // and every object moves 5 px left, as the map origin did.
                    Vector2 pos = character.Position;
                    Vector2 pos2 = character.MapPosition;
                    Vector2 pos3 = key.Position;
                    // With the menu open the character does not move, so every shift below is
                    // zero.
                    if(!menu)character.Update(gameTime, dimension);
                    bool finish = false;
                    Rectangle charRect = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);
                    // Cards touched by the player box are removed in both views. The i-- keeps the
                    // loop from skipping the card that moves into the freed slot.
                    for (int i = 0; i < cardS.Count; i++)
                    {
                        Rectangle pickup = new Rectangle((int)cardS[i].X, (int)cardS[i].Y, 57, 59);
                        if (charRect.Intersects(pickup))
                        {
                            cardS.RemoveAt(i);
                            i--;

                        }
                    }
                    if (charRect.Intersects(new Rectangle((int)signs[0].X - 17, (int)signs[0].Y - 43, 110, 100)))
                    {
                        signsShow[0] = true;
                    }
                    else
                    {
                        signsShow[0] = false;
                    }
                    // The key can only be taken in the dimension view, using an 11x18 pickup box
                    // at its position.
                    if (dimension)
                    {
                        if (!gotKey)
                        {
                            Rectangle pickup = new Rectangle((int)key.X, (int)key.Y, 11, 18);
                            if (pickup.Intersects(charRect))
                            {
                                gotKey = true;
                                soundBank.PlayCue("collectCard");
                            }
                        }
                    }
                    // The item can only be taken in the normal view while canUseItem1 is false.
                    // Taking it opens the dialog, which freezes gameplay from the next frame.
                    if (!canUseItem1 && itemPic != null && !dimension)
                    {
                        Rectangle pickup = new Rectangle((int)itemPic.X, (int)itemPic.Y, 44, 44);
                        if (pickup.Intersects(charRect))
                        {
                            foundKeyDialog = true;
                            itemPic = null;
                            soundBank.PlayCue("collectCard");
                        }
                    }
                    bool ground = false;
                    // The ground rectangle only follows the map vertically; the other world
                    // objects follow both axes.
                    groundRect.Y -= (int)(pos2.Y - character.MapPosition.Y);
                    for (int i = 0; i < signs.Count; i++)
                    {
                        signs[i] = new Vector2(signs[i].X - (pos2.X - character.MapPosition.X), signs[i].Y - (pos2.Y - character.MapPosition.Y));
                    }
                    // Boss, cards, key and item are shifted before the block loops, so every undo
                    // below has to give them the delta back too.
                    bossSpirit.Position = new Vector2(bossSpirit.X - (pos2.X - character.MapPosition.X), bossSpirit.Y - (pos2.Y - character.MapPosition.Y));
                    for (int i = 0; i < cardS.Count; i++)
                    {
                        cardS[i].Position = new Vector2(cardS[i].X - (pos2.X - character.MapPosition.X), cardS[i].Y - (pos2.Y - character.MapPosition.Y));
                    }
                    key.Y -= pos2.Y - character.MapPosition.Y;
                    key.X -= pos2.X - character.MapPosition.X;
                    key.Update(gameTime);
                    if (itemPic != null)
                    {
                        itemPic.Y -= pos2.Y - character.MapPosition.Y;
                        itemPic.X -= pos2.X - character.MapPosition.X;
                        itemPic.Update(gameTime);
                    }
                    // Each gate entry is shifted at the start of its own pass, so during pass i
                    // only entries 0 to i have moved; that is why the undo loops run j from i down
                    // to 0. The otherBlocks and blocks loops have not shifted yet. They compute
                    // the delta afresh from MapPosition, which an undo has already restored, so
                    // their own shift for that axis becomes zero.
                    for(int i = 0; i < removeSprites.Count; i++)
                    {
                        removeSprites[i].Position = new Vector2(removeSprites[i].Position.X - (pos2.X - character.MapPosition.X), removeSprites[i].Position.Y - (pos2.Y - character.MapPosition.Y));
                        removeSprites[i].Update(gameTime);
                        // A 10-px foot strip starting at the character's bottom row, used only for
                        // the gate landing test.
                        charRect = new Rectangle((int)character.X + 30, (int)character.Y + character.Texture.Height - 1, 58, 10);
                        Rectangle bottomRect = new Rectangle((int)removeSprites[i].X, (int)removeSprites[i].Y, removeSprites[i].Texture.Width, removeSprites[i].Texture.Height);
                        // Landing area: the piece inset 5 px on each side, counting only its top
                        // Height - 33 rows.
                        Rectangle middleRect = new Rectangle((int)removeSprites[i].X+5, (int)removeSprites[i].Y, removeSprites[i].Texture.Width-10, removeSprites[i].Texture.Height - 33);

                        // A landing needs the feet in the landing area while falling or not
                        // jumping, so a rising jump passes through until fall is set.
                        if ((middleRect.Intersects(charRect) && character.fall) || (middleRect.Intersects(charRect) && !character.Jump))
                        {
                            // With the key held, touching any gate piece from above or from the
                            // side starts the removal.
                            if (gotKey)removeBlocks = true;
                            // Undo of the vertical move: every object shifted so far gets the
                            // delta back; key, character Y and MapPositionY return to the
                            // snapshot; ground marks the character as supported, so the fall step
                            // at the end is skipped.
                            for (int j = i; j > -1; j--)
                            {
                                removeSprites[j].Y += pos2.Y - character.MapPosition.Y;
                                removeSprites[j].Update(gameTime);
                            }
                            for (int j = 0; j < signs.Count; j++)signs[j] = signs[j] + new Vector2(0, pos2.Y - character.MapPosition.Y);
                            bossSpirit.Position += new Vector2(0, pos2.Y - character.MapPosition.Y);
                            for (int j = 0; j < cardS.Count; j++)cardS[j].Y += pos2.Y - character.MapPosition.Y;
                            if (itemPic != null)itemPic.Y += pos2.Y - character.MapPosition.Y;
                            // Only the key's Y goes back to the snapshot here; its X shift stays.
                            key.Y = pos3.Y;
                            groundRect.Y += (int)(pos2.Y - character.MapPosition.Y);
                            character.Y = pos.Y;
                            character.MapPositionY = pos2.Y;
                            ground = true;
                            key.Update(gameTime);
                        }
                        // When not jumping, the side box starts 4 px lower, so a body box
                        // overlapping just the top 4 px of the piece is not a side hit; while
                        // jumping the full piece counts.
                        if(!character.Jump)bottomRect = new Rectangle((int)removeSprites[i].X, (int)removeSprites[i].Y + 4, removeSprites[i].Texture.Width, removeSprites[i].Texture.Height);
                        // The side test uses the full body box again instead of the foot strip.
                        charRect = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);

                        // Side hit: the horizontal move is undone the same way as the vertical
                        // one, but the ground rectangle is left alone because it never moves in X.
                        if (bottomRect.Intersects(charRect))
                        {
                            if (gotKey)removeBlocks = true;
                            for (int j = i; j > -1; j--)
                            {
                                removeSprites[j].X += pos2.X - character.MapPosition.X;
                                removeSprites[j].Update(gameTime);
                            }
                            for (int j = 0; j < signs.Count; j++)signs[j] = signs[j]+ new Vector2(pos2.X - character.MapPosition.X, 0);
                            if (itemPic != null)itemPic.X += pos2.X - character.MapPosition.X;
                            bossSpirit.Position += new Vector2(pos2.X - character.MapPosition.X, 0);
                            for (int j = 0; j < cardS.Count; j++)cardS[j].X += pos2.X - character.MapPosition.X;
                            character.X = pos.X;
                            key.X = pos3.X;
                            character.MapPositionX = pos2.X;
                            key.Update(gameTime);
                            // finish limits the BattleCount restore to the first side hit of the
                            // frame, across all three block lists.
                            if (!finish)
                            {
                                finish = true;
                                character.BattleCount = check;
                            }
                        }
                    }
                    charRect = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);
                    // Unlike the gate loop, landing on otherBlocks and blocks is tested with this
                    // full body box, not the foot strip.
                    for (int i = 0; i < otherBlocks.Count; i++)
                    {
                        otherBlocks[i].Position = new Vector2(otherBlocks[i].Position.X - (pos2.X - character.MapPosition.X), otherBlocks[i].Position.Y - (pos2.Y - character.MapPosition.Y));
                        otherBlocks[i].Update(gameTime);
                        Rectangle bottomRect = new Rectangle((int)otherBlocks[i].X, (int)otherBlocks[i].Y, otherBlocks[i].Texture.Width, otherBlocks[i].Texture.Height);
                        Rectangle middleRect = new Rectangle((int)otherBlocks[i].X + 5, (int)otherBlocks[i].Y, otherBlocks[i].Texture.Width - 10, otherBlocks[i].Texture.Height - 33);

                        // The gate column was fully shifted in its own loop, so a landing here
                        // restores all of removeSprites but only otherBlocks 0 to i.
                        if ((middleRect.Intersects(charRect) && character.fall) || (middleRect.Intersects(charRect) && !character.Jump))
                        {
                            for (int j = i; j > -1; j--)
                            {
                                otherBlocks[j].Y += pos2.Y - character.MapPosition.Y;
                                otherBlocks[j].Update(gameTime);
                            }
                            for (int j = 0; j < removeSprites.Count; j++)
                            {
                                removeSprites[j].Y += pos2.Y - character.MapPosition.Y;
                                removeSprites[j].Update(gameTime);
                            }
                            bossSpirit.Position += new Vector2(0, pos2.Y - character.MapPosition.Y);
                            for (int j = 0; j < signs.Count; j++)signs[j] = signs[j]+new Vector2(0, pos2.Y - character.MapPosition.Y);
                            for (int j = 0; j < cardS.Count; j++)cardS[j].Y += pos2.Y - character.MapPosition.Y;
                            if (itemPic != null)itemPic.Y += pos2.Y - character.MapPosition.Y;
                            key.Y = pos3.Y;
                            groundRect.Y += (int)(pos2.Y - character.MapPosition.Y);
                            character.Y = pos.Y;
                            character.MapPositionY = pos2.Y;
                            ground = true;
                            key.Update(gameTime);
                        }
                        // Same 4 px rule as for the gate: overlap with a piece's top 4 px is not a
                        // side hit unless jumping.
                        if (!character.Jump)bottomRect = new Rectangle((int)otherBlocks[i].X, (int)otherBlocks[i].Y + 4, otherBlocks[i].Texture.Width, otherBlocks[i].Texture.Height);

                        if (bottomRect.Intersects(charRect))
                        {
                            for (int j = i; j > -1; j--)
                            {
                                otherBlocks[j].X += pos2.X - character.MapPosition.X;
                                otherBlocks[j].Update(gameTime);
                            }
                            for (int j = 0; j < removeSprites.Count; j++)
                            {
                                removeSprites[j].X += pos2.X - character.MapPosition.X;
                                removeSprites[j].Update(gameTime);
                            }
                            bossSpirit.Position += new Vector2(pos2.X - character.MapPosition.X, 0);
                            for (int j = 0; j < signs.Count; j++)signs[j] = signs[j] + new Vector2(pos2.X - character.MapPosition.X, 0);
                            for (int j = 0; j < cardS.Count; j++)cardS[j].X += pos2.X - character.MapPosition.X;
                            if (itemPic != null)itemPic.X += pos2.X - character.MapPosition.X;
                            character.X = pos.X;
                            character.MapPositionX = pos2.X;
                            key.X = pos3.X;
                            key.Update(gameTime);
                            if (!finish)
                            {
                                finish = true;
                                character.BattleCount = check;
                            }
                        }
                    }
                    charRect = new Rectangle((int)character.X + 30, (int)character.Y, 58, character.Texture.Height);
                    // Blocks are shifted in both views to stay aligned with the map, but only
                    // collide in the dimension view; in the normal view the player passes through
                    // them.
                    for (int i = 0; i < blocks.Count; i++)
                    {
                        blocks[i].Position = new Vector2(blocks[i].Position.X - (pos2.X - character.MapPosition.X), blocks[i].Position.Y - (pos2.Y - character.MapPosition.Y));
                        blocks[i].Update(gameTime);
                        if (dimension)
                        {
                            Rectangle bottomRect = new Rectangle((int)blocks[i].X, (int)blocks[i].Y, blocks[i].Texture.Width, blocks[i].Texture.Height);
                            Rectangle middleRect = new Rectangle((int)blocks[i].X + 5, (int)blocks[i].Y, blocks[i].Texture.Width - 10, blocks[i].Texture.Height - 33);
                            // As the last list, a landing here restores otherBlocks and
                            // removeSprites in full and blocks only up to i.
                            if ((middleRect.Intersects(charRect) && character.fall) || (middleRect.Intersects(charRect) && !character.Jump))
                            {
                                for (int j = i; j > -1; j--)
                                {
                                    blocks[j].Y += pos2.Y - character.MapPosition.Y;
                                    blocks[j].Update(gameTime);
                                }
                                for (int j = 0; j < otherBlocks.Count; j++)
                                {
                                    otherBlocks[j].Y += pos2.Y - character.MapPosition.Y;
                                    otherBlocks[j].Update(gameTime);
                                }
                                for (int j = 0; j < removeSprites.Count; j++)
                                {
                                    removeSprites[j].Y += pos2.Y - character.MapPosition.Y;
                                    removeSprites[j].Update(gameTime);
                                }
                                bossSpirit.Position += new Vector2(0, pos2.Y - character.MapPosition.Y);
                                for (int j = 0; j < signs.Count; j++)signs[j] = signs[j] + new Vector2(0, pos2.Y - character.MapPosition.Y);
                                if (itemPic != null)itemPic.Y += pos2.Y - character.MapPosition.Y;
                                for (int j = 0; j < cardS.Count; j++)cardS[j].Y += pos2.Y - character.MapPosition.Y;
                                groundRect.Y += (int)(pos2.Y - character.MapPosition.Y);
                                character.Y = pos.Y;
                                character.MapPositionY = pos2.Y;
                                ground = true;
                                key.Y = pos3.Y;
                                key.Update(gameTime);
                            }
                            if (!character.Jump)bottomRect = new Rectangle((int)blocks[i].X, (int)blocks[i].Y + 4, blocks[i].Texture.Width, blocks[i].Texture.Height);

                            if (bottomRect.Intersects(charRect))
                            {
                                for (int j = i; j > -1; j--)
                                {
                                    blocks[j].X += pos2.X - character.MapPosition.X;
                                    blocks[j].Update(gameTime);
                                }
                                for (int j = 0; j < removeSprites.Count; j++)
                                {
                                    removeSprites[j].X += pos2.X - character.MapPosition.X;
                                    removeSprites[j].Update(gameTime);
                                }
                                for (int j = 0; j < otherBlocks.Count; j++)
                                {
                                    otherBlocks[j].X += pos2.X - character.MapPosition.X;
                                    otherBlocks[j].Update(gameTime);
                                }
                                if (itemPic != null)itemPic.X += pos2.X - character.MapPosition.X;
                                bossSpirit.Position += new Vector2(pos2.X - character.MapPosition.X, 0);
                                for (int j = 0; j < signs.Count; j++)signs[j] = signs[j] + new Vector2(pos2.X - character.MapPosition.X, 0);
                                for (int j = 0; j < cardS.Count; j++)cardS[j].X += pos2.X - character.MapPosition.X;
                                character.X = pos.X;
                                character.MapPositionX = pos2.X;
                                key.X = pos3.X;
                                key.Update(gameTime);
                                if (!finish)
                                {
                                    finish = true;
                                    character.BattleCount = check;
                                }
                            }
                        }
                    }
                    // Fall step: with no ground contact and no landing this frame, the world,
                    // ground rectangle and map origin all move up 4 px, so the character drops 4
                    // px per frame relative to them. For example, groundRect.Y 600 becomes 596.
                    if (!charRect.Intersects(groundRect) && !ground)
                    {
                        key.Position -= new Vector2(0, 4);
                        key.Update(gameTime);
                        for (int i = 0; i < blocks.Count; i++)
                        {
                            blocks[i].Position -= new Vector2(0, 4);
                            blocks[i].Update(gameTime);
                        }
                        bossSpirit.Position -= new Vector2(0, 4);
                        for (int i = 0; i < otherBlocks.Count; i++)
                        {
                            otherBlocks[i].Position -= new Vector2(0, 4);
                            otherBlocks[i].Update(gameTime);
                        }
                        if (itemPic != null)
                        {
                            itemPic.Position -= new Vector2(0, 4);
                            itemPic.Update(gameTime);
                        }
                        for (int i = 0; i < removeSprites.Count; i++)
                        {
                            removeSprites[i].Position -= new Vector2(0,4);
                            removeSprites[i].Update(gameTime);
                        }
                        for (int i = 0; i < signs.Count; i++)signs[i] = signs[i] - new Vector2(0, 4);
                        for (int i = 0; i < cardS.Count; i++)cardS[i].Position -= new Vector2(0, 4);
                        // MapPosition.Y falls by 4, so next frame's deltas start from the moved
                        // origin.
                        character.MapPosition -= new Vector2(0, 4);
                        groundRect.Y -= 4;
                        onGroundPrev = false;
                        
                    }
                    else
                    {
                        // fall is cleared on solid ground. onGroundPrev makes the land cue play
                        // once, on the first grounded frame after a fall step.
                        character.fall = false;
                        if (!onGroundPrev)
                        {
                            soundBank.PlayCue("land");
                            onGroundPrev = true;
                        }
                    }
                    // Cards and boss are animated after all shifting and undoing, so they update
                    // at their final positions.
                    for (int i = 0; i < cardS.Count; i++)cardS[i].Update(gameTime);
                    bossSpirit.Update(gameTime);
                }
            }
        }
        /// <summary>
        /// While the item dialog is up, input only goes here and base.controller is not called.
        /// Releasing B closes the dialog, sets foundStone and plays the select cue.
        /// </summary>
        public override void controller()
        {
            GamePadState pad = GamePad.GetState(index);
            if (foundKeyDialog)
            {
                if (pad.IsButtonUp(Buttons.B) && prevPad.IsButtonDown(Buttons.B))
                {
                    foundKeyDialog = false;
                    foundStone = true;
                    this.soundBank.PlayCue("select");
                }
            }
            else base.controller();
            // Updated in both branches, so a B already held when the dialog opens closes it as
            // soon as it is released.
            prevPad = pad;
        }
        /// <summary>
        /// Called once from Update; doThisOnce blocks later calls. Positions are in map space. The
        /// revealing blocks climb in pairs 44 px apart, each pair about 26 px higher than the last:
        /// 969 and 1013 at y 464, then 1057 and 1101 at 437.
        /// </summary>
        public override void BuildLevel()
        {
            // Moves the boss to x 3600 and keeps its current Y.
            bossSpirit.Position = new Vector2(3600, bossSpirit.Position.Y);
            doThisOnce = true;
            //Revealing Blocks Section
            blocks.Add(new Sprite(textures[36], new Vector2(969, 464)));
            blocks.Add(new Sprite(textures[36], new Vector2(1013, 464)));
            blocks.Add(new Sprite(textures[36], new Vector2(1057, 437)));
            blocks.Add(new Sprite(textures[36], new Vector2(1101, 437)));
            blocks.Add(new Sprite(textures[36], new Vector2(1145, 410)));
            blocks.Add(new Sprite(textures[36], new Vector2(1189, 410)));
            blocks.Add(new Sprite(textures[36], new Vector2(1233, 384)));
            blocks.Add(new Sprite(textures[36], new Vector2(1277, 384)));
            blocks.Add(new Sprite(textures[36], new Vector2(1320, 357)));
            blocks.Add(new Sprite(textures[36], new Vector2(1364, 357)));//1st Platform
            blocks.Add(new Sprite(textures[36], new Vector2(1474, 402)));//2nd Platform
            blocks.Add(new Sprite(textures[36], new Vector2(2225, 358)));//3rd Platform
            blocks.Add(new Sprite(textures[36], new Vector2(2269, 358)));
            // The key sits 52 px above the third platform's blocks (358 - 306), so it can only be
            // reached standing on blocks that are solid only in the dimension view.
            key = new Sprite(textures[40], new Vector2(2288, 306));
            blocks.Add(new Sprite(textures[36], new Vector2(2313, 358)));
            blocks.Add(new Sprite(textures[36], new Vector2(2417, 358)));
            blocks.Add(new Sprite(textures[36], new Vector2(2519, 358)));
            blocks.Add(new Sprite(textures[36], new Vector2(2627, 358)));
            blocks.Add(new Sprite(textures[36], new Vector2(2671, 358)));
            blocks.Add(new Sprite(textures[36], new Vector2(2714, 384)));
            blocks.Add(new Sprite(textures[36], new Vector2(2758, 384)));
            blocks.Add(new Sprite(textures[36], new Vector2(2845, 410)));
            blocks.Add(new Sprite(textures[36], new Vector2(2888, 437)));
            blocks.Add(new Sprite(textures[36], new Vector2(2932, 437)));
            blocks.Add(new Sprite(textures[36], new Vector2(2975, 464)));
            blocks.Add(new Sprite(textures[36], new Vector2(3019, 464)));
            blocks.Add(new Sprite(textures[36], new Vector2(3064, 437)));
            blocks.Add(new Sprite(textures[36], new Vector2(3108, 437)));
            // Column at x 3108: five pieces 34 px apart, from y 437 up to 301.
            blocks.Add(new Sprite(textures[36], new Vector2(3108, 403)));
            blocks.Add(new Sprite(textures[36], new Vector2(3108, 369)));
            blocks.Add(new Sprite(textures[36], new Vector2(3108, 335)));
            blocks.Add(new Sprite(textures[36], new Vector2(3108, 301)));//4th Platform
            //Just Platforms
            otherBlocks.Add(new Sprite(textures[37], new Vector2(1344, 434))); //1st Platform
            otherBlocks.Add(new Sprite(textures[38], new Vector2(1409, 306)));//2nd Platform
            // Gate column at x 3282: five pieces 34 px apart from y 464 up to 328. Removal always
            // takes index 0, so pieces go bottom first; the textures[40] entry at index 3 goes
            // fourth.
            removeSprites.Add(new Sprite(textures[36], new Vector2(3282, 464)));
            removeSprites.Add(new Sprite(textures[36], new Vector2(3282, 430)));
            removeSprites.Add(new Sprite(textures[36], new Vector2(3282, 396)));
            removeSprites.Add(new Sprite(textures[40], new Vector2(3298, 401)));
            removeSprites.Add(new Sprite(textures[36], new Vector2(3282, 362)));
            removeSprites.Add(new Sprite(textures[36], new Vector2(3282, 328)));
            // signs and signsShow are parallel lists, so each sign needs its flag at the same
            // index.
            signs.Add(new Vector2(2000, 422));
            signsShow.Add(false);

        }
        /// <summary>
        /// Removes one gate entry every 8 calls, playing the gate cue; six entries take 48 frames.
        /// It only runs while removeBlocks is true. That flag is only set by touching an entry and
        /// is cleared when the list empties, so the list has entries whenever this runs.
        /// </summary>
        public void removeBlockTime()
        {
            removeTimer++;
            if(removeTimer == 8)
            {
                this.soundBank.PlayCue("gate");
                removeSprites.RemoveAt(0);
                removeTimer = 0;
                if(removeSprites.Count == 0)
                {
                    removeBlocks = false;
                }
            }
        }
        /// <summary>
        /// The dimension view draws a static tiled background that ignores MapPosition, then
        /// blocks, gate, key, platforms and character at full color. The normal view draws the
        /// scrolled backdrop, gate, sign popup, item and character, then blocks, cards and
        /// platforms faded by blockColor, and the title. Both then draw boss, menu, transition
        /// overlay and item dialog, each over the last.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (dimension)
            {
                for (int i = 0; i < rects.Length; i++)
                {
                    
                    //These are for the background
                    spriteBatch.Draw(textures[39], rects[i], Color.White);
                    spriteBatch.Draw(textures[39], rects2[i], Color.White);
                    spriteBatch.Draw(textures[39], rects3[i], Color.White);
                    spriteBatch.Draw(textures[39], rects4[i], Color.White);
                    spriteBatch.Draw(textures[39], rects5[i], Color.White);
                    // Copies at +250 and +500 extend the five rows: rows at 0 to 250, then 250 to
                    // 500, then only rects and rects2 at 500 to 600. That gives 12 bands per
                    // column, covering x 0 to 3840 and y 0 to 600.
                    spriteBatch.Draw(textures[39], new Rectangle(rects[i].X, rects[i].Y + 250, rects[i].Width, rects[i].Height), Color.White);
                    spriteBatch.Draw(textures[39], new Rectangle(rects2[i].X, rects2[i].Y + 250, rects2[i].Width, rects2[i].Height), Color.White);
                    spriteBatch.Draw(textures[39], new Rectangle(rects3[i].X, rects3[i].Y + 250, rects3[i].Width, rects3[i].Height), Color.White);
                    spriteBatch.Draw(textures[39], new Rectangle(rects4[i].X, rects4[i].Y + 250, rects4[i].Width, rects4[i].Height), Color.White);
                    spriteBatch.Draw(textures[39], new Rectangle(rects5[i].X, rects5[i].Y + 250, rects5[i].Width, rects5[i].Height), Color.White);
                    spriteBatch.Draw(textures[39], new Rectangle(rects[i].X, rects[i].Y + 500, rects[i].Width, rects[i].Height), Color.White);
                    spriteBatch.Draw(textures[39], new Rectangle(rects2[i].X, rects2[i].Y + 500, rects2[i].Width, rects2[i].Height), Color.White);
                }

                for (int i = 0; i < blocks.Count; i++)
                {
                    blocks[i].Draw(spriteBatch);
                }
                for(int i = 0; i < removeSprites.Count; i++)
                {
                    removeSprites[i].Draw(spriteBatch);
                }
                // The key stops being drawn once taken.
                if(!gotKey)key.Draw(spriteBatch);
                for (int i = 0; i < otherBlocks.Count; i++)
                {
                    otherBlocks[i].Draw(spriteBatch);
                }
                character.Draw(spriteBatch);
            }
            else
            {
                // Backdrop of two 2000x800 images placed side by side from the map origin, 4000 px
                // wide in all, so it scrolls with MapPosition.
                spriteBatch.Draw(textures[34], new Rectangle((int)character.MapPosition.X, (int)character.MapPosition.Y, 2000, 800), Color.White);
                spriteBatch.Draw(textures[35], new Rectangle((int)character.MapPosition.X + 2000, (int)character.MapPosition.Y, 2000, 800), Color.White);
                for(int i = 0; i < removeSprites.Count; i++)
                {
                    removeSprites[i].Draw(spriteBatch);
                }
                // The doThisOnce check keeps signsShow[0] from being read before BuildLevel has
                // added this level's flag.
                if (doThisOnce && signsShow[0])
                {
                    spriteBatch.Draw(textures[53], new Rectangle((int)signs[0].X - 182, (int)signs[0].Y - 244, 433, 217), Color.White);
                }
                if(itemPic != null)itemPic.Draw(spriteBatch);
                character.Draw(spriteBatch);
                // blockColor goes into all four channels, so blocks, cards and platforms fade
                // together in the normal view.
                Color blocksColor = new Color(blockColor, blockColor, blockColor, blockColor);
                for (int i = 0; i < blocks.Count; i++)
                {
                    blocks[i].Draw(spriteBatch, blocksColor);
                }
                for (int i = 0; i < cardS.Count; i++)
                {
                    cardS[i].Draw(spriteBatch, blocksColor);
                }
                for (int i = 0; i < otherBlocks.Count; i++)
                {
                    otherBlocks[i].Draw(spriteBatch, blocksColor);
                }

                //SpaceCards Section
                spriteBatch.Draw(textures[57], new Rectangle(titleX, 100, 201, 51), Color.White);
            }
            // The boss stops being drawn once contacted.
            if(!bossSpirit.Defeated)bossSpirit.Draw(spriteBatch);
            // Menu overlay: choice takes precedence over PLAYERSTATUS, which takes precedence over
            // the main menu. choiceNum picks one of two cursor spots and menuNUM one of three.
            if (menu)
            {
                if (choice)
                {
                    spriteBatch.Draw(textures[96], new Rectangle(295, 200, 210, 200), Color.White);
                    if (choiceNum == 0) spriteBatch.Draw(textures[14], new Rectangle(357, 261, 41, 34), Color.White);
                    else if (choiceNum == 1) spriteBatch.Draw(textures[14], new Rectangle(443, 261, 41, 34), Color.White);
                }
                else if (PLAYERSTATUS)
                {
                    spriteBatch.Draw(textures[97], new Rectangle(100, 70, 600, 381), Color.White);
                    spriteBatch.DrawString(MC.Font2, "LVL: " + player.Lvl.ToString(), new Vector2(139, 187), Color.White);
                    spriteBatch.DrawString(MC.Font2, player.EXP.ToString()+" exp", new Vector2(139, 250), Color.White);
                    spriteBatch.DrawString(MC.Font2, "HP: " + player.Health.ToString() + "/" + player.MaxHealth.ToString(), new Vector2(530, 250), Color.White);
                    spriteBatch.DrawString(MC.Font2, "CP: " + player.CardPower.ToString() + "/" + player.MaxCardPower.ToString(), new Vector2(530, 314), Color.White);
                    spriteBatch.DrawString(MC.Font2, "Zen: " + player.Zen.ToString(), new Vector2(300, 398), Color.White);
                }
                else
                {
                    spriteBatch.Draw(textures[95], new Rectangle(295, 200, 210, 200), Color.White);
                    if (menuNUM == 0) spriteBatch.Draw(textures[14], new Rectangle(412, 263, 41, 34), Color.White);
                    else if (menuNUM == 1) spriteBatch.Draw(textures[14], new Rectangle(400, 300, 41, 34), Color.White);
                    else if (menuNUM == 2) spriteBatch.Draw(textures[14], new Rectangle(370, 335, 41, 34), Color.White);
                }
            }
            // Full-screen overlay tinted with transitionColor in all four channels, drawn every
            // frame over everything except the item dialog.
            spriteBatch.Draw(textures[32], new Rectangle(0, 0, 1000, 800), new Color(transitionColor, transitionColor, transitionColor, transitionColor));
            // The dialog is drawn last so it stays readable over the transition overlay and menu.
            if (foundKeyDialog)
            {
                spriteBatch.Draw(textures[79], new Rectangle(100, 177, 600, 381), Color.White);
                spriteBatch.DrawString(MC.Font, "What's this? I think I should go back and show", new Vector2(115, 433), Color.White);
                spriteBatch.DrawString(MC.Font, "Gramps.", new Vector2(115, 461), Color.White);
            }
        }

    }
}
