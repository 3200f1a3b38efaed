/*
 * Holds the shared game state in static fields and gives the rest of the game input edge tests,
 * content loading, rectangle drawing and player collision against level cells. Each frame,
 * UpdateBefore samples the keyboard, mouse and gamepad into the current states, code in between
 * asks KeyPress and the like, and UpdateAfter copies current into last. Press and release tests
 * therefore compare this frame with the one before. LoadContent needs graphics and Content
 * assigned first, because it builds the one-pixel dot texture that DrawRec and sign drawing
 * stretch and tint. MoveCollision moves the player by its velocity and pushes it out of solid
 * cells, using the depths from GetIntersectionDepth.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Platform_Engine
{
    class Globals
    {
        public static Game1 game;
        /// <summary>
        /// Shared with DrawRec and GridSign, so draws through it only work between the caller's
        /// Begin and End, as SpriteBatch requires.
        /// </summary>
        public static SpriteBatch spriteBatch;
        public static GraphicsDevice graphics;
        public static ContentManager Content;

        public static KeyboardState keyboard;
        /// <summary>
        /// Assigned only in UpdateAfter, so during update code it holds the previous frame's state.
        /// </summary>
        public static KeyboardState keyboardLast;

        public static MouseState mouse;
        public static MouseState mouseLast;

        public static GamePadState gamepad;
        public static GamePadState gamepadLast;

        /// <summary>
        /// Pulsate reads this, so it must be assigned before Pulsate is called.
        /// </summary>
        public static GameTime gameTime;

        public static Random rand = new Random();

        public static Texture2D dot;
        public static SpriteFont font;

        public static Point MousePos
        {
            // Built from the snapshot taken in UpdateBefore, not from a fresh read of the mouse.
            get { return new Point(mouse.X, mouse.Y); }
        }



        public static void LoadContent()
        {
            // A single white pixel: tinting it gives exactly the tint color, and stretching it
            // fills any rectangle.
            dot = new Texture2D(graphics, 1, 1);
            dot.SetData(new[] { Color.White });
            View.Initialize();
            View3d.Initialize();
            Client.LoadContent();
            Editor.LoadContent();
            font = Load<SpriteFont>("Font1");
        }

        /// <summary>
        /// Moves the player by one step of velocity. It then handles each solid cell near the
        /// player in turn, pushing the player out of it, and rebuilds the four contact flags from
        /// false.
        /// </summary>
        public static void MoveCollision(Player player, Level level)
        {
            // Captured before the move, so the side the player came from decides the push
            // direction even after it has sunk into a cell.
            Rectangle playerRecBefore = player.colRec;
            // Remembered so that horizontal speed is damped only on the frame the player lands,
            // not on every frame it stands.
            bool wasOnGround = player.collisions.bottom;

            player.collisions.bottom = false;
            player.collisions.top = false;
            player.collisions.left = false;
            player.collisions.right = false;

            player.position += player.velocity;

            // The cell range is widened by one cell on each side. With gridSize 32 and a rectangle
            // spanning x 40 to 70, left is 0 and right is 4. Cells outside the level are skipped
            // by the bounds test below.
            int left = (int)Math.Floor((float)player.colRec.Left / level.gridSize) - 1;
            int right = (int)Math.Ceiling((float)player.colRec.Right / level.gridSize) + 1;
            int top = (int)Math.Floor((float)player.colRec.Top / level.gridSize) - 1;
            int bottom = (int)Math.Ceiling((float)player.colRec.Bottom / level.gridSize) + 1;

            for (int y = top; y <= bottom; y++)
            {
                for (int x = left; x <= right; x++)
                {
                    if (x >= 0 && x < level.width && y >= 0 && y < level.height)
                    {
                        if (level.IsSolid(x, y))
                        {

                            Rectangle levelRec = level.getGridRec(x, y);

                            Vector2 overlap = GetIntersectionDepth(player.colRec, levelRec);

                            // Zero means the player only touches the cell or is apart from it.
                            // Such cells still feed the contact flags below.
                            if (overlap != Vector2.Zero)
                            {
                                float overlapWidth = Math.Abs(overlap.X);
                                float overlapHeight = Math.Abs(overlap.Y);
                                bool yRes = false;

                                // Resolve vertically when the overlap is shallower in Y. For
                                // example, falling 3 pixels into a floor cell with 20 pixels of
                                // horizontal overlap snaps the player up. If no vertical push
                                // happens, yRes stays false and the same cell is tried
                                // horizontally.
                                if (overlapHeight < overlapWidth)
                                {
                                    // Push up only onto an exposed top face. If the cell above is
                                    // also solid, the seam between them is not a floor, so the
                                    // horizontal branch gets the chance instead.
                                    if (playerRecBefore.Center.Y <= levelRec.Center.Y && y > 0)
                                    {
                                        if (!level.IsSolid(x, y - 1))
                                        {
                                            player.position.Y = levelRec.Top - player.size.Y;
                                            if (player.velocity.Y > 0)
                                                player.velocity.Y = 0;
                                            // Damps horizontal speed to 0.4 of its value on the
                                            // landing frame only, so a run at 5 becomes 2.
                                            if (!wasOnGround)
                                                player.velocity.X *= 0.4f;
                                            yRes = true;
                                        }
                                    }
                                    else if (y + 1 < level.height && !level.IsSolid(x, y + 1))
                                    {
                                        // The player came from below, so it goes under the cell,
                                        // but only when the cell beneath this one is open.
                                        player.position.Y = levelRec.Bottom;
                                        if (player.velocity.Y < 0)
                                            player.velocity.Y = 0;
                                        yRes = true;
                                    }
                                }
                                if (!yRes)
                                {
                                    // The same exposed-face rule applies sideways. The player goes
                                    // to the left of the cell only when the cell to its left is
                                    // open, and to the right only when the cell to its right is
                                    // open.
                                    if (playerRecBefore.Center.X <= levelRec.Center.X && x > 0)
                                    {
                                        if (!level.IsSolid(x - 1, y))
                                        {
                                            player.position.X = levelRec.Left - player.size.X;

                                            if (player.velocity.X > 0)
                                                player.velocity.X = 0;
                                        }
                                    }
                                    else if (x + 1 < level.width && !level.IsSolid(x + 1, y))
                                    {
                                        player.position.X = levelRec.Right;

                                        if (player.velocity.X < 0)
                                            player.velocity.X = 0;
                                    }
                                }
                            }

                            // Contact flags need exact edge equality while the other axis
                            // overlaps. They are set when the player's edge lies exactly on the
                            // cell's edge, as after the snaps above, not merely when it is near.
                            if (levelRec.Top < player.colRec.Bottom && levelRec.Bottom > player.colRec.Top)
                            {
                                if (levelRec.Left == player.colRec.Right)
                                    player.collisions.right = true;
                                if (levelRec.Right == player.colRec.Left)
                                    player.collisions.left = true;
                            }

                            if (levelRec.Right > player.colRec.Left && levelRec.Left < player.colRec.Right)
                            {
                                if (levelRec.Top == player.colRec.Bottom)
                                    player.collisions.bottom = true;
                                if (levelRec.Bottom == player.colRec.Top)
                                    player.collisions.top = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns how far A must move on each axis to leave B, signed to push A away from B's
        /// center, or zero when they only touch or are apart. With A at (0,0,10,10) and B at
        /// (8,0,10,10), distanceX is -8, so depthX is -10 + 8 = -2. distanceY is 0, which takes the
        /// negative branch, so depthY is -10.
        /// </summary>
        public static Vector2 GetIntersectionDepth(Rectangle rectA, Rectangle rectB)
        {
            // Calculate half sizes.
            float halfWidthA = rectA.Width / 2.0f;
            float halfHeightA = rectA.Height / 2.0f;
            float halfWidthB = rectB.Width / 2.0f;
            float halfHeightB = rectB.Height / 2.0f;

            // Calculate centers.
            Vector2 centerA = new Vector2(rectA.Left + halfWidthA, rectA.Top + halfHeightA);
            Vector2 centerB = new Vector2(rectB.Left + halfWidthB, rectB.Top + halfHeightB);

            // Calculate current and minimum-non-intersecting distances between centers.
            float distanceX = centerA.X - centerB.X;
            float distanceY = centerA.Y - centerB.Y;
            float minDistanceX = halfWidthA + halfWidthB;
            float minDistanceY = halfHeightA + halfHeightB;

            // If we are not intersecting at all, return (0, 0).
            if (Math.Abs(distanceX) >= minDistanceX || Math.Abs(distanceY) >= minDistanceY)
                return Vector2.Zero;

            // Calculate and return intersection depths.
            float depthX = distanceX > 0 ? minDistanceX - distanceX : -minDistanceX - distanceX;
            float depthY = distanceY > 0 ? minDistanceY - distanceY : -minDistanceY - distanceY;
            return new Vector2(depthX, depthY);
        }

        private static BasicEffect CreateBasicEffect(bool textured, bool colored)
        {
            BasicEffect basicEffect = new BasicEffect(graphics, null);
            basicEffect.FogEnabled = false;
            basicEffect.LightingEnabled = false;
            basicEffect.TextureEnabled = textured;
            basicEffect.VertexColorEnabled = colored;
            return basicEffect;
        }

        /// <summary>
        /// Must run before any input query in the frame, so that all queries see the same snapshot.
        /// </summary>
        public static void UpdateBefore()
        {
            keyboard = Keyboard.GetState();
            mouse = Mouse.GetState();
            gamepad = GamePad.GetState(PlayerIndex.One);
        }

        /// <summary>
        /// Must run after all input queries. If it runs early, press and release edges are lost; if
        /// it is skipped, they repeat on the next frame.
        /// </summary>
        public static void UpdateAfter()
        {
            View.Update();
            View3d.Update();
            keyboardLast = keyboard;
            mouseLast = mouse;
            gamepadLast = gamepad;
        }

        public static bool KeyDown(Keys key)
        {
            return keyboard.IsKeyDown(key);
        }
        public static bool KeyPress(Keys key)
        {
            // True only on the first frame a key is held, and KeyRelease only on the first frame
            // it is up again.
            return keyboard.IsKeyDown(key) && !keyboardLast.IsKeyDown(key);
        }
        public static bool KeyRelease(Keys key)
        {
            return !keyboard.IsKeyDown(key) && keyboardLast.IsKeyDown(key);
        }

        /// <summary>
        /// A true argument tests the left button and false tests the right. The press and release
        /// tests below follow the same edge rule as the keys.
        /// </summary>
        public static bool MouseDown(bool left)
        {
            if (left)
                return mouse.LeftButton == ButtonState.Pressed;
            else
                return mouse.RightButton == ButtonState.Pressed;
        }
        public static bool MousePress(bool left)
        {
            if (left)
                return mouse.LeftButton == ButtonState.Pressed && mouseLast.LeftButton != ButtonState.Pressed;
            else
                return mouse.RightButton == ButtonState.Pressed && mouseLast.RightButton != ButtonState.Pressed;
        }
        public static bool MouseRelease(bool left)
        {
            if (left)
                return mouse.LeftButton != ButtonState.Pressed && mouseLast.LeftButton == ButtonState.Pressed;
            else
                return mouse.RightButton != ButtonState.Pressed && mouseLast.RightButton == ButtonState.Pressed;
        }

        /// <summary>
        /// Reads the gamepad of player one only, as sampled in UpdateBefore.
        /// </summary>
        public static bool ButtonDown(Buttons button)
        {
            return gamepad.IsButtonDown(button);
        }
        public static bool ButtonPress(Buttons button)
        {
            return gamepad.IsButtonDown(button) && !gamepadLast.IsButtonDown(button);
        }
        public static bool ButtonRelease(Buttons button)
        {
            return !gamepad.IsButtonDown(button) && gamepadLast.IsButtonDown(button);
        }

        /// <summary>
        /// Passes the request through to Content, which must be assigned before any load.
        /// </summary>
        public static T Load<T>(string path)
        {
            return Content.Load<T>(path);
        }
        public static Texture2D Load(string path)
        {
            return Content.Load<Texture2D>(path);
        }

        /// <summary>
        /// The shorter overloads fill in no view, no outline, a black outline color and an outline
        /// width of 1.
        /// </summary>
        public static void DrawRec(Rectangle rec, Color color)
        {
            DrawRec(rec, color, false, false, Color.Black, 1);
        }

        public static void DrawRec(Rectangle rec, Color color, bool view)
        {
            DrawRec(rec, color, view, false, Color.Black, 1);
        }

        public static void DrawRec(Rectangle rec, Color color, bool view, bool outlined)
        {
            DrawRec(rec, color, view, outlined, Color.Black, 1);
        }

        public static void DrawRec(Rectangle rec, Color color, bool view, bool outlined, Color outlineColor)
        {
            DrawRec(rec, color, view, outlined,outlineColor, 1);
        } 

        /// <summary>
        /// The view flag draws through View instead of straight to spriteBatch. The outline is four
        /// strips inside rec's edges that overlap at the corners. For rec (10,10,20,20) with width
        /// 2, the right strip covers x 28 to 30.
        /// </summary>
        public static void DrawRec(Rectangle rec, Color color, bool view, bool outlined, Color outlineColor, int outlineWidth)
        {
            if (view)
            {
                View.Draw(dot, rec, color);
                if (outlined)
                {
                    View.Draw(dot, new Rectangle(rec.Left, rec.Top, outlineWidth, rec.Height), outlineColor); //left
                    View.Draw(dot, new Rectangle(rec.Left, rec.Top, rec.Width, outlineWidth), outlineColor); //top
                    View.Draw(dot, new Rectangle(rec.Right - outlineWidth, rec.Top, outlineWidth, rec.Height), outlineColor); //right
                    View.Draw(dot, new Rectangle(rec.Left, rec.Bottom - outlineWidth, rec.Width, outlineWidth), outlineColor); //bottom
                }
            }
            else
            {
                spriteBatch.Draw(dot, rec, color);
                if (outlined)
                {
                    spriteBatch.Draw(dot, new Rectangle(rec.Left, rec.Top, outlineWidth, rec.Height), outlineColor); //left
                    spriteBatch.Draw(dot, new Rectangle(rec.Left, rec.Top, rec.Width, outlineWidth), outlineColor); //top
                    spriteBatch.Draw(dot, new Rectangle(rec.Right - outlineWidth, rec.Top, outlineWidth, rec.Height), outlineColor); //right
                    spriteBatch.Draw(dot, new Rectangle(rec.Left, rec.Bottom - outlineWidth, rec.Width, outlineWidth), outlineColor); //bottom
                }
            }
        }

        public static Color RandomColor()
        {
            // Next's upper bound is exclusive, so each channel runs from 0 to 254 and alpha is
            // always 255.
            return new Color((byte)rand.Next(0, 255), (byte)rand.Next(0, 255), (byte)rand.Next(0, 255), 255);
        }

        /// <summary>
        /// Only the millisecond part of the total time is used, so dec stays between 0 and 0.999.
        /// The result runs from max down to min and back over secs: with min 0, max 1, secs 1 and
        /// dec 0.25, it is 2 * |0.25 - 0.5| / 1 = 0.5.
        /// </summary>
        public static float Pulsate(float min, float max, float secs)
        {
            float dec = gameTime.TotalGameTime.Milliseconds / 1000f;
            // Folds dec into the range 0 to secs. With secs 0.3 and dec 0.75, dec becomes 0.45 and
            // then 0.15.
            while (dec > secs)
            {
                dec -= secs;
            }

            return min + (max - min) * 2 * Math.Abs(dec - secs / 2) / secs;
        }
    }
}
