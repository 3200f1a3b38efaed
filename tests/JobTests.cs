using System.IO;
using Microsoft.Xna.Framework;
using Xunit;

namespace Platform_Engine
{
    /// <summary>
    /// One test a job of the game, each driving it through its input as a player does.
    /// </summary>
    public class JobTests
    {
        public JobTests()
        {
            GameRun.NewWorld();
        }

        [Fact]
        public void StartsInTheWalledRoomZeroDrawsAFrameAndQuitsOnEscapeOrPadBack()
        {
            string output = GameRun.Run("", "Escape", "Right");

            Assert.Equal(new Point(0, 0), Client.worldGrid);
            Assert.True(Client.level.IsSolid(0, 0));
            Assert.Equal("frame 1: Objects | 0,0 | 0,0 | 1/5\n", output);
            // Two frames of gravity from the start cell (1,1); the Right after Escape is never read.
            Assert.Equal(32, Client.player1.position.X);
            Assert.Equal(32 + 0.3f + 0.6f, Client.player1.position.Y, 3);

            GameRun.Run("Pad=Back", "Right");
            Assert.Equal(32, Client.player1.position.X);
        }

        [Fact]
        public void RunsUpToFivePixelsWithFrictionStopsAtWallsAndJumpsFromTheGround()
        {
            // 70 frames fall onto the floor, 20 frames of Right reach 5 px/frame, and one frame
            // without it loses 1 to friction.
            GameRun.Run("70", "20 Right", "");
            Assert.True(Client.player1.collisions.bottom);
            Assert.Equal(608 - 32, Client.player1.position.Y);
            Assert.Equal(4, Client.player1.velocity.X);

            GameRun.Run("70", "150 Right");
            Assert.Equal(608 - 32, Client.player1.position.X);
            Assert.Equal(0, Client.player1.velocity.X);
            Assert.True(Client.player1.collisions.right);

            // In the air Right steers, and no friction slows it.
            GameRun.Run("70", "Up", "Right", "");
            Assert.Equal(-9 + 3 * 0.3f, Client.player1.velocity.Y, 3);
            Assert.Equal(0.3f, Client.player1.velocity.X, 3);
        }

        [Fact]
        public void TildePutsThePlayerBackAtTheStartCell()
        {
            GameRun.Run("70", "20 Right", "OemTilde");

            Assert.Equal(new Vector2(32, 32), Client.player1.position);
            Assert.Equal(Vector2.Zero, Client.player1.velocity);
        }

        [Fact]
        public void CrossingTheRightEdgeSavesTheRoomAndEntersTheNext()
        {
            // Right click empties the wall cell (19,18) above the floor; the player walks out
            // through it and paints tile (2,0), then ~ puts it back where it entered. The sixth
            // layer, chosen before, is past the new room's five, so the last one is painted.
            string output = GameRun.Run("70", "Mouse=620,590 MouseRight", "LeftControl N", "Wheel=-60", "150 Right",
                "D2 Mouse=673,1 MouseLeft", "Mouse=170,170 MouseLeft", "OemTilde");

            Assert.Equal(new Point(1, 0), Client.worldGrid);
            Assert.Contains("| 1,0 |", output);
            Assert.True(Client.level.IsSolid(19, 18));
            Assert.StartsWith("0,", File.ReadAllLines(GameRun.RoomFile(0, 0))[1 + 18].Split('|')[19]);
            Assert.Equal(0, Client.player1.enterPos.X);
            Assert.Equal(Client.player1.enterPos, Client.player1.position);
            Assert.Equal(new Point(2, 0), Client.level.layers[4][5, 5]);
        }

        [Fact]
        public void StandingOnASignShowsItsText()
        {
            GameRun.WriteSignRoom("Hi\\nthere");

            string[] output = GameRun.Run("", "5 Right").Split('\n');

            Assert.DoesNotContain("there", output[0]);
            Assert.StartsWith("frame 4: Hi\\nthere | Hi\\nthere | Objects", output[1]);
        }

        [Fact]
        public void TypingOnASignEditsItAndF5LoadsItAsTheTileSheet()
        {
            GameRun.WriteSignRoom("");
            File.Copy(Path.Combine("Content", "TileSheets", "tileSheet.png"), Path.Combine("Content", "TileSheets", "Sky.png"), true);

            GameRun.Run("4 Right", "LeftShift S", "K", "Y", "X", "Back", "F5", "Enter");

            Assert.Equal("Sky\n", ((GridSign)Client.level.grid[2, 1]).text);
            Assert.Equal("Sky", Client.level.tileSheetRef);
        }

        [Fact]
        public void MouseAndKeysPlaceObjectsAndTheStartCell()
        {
            GameRun.Run("D2", "D1",
                "Mouse=664,136 MouseLeft", // the block in the object panel
                "Mouse=170,170 MouseLeft", // cell (5,5)
                "Mouse=10,170 MouseRight", // the wall cell (0,5)
                "Mouse=234,170 O",         // cell (7,5)
                "Mouse=266,170 P",         // cell (8,5)
                "");

            Assert.IsType<GridBlock>(Client.level.grid[5, 5]);
            Assert.True(Client.level.IsSolid(5, 5));
            Assert.Equal(new Point(1, 0), Client.level.grid[5, 5].tile);
            Assert.Equal(gridType.None, Client.level.grid[0, 5].type);
            Assert.False(Client.level.IsSolid(0, 5));
            Assert.Equal("Edit Me", ((GridSign)Client.level.grid[7, 5]).text);
            Assert.Equal(new Point(4, 2), Client.level.grid[7, 5].tile);
            Assert.Equal(new Point(8, 5), Client.level.playerStart);
        }

        [Fact]
        public void TilesPaintIntoTheLayerTheWheelChooses()
        {
            string output = GameRun.Run("D2",
                "Mouse=673,1 MouseLeft",   // tile (2,0) in the sheet
                "Mouse=170,170 MouseLeft", // layer 1 of cell (5,5)
                "Wheel=-60",               // back past the first layer to the last
                "Mouse=202,170 MouseLeft", // cell (6,5)
                "Mouse=234,170 MouseLeft", "MouseRight", // cell (7,5) painted, then cleared
                "LeftAlt");

            Assert.Equal(new Point(2, 0), Client.level.layers[0][5, 5]);
            Assert.Equal(new Point(2, 0), Client.level.layers[4][6, 5]);
            Assert.Equal(Point.Zero, Client.level.layers[0][6, 5]);
            Assert.Equal(Point.Zero, Client.level.layers[4][7, 5]);
            Assert.Equal(gridType.None, Client.level.grid[5, 5].type);
            Assert.Contains("| 5/5", output);
            Assert.True(Editor.drawOnlyLayer);
        }

        [Fact]
        public void ClicksInThePanelsAndWasdChooseTheTileAndObject()
        {
            GameRun.Run(
                "Mouse=664,136 MouseLeft", "", // the block in the object panel
                "Mouse=673,17 MouseLeft",      // tile (2,1) in the sheet
                "D", "S", "LeftShift W",       // the cursor moves to (3,2); Shift holds it there
                "Mouse=170,170 MouseLeft", "", // a block at (5,5)
                "Mouse=680,136 MouseLeft",     // the sign in the object panel, with its tile (4,2)
                "Mouse=202,170 MouseLeft");    // a sign at (6,5)

            Assert.Equal(gridType.Block, Client.level.grid[5, 5].type);
            Assert.Equal(new Point(3, 2), Client.level.grid[5, 5].tile);
            Assert.Equal(gridType.Sign, Editor.usingObject);
            Assert.Equal(new Point(4, 2), Client.level.grid[6, 5].tile);
        }

        [Fact]
        public void CtrlFFillsEveryLayerAndCtrlNAddsOne()
        {
            string output = GameRun.Run("Mouse=673,17 MouseLeft", "LeftControl F", "LeftControl N", "");

            Assert.Equal(6, Client.level.numLayers);
            Assert.Equal(new Point(2, 1), Client.level.layers[0][0, 0]);
            Assert.Equal(new Point(2, 1), Client.level.layers[5][19, 19]);
            // The new layer goes in before the last one.
            Assert.Equal(Point.Zero, Client.level.layers[4][3, 3]);
            Assert.Contains("| 1/6", output);
        }

        [Fact]
        public void CtrlSSavesTheRoomAndTheGameReadsItBackTheSame()
        {
            GameRun.WriteSignRoom("Hi\\nthere");

            GameRun.Run("D2",
                "Mouse=161,17 MouseLeft", // tile (2,1) in the sheet
                "Mouse=40,40 MouseLeft",  // layer 1 of the start cell (1,1)
                "Mouse=72,40 P",          // the sign's cell (2,1) becomes the start
                "LeftControl S");

            Assert.Equal("4,3,tileSheet,3,2,1", File.ReadAllLines(GameRun.RoomFile(0, 0))[0]);
            Assert.Equal(new Vector2(64, 32), Client.player1.position);

            GameRun.Run("");

            Assert.Equal(4, Client.level.width);
            Assert.Equal(3, Client.level.height);
            Assert.Equal(3, Client.level.numLayers);
            Assert.Equal("tileSheet", Client.level.tileSheetRef);
            Assert.True(Client.level.IsSolid(3, 1));
            Assert.Equal(new Point(2, 1), Client.level.layers[0][1, 1]);
            Assert.Equal("Hi\nthere", ((GridSign)Client.level.grid[2, 1]).text);
            Assert.Equal(new Point(2, 1), Client.level.playerStart);
            Assert.Equal(64, Client.player1.position.X);
        }

        [Fact]
        public void TheCamerasMapTheMouseToItsCellAndFollowTheirPositions()
        {
            View3d.position = new Vector3(0, 0, 10);
            View3d.lookAt = new Vector3(0, 30, 10);

            string output = GameRun.Run("Mouse=100,200");

            Assert.Contains("| 3,6 |", output);
            // The view matrix puts the look-at point 30 ahead on the camera's -Z axis, and the
            // projection follows the 800x640 viewport.
            Vector3 target = View3d.lookAt;
            Matrix view = View3d.viewMatrix;
            Assert.Equal(-30, target.X * view.M13 + target.Y * view.M23 + target.Z * view.M33 + view.M43, 3);
            Assert.Equal(View3d.projMatrix.M22 * 640 / 800, View3d.projMatrix.M11, 3);

            // A nearer, higher target: the camera looks along (0,1,1) to it.
            View3d.lookAt = new Vector3(0, 10, 20);
            Assert.Equal(View3d.lookAt.Y, View3d.lookAt.Z - 10, 3);
        }
    }
}
