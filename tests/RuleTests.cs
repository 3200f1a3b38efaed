/*
 * Tests of the game's core rules: collision, intersection depth, level text parsing, room loading
 * and saving, the view and the jump. Each test rebuilds the world, then drives one static game
 * call and compares the result with numbers worked out by hand. The tests share static state
 * (Client.level, Client.player1 and View), so the reset in the constructor is what keeps them
 * independent.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Xunit;

namespace Platform_Engine
{
    /// <summary>
    /// The rules the jobs rest on: collision, the level file format, the camera and the jump.
    /// Each test starts from the game's walled room (0,0) with its content loaded.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test and
        /// undoes changes an earlier test made to the shared room or view.
        /// </summary>
        public RuleTests()
        {
            GameRun.NewWorld();
            GameRun.Run();
        }

        static Player PlayerMoving(float x, float y, float velocityX, float velocityY)
        {
            // Size is set to 32 by 32, one grid cell; position and velocity are then overwritten
            // directly.
            Player player = new Player(Point.Zero, new Vector2(32, 32), null);
            player.position = new Vector2(x, y);
            player.velocity = new Vector2(velocityX, velocityY);
            return player;
        }

        [Fact]
        public void LandingFromTheAirKeepsFortyPercentOfTheRunAndWalkingKeepsAll()
        {
            Player player = PlayerMoving(105, 570, 5, 10);
            Globals.MoveCollision(player, Client.level);
            // Floor cells begin at 608, so a 32-high player lands at 576; the run speed of 5 drops
            // to 2, which is 40 percent.
            Assert.Equal(608 - 32, player.position.Y);
            Assert.Equal(0, player.velocity.Y);
            Assert.Equal(2, player.velocity.X, 3);
            Assert.True(player.collisions.bottom);

            // A fall speed of 1 stands for walking on the floor, and the run speed of 5 is kept.
            player.velocity = new Vector2(5, 1);
            Globals.MoveCollision(player, Client.level);
            Assert.Equal(608 - 32, player.position.Y);
            Assert.Equal(5, player.velocity.X);
        }

        [Fact]
        public void ACeilingStopsTheRiseAndAWallStopsTheRun()
        {
            Player player = PlayerMoving(96, 36, 0, -8);
            Globals.MoveCollision(player, Client.level);
            // The top wall cell ends at 32, so the head stops there.
            Assert.Equal(32, player.position.Y);
            Assert.Equal(0, player.velocity.Y);
            Assert.True(player.collisions.top);

            player = PlayerMoving(574, 288, 5, 0);
            Globals.MoveCollision(player, Client.level);
            // The right wall starts at 19 × 32 = 608, so the player's left edge stops at 576.
            Assert.Equal(608 - 32, player.position.X);
            Assert.Equal(0, player.velocity.X);
            Assert.True(player.collisions.right);

            // The level given is checked to its own width, here wider than the room loaded.
            player = PlayerMoving(894, 288, 5, 0);
            // In a level 30 cells wide the wall starts at 29 × 32 = 928.
            Globals.MoveCollision(player, LevelHandler.CreateEmptyLevel(30, 20, 1, Point.Zero));
            Assert.Equal(928 - 32, player.position.X);
        }

        [Fact]
        public void ATileEdgeBuriedInAWallIsNotSnappedOnto()
        {
            // Moving left into the wall with its head 2 pixels into the wall cell (0,5): the cell
            // under that one is wall too, so the player is pushed out sideways, not down.
            Player player = PlayerMoving(34, 190, -5, 0);
            Globals.MoveCollision(player, Client.level);
            Assert.Equal(32, player.position.X);
            Assert.Equal(190, player.position.Y);
            Assert.Equal(0, player.velocity.X);
        }

        [Fact]
        public void IntersectionDepthPointsTheWayOutAndTouchingGivesZero()
        {
            // The first box overlaps the second by 2 pixels on the left and 10 pixels vertically,
            // so it is pushed out by −2 and −10.
            Assert.Equal(new Vector2(-2, -10), Globals.GetIntersectionDepth(new Rectangle(0, 0, 10, 10), new Rectangle(8, 0, 10, 10)));
            Assert.Equal(new Vector2(2, 4), Globals.GetIntersectionDepth(new Rectangle(8, 6, 10, 10), new Rectangle(0, 0, 10, 10)));
            // Edges that only touch count as no overlap.
            Assert.Equal(Vector2.Zero, Globals.GetIntersectionDepth(new Rectangle(0, 0, 10, 10), new Rectangle(10, 0, 10, 10)));
        }

        [Fact]
        public void LevelFieldsKeepEmptyValuesAndSignLineBreaksEscape()
        {
            // Splitting keeps empty fields, so positions still match columns.
            Assert.Equal(new[] { "3", "4", "", "5" }, LevelHandler.getVals("3,4,,5", ","));
            Assert.Equal(new[] { "" }, LevelHandler.getVals("", ","));
            // Sign text stores a line break as a backslash and n, and the two calls convert each
            // way.
            Assert.Equal("a\nb\n", LevelHandler.ConvertString("a\\nb\\n"));
            Assert.Equal("a\\nb\\n", LevelHandler.ConvertStringBack("a\nb\n"));
        }

        [Fact]
        public void RoomFilesLoadUnknownCellsEmptyStopShortOfRowsAndDefaultToTheWalledRoom()
        {
            // Cell type 9 is unknown, so the cell loads as empty.
            File.WriteAllLines(GameRun.RoomFile(6, 6), new[] { "1,1,tileSheet,3,0,0", "9,1,0,0,0,0,0,0,0" });
            Assert.Equal(gridType.None, LevelHandler.LoadLevel(new Point(6, 6)).grid[0, 0].type);

            // The header asks for two rows but only one follows, so loading fails with the missing
            // row's index.
            File.WriteAllLines(GameRun.RoomFile(7, 7), new[] { "1,2,tileSheet,3,0,0", "1,1,0,0,0,0,0,0,0" });
            Exception error = Assert.Throws<Exception>(() => LevelHandler.LoadLevel(new Point(7, 7)));
            Assert.Equal("No line at 1", error.Message);

            // No file was written for room (8,8), so the default walled 20 × 20 room with 5 layers
            // is built.
            Level room = LevelHandler.LoadLevel(new Point(8, 8));
            Assert.True(room.IsSolid(0, 0) && room.IsSolid(19, 19) && room.IsSolid(0, 10) && room.IsSolid(10, 0));
            Assert.False(room.IsSolid(1, 1));
            Assert.Equal(new Point(1, 1), room.playerStart);
            Assert.Equal(5, room.numLayers);
        }

        [Fact]
        public void SavedRoomsKeepTheirOwnFilesAndSignTextWithCommasAndBars()
        {
            // Commas and bars in sign text must come back unchanged after a save and load.
            Client.level.grid[2, 1] = new GridSign(new Point(4, 2), "a,b|c");
            LevelHandler.SaveLevel(Client.level, new Point(1, 23));
            // Saving a second room must not touch the first room's file.
            LevelHandler.SaveLevel(LevelHandler.CreateEmptyLevel(20, 20, 3, Point.Zero), new Point(12, 3));

            Level room = LevelHandler.LoadLevel(new Point(1, 23));
            Assert.Equal(5, room.numLayers);
            Assert.Equal("a,b|c", ((GridSign)room.grid[2, 1]).text);
        }

        [Fact]
        public void TheViewMapsWorldAndScreenBothWaysEasesAndKeepsInsideItsClamps()
        {
            View.position = new Vector2(500, 320);
            // With the view centred on 500, that world point maps to screen x 400, half the view's
            // width.
            Assert.Equal(new Vector2(400, 320), View.relPos(new Vector2(500, 320)));
            Assert.Equal(new Vector2(500, 320), View.worldPos(new Vector2(400, 320)));

            View.position = new Vector2(400, 320);
            View.gotoPosition = new Vector2(500, 320);
            // Each update eases a tenth of the way: 400 + (500 − 400) × 0.1 = 410.
            View.Update();
            Assert.Equal(410, View.position.X, 3);

            // The right side may not pass 850, so the centre stops at 850 - 400.
            View.gotoPosition = new Vector2(1000, 320);
            View.ClampRight = 850;
            View.Update();
            Assert.Equal(450, View.position.X, 3);

            // A level narrower than the view is centred.
            View.ClampRight = 600;
            View.Update();
            Assert.Equal(300, View.position.X, 3);
        }

        [Fact]
        public void ReleasingPadAWhileRisingCutsTheJumpAndNoJumpStartsInTheAir()
        {
            // The jump starts at −9 and gravity adds 0.3; releasing the button scales the speed by
            // 0.4, and gravity is then added again.
            GameRun.Run("70", "Pad=A", "");
            Assert.Equal((-9 + 0.3f) * 0.4f + 0.3f, Client.player1.velocity.Y, 3);

            GameRun.Run("Up", "Pad=A");
            // With no jump started in the air, only two frames of gravity remain: 0.3 × 2 = 0.6.
            Assert.Equal(0.6f, Client.player1.velocity.Y, 3);
        }
    }
}
