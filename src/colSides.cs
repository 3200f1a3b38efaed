/*
 * Groups four booleans, one for each side: left, right, top, bottom.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Platform_Engine {
    struct colSides {
        public bool left, right, top, bottom;
    }
}
