/*
 * The player character. Update turns keyboard and gamepad input into velocity, cuts jumps short on
 * release, and adds gravity and clamps. It then passes movement to Globals.MoveCollision and picks
 * an animation from the resulting state. The collisions flags drive the ground and wall checks.
 * Positions are world pixels built from level cells via Client.level.gridSize, so Client.level
 * must be set before construction or Reset. Draw maps the current animation cell onto a 7-column
 * sheet of 32-pixel frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Linq;

namespace Platform_Engine
{
    class Player
    {
        public Texture2D spriteSheet;

        public Vector2 position;
        public Vector2 velocity;
        public Vector2 size;
        public float gravity;

        /// <summary>
        /// Read here for ground (bottom) and wall (left/right) contact. Nothing in this class
        /// writes these flags.
        /// </summary>
        public colSides collisions;

        /// <summary>
        /// (-1,-1) marks "no entry point", so Reset falls back to the level's playerStart.
        /// </summary>
        public Vector2 enterPos;

        // Animation info

        

        public int animationCell;        // The current animation cell (column).
        /// <summary>
        /// Start and end are inclusive cell indices on the sheet. UpdateAnimation wraps
        /// animationCell from end back to start.
        /// </summary>
        private int animationCellStart;  // The sheet cell where the animation begins.
        private int animationCellEnd;    // The sheet cell where the animation ends.
        private int animationTimer = 0;  // The time since we last updated the frame.
        public int animationDelay;      // The speed to play the animation.
        
        public bool facingLeft = false;
        /// <summary>
        /// Count the consecutive frames a direction is held by key or stick, and drop to 0 on
        /// release. In-air stick steering compares them against 10.
        /// </summary>
        private int leftButtonTime = 0;
        private int rightButtonTime = 0;

        // movement settings;

        public static float jumpSpeed = 9f;
        public static float airMoveSpeed = .3f;
        public static float groundMoveSpeed = .3f;
        public static float wallJumpVertSpeed = 10f;
        public static float wallJumpHorSpeed = 6f;

        /// <summary>
        /// Subtracted each grounded frame while no input points that way, so a speed of 5 stops in
        /// five frames.
        /// </summary>
        public static float groundFriction = 1f;

        public static float maxGroundVelocity = 5f;
        public static float maxHorizontalVelocity = 5f;
        public static float maxVerticalVelocity = 15f;
    
     

        /// <summary>
        /// Position and size are truncated to int, so fractional movement is dropped in the
        /// rectangle used for drawing.
        /// </summary>
        public Rectangle colRec { get { return new Rectangle((int)position.X, (int)position.Y, (int)size.X, (int)size.Y); } }
        public Vector2 center { get { return new Vector2(position.X + size.X / 2f, position.Y + size.Y / 2f); } }

        // Constructor
        public Player(Point startPos, Vector2 size, Texture2D spriteSheet)
        {
            this.size = size;
            position = new Vector2(startPos.X * Client.level.gridSize,startPos.Y * Client.level.gridSize);
            velocity = Vector2.Zero;
            gravity = .3f;
            collisions = new colSides();

            this.spriteSheet = spriteSheet;
            enterPos = new Vector2(-1,-1);
        }

        public void Update()
        {
            UpdateInput();

            // Releasing A while rising keeps 40% of the upward speed, giving short hops; e.g. -9
            // becomes -3.6.
            if (velocity.Y < 0 && Globals.ButtonRelease(Buttons.A))
            {
                velocity.Y *= 0.4f;
            }

            // Gravity is added every frame before clamping: a -9 jump returns to 0 after 30 frames
            // at 0.3, and falls are capped at 15.
            velocity.Y += gravity;

            velocity.X = MathHelper.Clamp(velocity.X, -maxHorizontalVelocity, maxHorizontalVelocity);
            velocity.Y = MathHelper.Clamp(velocity.Y, -maxVerticalVelocity, maxVerticalVelocity);
           

            // Called only after velocity is final for the frame, so the clamps above hold for the
            // move.
            Globals.MoveCollision(this,Client.level);


            UpdateAnimation();

            if (Globals.KeyPress(Keys.OemTilde)) { Reset(); }
        }

        public void Reset()
        {
            // Respawns at the level start unless an entry position was recorded. Both paths zero
            // velocity and force the idle frame.
            if (enterPos == new Vector2(-1, -1)){
                position = new Vector2(Client.level.playerStart.X * Client.level.gridSize, Client.level.playerStart.Y * Client.level.gridSize);
                velocity = Vector2.Zero;
                SetAnimation(12, 12, 20, true);
            } else {
                position = enterPos;
                velocity = Vector2.Zero;
                SetAnimation(12, 12, 20, true);
            }
        }

        public void UpdateInput()
        {
            // keys used to control movement: up, left, and right

            bool jumpKeys = Globals.KeyPress(Keys.Up) || Globals.ButtonPress(Buttons.A);
            // Left and Right use held state, while jump uses a press edge, so holding Up does not
            // repeat the jump.
            bool leftKeyDown = Globals.keyboard.IsKeyDown(Keys.Left);
            bool rightKeyDown = Globals.keyboard.IsKeyDown(Keys.Right);

            if (!leftKeyDown && !(Globals.gamepad.ThumbSticks.Left.X < 0)) leftButtonTime = 0; else leftButtonTime++;
            if (!rightKeyDown && !(Globals.gamepad.ThumbSticks.Left.X > 0)) rightButtonTime = 0; else rightButtonTime++;

            if (collisions.bottom) // on ground
            {
                if(rightKeyDown){ velocity.X = Math.Min(maxGroundVelocity, velocity.X + groundMoveSpeed); }
                if (leftKeyDown) { velocity.X = Math.Max(-maxGroundVelocity, velocity.X - groundMoveSpeed); }
                // Stick tilt scales the acceleration: a tilt of 0.5 adds 0.15 per frame. It is
                // clamped to ±maxGroundVelocity like the keys.
                if (Globals.gamepad.ThumbSticks.Left.X != 0f) { velocity.X = MathHelper.Clamp(velocity.X + groundMoveSpeed * Globals.gamepad.ThumbSticks.Left.X, -maxGroundVelocity, maxGroundVelocity); }
                // Friction applies only with no input toward that side, and stops at 0 without
                // overshoot; e.g. -3 becomes -2, -1, 0.
                if (!leftKeyDown && velocity.X < 0 && Globals.gamepad.ThumbSticks.Left.X >= 0) { velocity.X = Math.Min(velocity.X + groundFriction, 0); }
                if (!rightKeyDown && velocity.X > 0 && Globals.gamepad.ThumbSticks.Left.X <= 0) { velocity.X = Math.Max(velocity.X - groundFriction, 0); }
            }
            else // in air
            {
                // Keyboard air steering has no cap here. Update clamps the result to
                // maxHorizontalVelocity afterwards.
                if (rightKeyDown) { velocity.X += airMoveSpeed; }
                if (leftKeyDown) { velocity.X -= airMoveSpeed; }
                if (Globals.gamepad.ThumbSticks.Left.X != 0f) 
                {
                    float xAxis = Globals.gamepad.ThumbSticks.Left.X;
                    // Pushing right is ignored while collisions.left is set until rightButtonTime
                    // exceeds 10 frames. Pushing left is ignored in the same way with
                    // collisions.right and leftButtonTime.
                    if ((xAxis > 0 && (!collisions.left || rightButtonTime > 10)) || (xAxis < 0 && (!collisions.right || leftButtonTime > 10))) 
                    {
                        velocity.X += airMoveSpeed * Globals.gamepad.ThumbSticks.Left.X; 
                    }


                }

            }

            // Jumping key works if on ground
            if (jumpKeys)
            {
                // Jumps only from the ground, replacing any vertical speed with -jumpSpeed.
                if (collisions.bottom) // on ground
                {
                    velocity.Y = -jumpSpeed;
                }

            }
            
            
        }

        public void UpdateAnimation()
        {
            if (collisions.bottom)
            {
                if (Globals.KeyDown(Keys.Right) || Globals.KeyDown(Keys.Left) || Globals.gamepad.ThumbSticks.Left.X != 0f)
                {
                    SetAnimation(0, 4, 5, false); // creates the walk right or left animation
                }
                else
                {
                    SetAnimation(12, 12, 7, false); // if not walking create idle pose animation
                }
            }
            if (!collisions.bottom)
            {
                if (velocity.Y < 0)
                    SetAnimation(5, 8, 8, false); // create the jump animation
                else
                    SetAnimation(5, 8, 8, false); // create the falling animation
            }

            // Right is checked before Left, so when both are held the player faces left.
            if (Globals.KeyDown(Keys.Right) || Globals.gamepad.ThumbSticks.Left.X > 0) facingLeft = false;
            if (Globals.KeyDown(Keys.Left) || Globals.gamepad.ThumbSticks.Left.X < 0) facingLeft = true;

            animationTimer++; // increment the animation timer
            // With delay 5 over cells 0–4, each cell shows for 5 frames and the loop repeats every
            // 25 frames.
            if (animationTimer >= animationDelay)
            {
                animationTimer = 0;
                animationCell++;
                if (animationCell > animationCellEnd) animationCell = animationCellStart;
            }


        }

        private void SetAnimation(int beginCell, int endCell, int delay, bool resetAlways)
        {
            // Restarts only when the cell range changes or resetAlways is true. Calling it every
            // frame therefore keeps a running animation going instead of freezing it at the first
            // cell.
            if (!(animationCellStart == beginCell && animationCellEnd == endCell) || resetAlways)
            {
                animationCellStart = beginCell;
                animationCellEnd = endCell;
                animationDelay = delay;
                animationCell = beginCell;
            }
        }

        public void Draw()
        {
            // The sheet is 7 cells wide; e.g. cell 12 is column 5, row 1. The frame is stretched
            // into colRec.
            Point sheetCell = new Point(this.animationCell % 7, this.animationCell / 7);

            // Draw the specific animation cell from the sprite sheet.
            View.Draw(spriteSheet, colRec, new Rectangle(sheetCell.X * 32, sheetCell.Y * 32, 32, 32), Color.White, 0, Vector2.Zero, facingLeft ? SpriteEffects.FlipHorizontally : SpriteEffects.None);
        }


    }
}
