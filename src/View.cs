/*
 * A static 2D camera. position is the world point shown at the screen centre, and each Update
 * eases it toward gotoPosition by the fraction strength, then keeps it inside the clamp bounds.
 * relPos and relRec map world coordinates to screen pixels: subtract position, add half the zoomed
 * screen size, and scale by zoom. worldPos reverses this mapping. Every Draw overload passes down
 * to one of two full overloads, which transform the position or rectangle and call
 * Globals.spriteBatch, so they must run between the batch's Begin and End.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Platform_Engine
{   
    class View
    {
        public static Vector2 position = new Vector2(0,0);
        /// <summary>
        /// Screen pixels per world unit. The visible world size is the viewport divided by zoom, so
        /// 2 shows half as much.
        /// </summary>
        public static float zoom = 1;
        /// <summary>
        /// The share of the remaining gap closed per Update; at 0.1 a gap of 100 shrinks to 90,
        /// then 81.
        /// </summary>
        public static float strength = 0.1f;
        public static Vector2 gotoPosition = new Vector2(0, 0);

        /// <summary>
        /// Infinite defaults mean no clamping on that side until a caller sets a bound.
        /// </summary>
        public static float ClampLeft = -float.MaxValue;
        public static float ClampRight = float.MaxValue;
        public static float ClampTop = -float.MaxValue;
        public static float ClampBottom = float.MaxValue;

        /// <summary>
        /// Reads the viewport through Globals.graphics, so it is usable only after
        /// Game1.LoadContent sets it.
        /// </summary>
        public static Vector2 actualScreenSize { get { return new Vector2(Globals.graphics.Viewport.Width, Globals.graphics.Viewport.Height); } }
        public static Vector2 actualScreenCenter { get { return actualScreenSize / 2; } }
        /// <summary>
        /// An 800×640 viewport at zoom 2 gives 400×320 world units.
        /// </summary>
        public static Vector2 screenSize { get { return new Vector2(actualScreenSize.X / zoom, actualScreenSize.Y / zoom); } }
        public static Vector2 screenCenter { get { return screenSize / 2; } }

        public static float LeftSide { get { return position.X - screenCenter.X; } }
        public static float RightSide { get { return position.X + screenCenter.X; } }
        public static float BottomSide { get { return position.Y + screenCenter.Y; } }
        public static float TopSide{ get { return position.Y - screenCenter.Y; } }

        // initialise gameplay view (don't call this in an update method, likely in the intialize method
        public static void Initialize()
        {
            // Centres the view half a screen in, so at zoom 1 the world origin sits at the
            // top-left pixel.
            gotoPosition = actualScreenSize / 2;
            position = gotoPosition;
        }

        // updates view position
        public static void Update()
        {
            if (position != gotoPosition)
            {
                // Closes a fixed fraction of the gap each frame, so position approaches the target
                // geometrically. After n updates the gap is (1-strength)^n of the original.
                position += (gotoPosition - position) * strength;
            }
            // Clamps run after easing, so a gotoPosition outside the bounds is shown only as far
            // as the edge.
            CheckClamps();
        }

        // tilts view position inside clamps
        private static void CheckClamps()
        {
            // Each edge is pushed back separately. When the view is wider than the clamp range,
            // the right-edge rule overrides the left, and the centring below settles it.
            if (LeftSide < ClampLeft){
                position.X = (ClampLeft + screenCenter.X);
            }
            if (RightSide > ClampRight)
            {
                position.X = (ClampRight - screenCenter.X);
            }
            if (BottomSide > ClampBottom)
            {
                position.Y = (ClampBottom - screenCenter.Y);
            }
            if (TopSide < ClampTop)
            {
                position.Y = (ClampTop + screenCenter.Y);
            }
            // A view wider than the range is centred on it; e.g. ClampLeft 0, ClampRight 600 and
            // an 800-wide view give X 300.
            if ((LeftSide <= ClampLeft) && (RightSide >= ClampRight)){
                position.X = ClampLeft + (ClampRight - ClampLeft) / 2;
            }
            if ((TopSide <= ClampTop) && (BottomSide >= ClampBottom))
            {
                position.Y = ClampTop + (ClampBottom - ClampTop) / 2;
            }
        }

        // functions for easy use of view
        public static Vector2 relPos(Vector2 worldPos)
        {
            // World to screen pixels; the inverse of worldPos, since actualScreenCenter is
            // screenCenter * zoom.
            return ((worldPos - position + screenCenter) * zoom);
        }

        public static Rectangle relRec(Rectangle rec)
        {
            // Applies the same mapping as relPos to the corner and scales the size by zoom. Each
            // value is truncated to int separately.
            return new Rectangle((int)((rec.X - position.X + screenCenter.X) * zoom), (int)((rec.Y - position.Y + screenCenter.Y) * zoom), (int)(rec.Width * zoom), (int)(rec.Height * zoom));
        }

        public static Vector2 worldPos(Vector2 relPos)
        {
            // With zoom 2, position (400,320) and an 800×640 viewport, pixel (0,0) maps to world
            // (200,160).
            return (relPos - actualScreenCenter) / zoom + position;
        }

        /// <summary>
        /// The mouse position converted to world coordinates, for use with world-space rectangles.
        /// </summary>
        public static Vector2 MousePos { get { return worldPos(new Vector2(Globals.MousePos.X, Globals.MousePos.Y)); } }

        // reform of draw functions
        public static void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Draw(texture, position, null, color, 0, Vector2.Zero, Vector2.One, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color)
        {
            Draw(texture, position, sourceRectangle, color, 0, Vector2.Zero, Vector2.One, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation)
        {
            Draw(texture, position, sourceRectangle, color, rotation, Vector2.Zero, Vector2.One, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin)
        {
            Draw(texture, position, sourceRectangle, color, rotation, origin, Vector2.One, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, Vector2 scale)
        {
            Draw(texture, position, sourceRectangle, color, rotation, origin, scale, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Draw(texture, position, sourceRectangle, color, rotation, origin, new Vector2(scale,scale), effects, layerDepth);
        }
        /// <summary>
        /// Only the position is transformed. scale is multiplied by zoom so textures grow with it,
        /// while origin stays in texture pixels.
        /// </summary>
        public static void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            Globals.spriteBatch.Draw(texture, relPos(position), sourceRectangle, color, rotation, origin, scale * zoom, effects, layerDepth);
   
        }

        public static void Draw(Texture2D texture, Rectangle rectangle, Color color)
        {
            Draw(texture, rectangle, null, color, 0, Vector2.Zero, SpriteEffects.None, 0.0f);
        }

        public static void Draw(Texture2D texture, Rectangle rectangle, Rectangle? sourceRectangle, Color color)
        {
            Draw(texture, rectangle, sourceRectangle, color, 0.0f, Vector2.Zero, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Rectangle rectangle, Rectangle? sourceRectangle, Color color, float rotation)
        {
            Draw(texture, rectangle, sourceRectangle, color, rotation, Vector2.Zero, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Rectangle rectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin)
        {
            Draw(texture, rectangle, sourceRectangle, color, rotation, origin, SpriteEffects.None, 0);
        }
        public static void Draw(Texture2D texture, Rectangle rectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, SpriteEffects effects)
        {
            Draw(texture, rectangle, sourceRectangle, color, rotation, origin, effects, 0);
        }
        /// <summary>
        /// The rectangle goes through relRec, so zoom changes its size. Rotation and origin pass
        /// through unchanged.
        /// </summary>
        public static void Draw(Texture2D texture, Rectangle rectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, SpriteEffects effects, float layerDepth)
        {
            Globals.spriteBatch.Draw(texture, relRec(rectangle), sourceRectangle, color, rotation, origin, effects, layerDepth);
        }

        
    }
}
