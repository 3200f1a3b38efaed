/*
 * Runs the in-game room editor from Client's Update and Draw. Keyboard and mouse input read
 * through Globals places objects into level.grid or tile cells into level.layers, and chooses the
 * tile, object, layer and placement mode. It also appends typed text to any sign the player
 * overlaps. The palette is drawn to the right of the room, with the level tile sheet on top and
 * the object sheet below it, both read in 16-pixel cells. Selections are static and outlive room
 * changes, which is why Client clamps usingLayer after a move.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace Platform_Engine {
    class Editor {
        /// <summary>
        /// Selected cell on the level tile sheet, as column and row in 16-pixel units.
        /// </summary>
        private static Point usingTile = new Point(1, 0);

        /// <summary>
        /// Selected cell on the object sheet; usingObject maps it to a grid type.
        /// </summary>
        private static Point usingObjectPoint = new Point(1, 0);

        public static Texture2D objectTileSheet;
        /// <summary>
        /// Only cells (0,0), (1,0) and (2,0) have a meaning; any other cell, for example (3,0),
        /// yields None and places an empty space.
        /// </summary>
        public static gridType usingObject { 
            get{
                if(usingObjectPoint == new Point(0,0))return gridType.None;
                if(usingObjectPoint == new Point(1,0))return gridType.Block;
                if(usingObjectPoint == new Point(2,0))return gridType.Sign;
                return gridType.None;
            }
        }

        //0 = objects, 1 = tiles
        public static int placementType = 0;

        /// <summary>
        /// Index into level.layers for tile placement; the scroll wheel wraps it and
        /// Client.MoveWorld clamps it.
        /// </summary>
        public static int usingLayer = 0;
        /// <summary>
        /// Recomputed every frame from Left Alt and passed to the level's draw calls.
        /// </summary>
        public static bool drawOnlyLayer = false;

        public static void LoadContent() {
            objectTileSheet = Globals.Load("editorObjects");
        }

        public static void Initialize() {
        }

        public static void Update() {
            // While Ctrl is held, none of the mouse or WASD editing below runs, but the sign loop
            // at the end still does.
            if (Globals.KeyDown(Keys.LeftControl) || Globals.KeyDown(Keys.RightControl)) {
                if (Globals.KeyPress(Keys.S)) {
                    SaveLevel();
                    // After the save and reload, the player is rebuilt at playerStart, so a start
                    // point set with P takes effect.
                    Client.player1 = new Player(Client.level.playerStart, new Vector2(32, 32), Globals.Load("playersheet"));
                }

                if (Globals.KeyPress(Keys.F)) {
                    // Ctrl+F writes usingTile into every cell of every layer.
                    for (int x = 0; x < Client.level.width; x++) {
                        for (int y = 0; y < Client.level.height; y++) {
                            for (int i = 0; i < Client.level.numLayers; i++) {
                                Client.level.layers[i][x, y] = usingTile;
                            }
                        }
                    }
                }

                if (Globals.KeyPress(Keys.N)) {
                    Client.level.AddLayer();
                }
            } else {

                // Shift held skips all editing input.
                if (Globals.KeyDown(Keys.LeftShift) || Globals.KeyDown(Keys.RightShift)) { 
                } else {

                    int PX = (int)(View.MousePos.X / Client.level.gridSize);
                    int PY = (int)(View.MousePos.Y / Client.level.gridSize);
                    // Button state is polled rather than edge-detected, so holding the button and
                    // dragging paints many cells.
                    if (Globals.mouse.LeftButton == ButtonState.Pressed) {
                        // Keeps PX and PY inside both grid and layers before indexing.
                        if (PX > -1 && PX < Client.level.width && PY > -1 && PY < Client.level.height) {
                            if (placementType == 0) {
                                if (usingObject == gridType.None) {
                                    // An empty space still carries usingTile.
                                    Client.level.grid[PX, PY] = new GridSpace();
                                    Client.level.grid[PX, PY].Create(gridType.None, false, usingTile);
                                } else {
                                    if (usingObject == gridType.Block) {
                                        Client.level.grid[PX, PY] = new GridBlock(true, usingTile);
                                    } else {
                                        if (usingObject == gridType.Sign) {
                                            Client.level.grid[PX, PY] = new GridSign(usingTile, "Edit Me");
                                        }
                                    }
                                }
                            } else {
                                if (placementType == 1) {
                                    //Tiles only
                                    Client.level.layers[usingLayer][PX, PY] = usingTile;
                                }
                            }
                        }
                    }

                    // Right button erases: in object mode the cell becomes an empty space with
                    // tile (0,0); in tile mode the current layer cell becomes (0,0).
                    if (Globals.mouse.RightButton == ButtonState.Pressed) {
                        if (PX > -1 && PX < Client.level.width && PY > -1 && PY < Client.level.height) {
                            if (placementType == 0) {
                                Client.level.grid[PX, PY] = new GridSpace();
                                Client.level.grid[PX, PY].Create(gridType.None, false, new Point(0, 0));
                            } else {
                                if (placementType == 1) {
                                    Client.level.layers[usingLayer][PX, PY] = new Point(0, 0);
                                }
                            }
                        }
                    }

                    if (PX >= 0 && PY >= 0 && PX < Client.level.width && PY < Client.level.height) {

                        if (Globals.KeyPress(Keys.O)) {
                            // O always places a sign with tile (4,2), whatever object is selected.
                            Client.level.grid[PX, PY] = new GridSign(new Point(4, 2), "Edit Me");
                        }
                        if (Globals.KeyPress(Keys.P)) {
                            // P marks the hovered cell as playerStart; Player instances are built
                            // from it.
                            Client.level.playerStart = new Point(PX, PY);
                        }
                    }

                    // Palette hits use Globals.MousePos, while the room cells above use
                    // View.MousePos.
                    if (Globals.MousePress(true)) {
                        //Tilesheet
                        if (new Rectangle(Client.level.width * Client.level.gridSize, 0, Client.level.tileSheet.Width, Client.level.tileSheet.Height).Contains(Globals.MousePos)) {
                            // Example: a room 40 wide at 16 pixels puts the palette at x 640, so a
                            // click at (680, 37) selects cell (2, 2).
                            int x = (Globals.MousePos.X - Client.level.width * Client.level.gridSize) / 16;
                            int y = (Globals.MousePos.Y) / 16;

                            usingTile = new Point(x, y);
                        }

                        //Object spriteSheet
                        if (new Rectangle(Client.level.width * Client.level.gridSize, Client.level.tileSheet.Height, objectTileSheet.Width, objectTileSheet.Height).Contains(Globals.MousePos)) {
                            int x = (Globals.MousePos.X - Client.level.width * Client.level.gridSize) / 16;
                            int y = (Globals.MousePos.Y - Client.level.tileSheet.Height) / 16;

                            // Picking an object also sets usingTile to its default tile: (0,0) for
                            // None, (1,0) for Block, (4,2) for Sign.
                            usingObjectPoint = new Point(x, y);

                            if (usingObjectPoint == new Point(0, 0)) {
                                usingTile = new Point(0, 0);
                            }
                            if (usingObjectPoint == new Point(1, 0)) {
                                usingTile = new Point(1, 0);
                            }
                            if (usingObjectPoint == new Point(2, 0)) {
                                usingTile = new Point(4, 2);
                            }
                        }
                    }

                    // WASD nudges usingTile within the sheet; a 256-pixel-wide sheet allows X from
                    // 0 to 15. Plain S lands here, and Ctrl+S is handled in the other branch.
                    if (Globals.KeyPress(Keys.W) && usingTile.Y > 0) {
                        usingTile.Y--;
                    }
                    if (Globals.KeyPress(Keys.S) && usingTile.Y < Client.level.tileSheet.Height / 16 - 1) {
                        usingTile.Y++;
                    }

                    if (Globals.KeyPress(Keys.A) && usingTile.X > 0) {
                        usingTile.X--;
                    }
                    if (Globals.KeyPress(Keys.D) && usingTile.X < Client.level.tileSheet.Width / 16 - 1) {
                        usingTile.X++;
                    }

                    // 1 selects object placement and 2 selects tile placement.
                    if (Globals.KeyPress(Keys.D1)) {
                        placementType = 0;
                    }

                    if (Globals.KeyPress(Keys.D2)) {
                        placementType = 1;
                    }

                    if (Globals.mouse.ScrollWheelValue != Globals.mouseLast.ScrollWheelValue) {
                        // The wheel delta is divided by 60 and truncated: a delta of 120 moves two
                        // layers, and one under 60 moves none.
                        int ticks = (Globals.mouse.ScrollWheelValue - Globals.mouseLast.ScrollWheelValue) / 60;
                        usingLayer += ticks;

                        // Out-of-range values jump to the other end rather than wrapping by
                        // remainder: with 3 layers, index 2 plus 2 ticks gives 4, which becomes 0.
                        if (usingLayer < 0)
                            usingLayer = Client.level.numLayers - 1;

                        if (usingLayer >= Client.level.numLayers)
                            usingLayer = 0;
                    }

                    drawOnlyLayer = Globals.KeyDown(Keys.LeftAlt);
                }

            }
            // Runs every frame whatever modifiers are held; every sign whose cell rectangle
            // intersects the player's colRec takes the keys typed this frame.
            for (int i = 0; i < Client.level.width; i++) {
                for (int j = 0; j < Client.level.height; j++) {
                    if (Client.level.grid[i, j].type == gridType.Sign) {
                        if (Client.level.getGridRec(new Point(i, j)).Intersects(Client.player1.colRec)) {
                            GridSign sign = (GridSign)Client.level.grid[i, j];
                            string curStr = sign.text;
                            // Typed characters are appended before Backspace is checked, so
                            // Backspace removes the last character even if it arrived this frame.
                            curStr += KeyString.GetStringFromKeys(Globals.keyboard, Globals.keyboardLast);
                            if (Globals.KeyPress(Keys.Back) && curStr.Length > 0) {

                                curStr = curStr.Remove(curStr.Length - 1, 1);
                            }
                            if (Globals.KeyPress(Keys.Enter)) {
                                curStr += "\n";
                            }

                            sign.text = curStr;
                            Client.level.grid[i, j] = sign;

                            if (Globals.KeyPress(Keys.F5)) {
                                // F5 passes the sign's full text to SetTileSheet, so a sign serves
                                // as the input box for the tile sheet name.
                                Client.level.SetTileSheet(sign.text);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the room under Client.worldGrid, then replaces Client.level with a copy loaded
        /// back from that same coordinate.
        /// </summary>
        public static void SaveLevel() {
            LevelHandler.SaveLevel(Client.level, Client.worldGrid);
            Client.level = LevelHandler.LoadLevel(Client.worldGrid);
        }

        public static void Draw() {
            // Black backdrop behind the palette, as wide as the tile sheet and as tall as the
            // room.
            Globals.spriteBatch.Draw(Globals.dot, new Rectangle(Client.level.width * Client.level.gridSize, 0, Client.level.tileSheet.Width, Client.level.height*Client.level.gridSize), Color.Black);
            int PX = (int)(View.MousePos.X / Client.level.gridSize);
            int PY = (int)(View.MousePos.Y / Client.level.gridSize);

            // Half-transparent preview of usingTile over the hovered cell, shown only inside the
            // room.
            if (PX >= 0 && PY >= 0 && PX < Client.level.width && PY < Client.level.height) View.Draw(Client.level.tileSheet, Client.level.getGridRec(PX, PY), new Rectangle(usingTile.X * 16, usingTile.Y * 16, 16, 16), new Color(Color.White, .5f));

            View.Draw(Client.level.tileSheet, new Rectangle(Client.level.width * Client.level.gridSize, 0, Client.level.tileSheet.Width, Client.level.tileSheet.Height), Color.White);

            // Highlight on the selected tile, blending green to yellow through Globals.Pulsate.
            View.Draw(Globals.dot, new Rectangle(Client.level.width * Client.level.gridSize + 16 * usingTile.X, 16 * usingTile.Y, 16, 16), new Color(Color.Lerp(Color.Green, Color.Yellow, Globals.Pulsate(0, 1, 1)), .5f));

            View.Draw(objectTileSheet, new Rectangle(Client.level.width * Client.level.gridSize, Client.level.tileSheet.Height, objectTileSheet.Width, objectTileSheet.Height), Color.White);

            View.Draw(Globals.dot, new Rectangle(Client.level.width * Client.level.gridSize + 16 * usingObjectPoint.X, Client.level.tileSheet.Height + 16 * usingObjectPoint.Y, 16, 16), new Color(Color.Lerp(Color.Green, Color.Yellow, Globals.Pulsate(0, 1, 1)), .5f));

            if (placementType == 0) Globals.spriteBatch.DrawString(Globals.font, "Objects", Vector2.Zero, Color.White);
            if (placementType == 1) Globals.spriteBatch.DrawString(Globals.font, "Tiles", Vector2.Zero, Color.White);

            // Text block below both sheets shows the world coordinate, the hovered cell and the
            // layer as one-based "n/total", drawn green from the fourth layer up.
            Vector2 worldCoords = new Vector2(Client.level.width*Client.level.gridSize, Client.level.tileSheet.Height + objectTileSheet.Height);
            Globals.spriteBatch.DrawString(Globals.font, Client.worldGrid.X.ToString() + "," + Client.worldGrid.Y.ToString(), worldCoords, Color.White);

            Globals.spriteBatch.DrawString(Globals.font, PX.ToString() + "," + PY.ToString(), new Vector2(worldCoords.X, worldCoords.Y+14), Color.White);

            Globals.spriteBatch.DrawString(Globals.font, (usingLayer+1).ToString() + "/" + Client.level.numLayers.ToString(), new Vector2(worldCoords.X, worldCoords.Y + 28), usingLayer > 2 ? Color.Green : Color.White);
        }
    }
}
