/*
 * Holds the current room, the player and the room's world-grid coordinate as static state, and
 * drives them each frame. LoadContent must run before Initialize, because the player is built at
 * level.playerStart. Update moves the player, and when the player's center leaves the room's pixel
 * bounds it saves this room and loads the neighbouring one, placing the player on the opposite
 * edge. Draw paints the room's lower layers, then the player, then the upper layers, then the
 * editor overlay.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Platform_Engine {
    enum Direction {
        left = 0, right = 1, up = 2, down = 3
    }
    
    class Client {
        public static Player player1;
        public static Level level;

        /// <summary>
        /// Coordinate of the current room in the world; each MoveWorld call changes X or Y by one.
        /// </summary>
        public static Point worldGrid;

        public static void LoadContent() {
            
            worldGrid = new Point(0, 0);
            GotoLevel(worldGrid);
        }

        public static void Initialize() {
            player1 = new Player(level.playerStart, new Vector2(32, 32), Globals.Load("playersheet"));

            Editor.Initialize();
        }

        public static void Update() {
            player1.Update();

            // Bounds are in pixels, tiles times gridSize: a room 40 wide with 16-pixel cells spans
            // 640, so a center X of 641 moves right.
            if (player1.center.X > level.width*level.gridSize) {
                //right
                MoveWorld(Direction.right);
            }
            if (player1.center.Y > level.height * level.gridSize) {
                //down
                MoveWorld(Direction.down);
            }

            if (player1.center.X < 0) {
                //left
                MoveWorld(Direction.left);
            }
            if (player1.center.Y < 0) {
                //up
                MoveWorld(Direction.up);
            }

            Editor.Update();
        }

        public static void Draw() {
            level.DrawUnder(Editor.drawOnlyLayer);

            player1.Draw();

            level.DrawOver(Editor.drawOnlyLayer);

            Editor.Draw();
        }



        public static void GotoLevel(Point worldPos) {
            level = LevelHandler.LoadLevel(worldPos);
            worldGrid = worldPos;

            // Resets the view clamp to the origin for the newly loaded room.
            View.ClampLeft = 0;
            View.ClampTop = 0;
        }

        public static void MoveWorld(Direction direction) {
            // Editor.SaveLevel writes to Client.worldGrid, so it must run before worldGrid
            // changes, or the old room would be stored under the new coordinate.
            if(direction == Direction.down){
                //down
                player1.position.Y = 0;
               // Down and right set the position before loading, because the new coordinate is 0
               // whatever the new room's size.
               Editor.SaveLevel();
               level = LevelHandler.LoadLevel(new Point(worldGrid.X, worldGrid.Y + 1));
               player1.enterPos = player1.position;
               worldGrid.Y++;
            }else if (direction == Direction.up) {
                //up
                Editor.SaveLevel();
                level = LevelHandler.LoadLevel(new Point(worldGrid.X, worldGrid.Y - 1));
                // Up and left load first, because the position depends on the new room's size:
                // height 30, gridSize 16 and size.Y 32 give 448, flush with the bottom edge.
                player1.position.Y = level.height*level.gridSize - player1.size.Y;
                player1.enterPos = player1.position;
                worldGrid.Y--;
            }else if (direction == Direction.left) {
                //left
                Editor.SaveLevel();
                level = LevelHandler.LoadLevel(new Point(worldGrid.X - 1,worldGrid.Y));
                player1.position.X = level.width * level.gridSize - player1.size.X;
                player1.enterPos = player1.position;
                worldGrid.X--;
            }else if (direction == Direction.right) {
                //right
                player1.position.X = 0;
                Editor.SaveLevel();
                level = LevelHandler.LoadLevel(new Point(worldGrid.X + 1, worldGrid.Y));
                player1.enterPos = player1.position;
                worldGrid.X++;
            }

            // The new room may have fewer layers than the one left.
            if (Editor.usingLayer >= level.numLayers)
                Editor.usingLayer = level.numLayers - 1;
        }
    }
}
