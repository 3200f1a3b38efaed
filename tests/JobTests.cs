using Microsoft.Xna.Framework;
using Xunit;

namespace Platform_Engine
{
    public class JobTests
    {
        [Fact]
        public void StartsInRoomZeroDrawsAFrameAndQuitsOnEscape()
        {
            string output = GameRun.Run("", "Escape", "Right");

            Assert.Equal(new Point(0, 0), Client.worldGrid);
            Assert.Equal(20, Client.level.width);
            Assert.Equal("frame 1: Objects | 0,0 | 0,0 | 1/5\n", output.Replace("\r", ""));
            // Two frames of gravity from the start cell (1,1); the Right after Escape is never read.
            Assert.Equal(32, Client.player1.position.X);
            Assert.Equal(32 + 0.3f + 0.6f, Client.player1.position.Y, 3);
        }
    }
}
