using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Platform_Engine {
    /// <summary>
    /// The order sets the numeric values, so Block is 0 and None is 1.
    /// </summary>
    enum gridType {Block, None, Sign, Lava}
}
