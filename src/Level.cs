/*
 * Holds a tile map: a grid of solid or object spaces, plus stacked layers of tile-sheet
 * coordinates, all drawn through View. DrawUnder paints layers 3 and up and then the grid tiles.
 * DrawOver paints layers 2 down to 0, the player start marker and the grid objects, so other
 * things can be drawn between the two calls. When onlyEditorLayer is set, the Editor selection
 * decides which tiles stay opaque. Level is a struct, but grid and layers are reference types, so
 * copies of a Level share them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;


namespace Platform_Engine
{
    struct Level
    {
        public GridSpace[,] grid;
        /// <summary>
        /// Each Point is a tile-sheet cell (column, row) of 16-pixel tiles. Indices 0–2 are drawn
        /// over, and index 3 and above under.
        /// </summary>
        public List<Point[,]> layers;

        public Texture2D tileSheet;
        public string tileSheetRef;

        public Point worldGrid;
        public Point playerStart;

        public int width;
        public int height;
        /// <summary>
        /// World pixels per cell. The constructor sets it to 32, so each 16-pixel sheet tile is
        /// drawn at twice its size.
        /// </summary>
        public int gridSize;

        /// <summary>
        /// No bounds check: an x outside 0..width-1 or a y outside 0..height-1 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public bool IsSolid(int x, int y)
        {
            return grid[x, y].solid;
        }

        public int numLayers
        {
            get { return layers.Count; } 
        }

        public Rectangle getGridRec(int x, int y)
        {
            return new Rectangle(x * gridSize, y * gridSize, gridSize, gridSize);
        }
        public Rectangle getGridRec(Point pos)
        {
            return new Rectangle(pos.X * gridSize, pos.Y * gridSize, gridSize, gridSize);
        }

        /// <summary>
        /// New Point arrays hold Point(0,0), so every empty cell shows sheet tile (0,0). DrawOver
        /// indexes layers 0–2 without a check, so numLayers must be at least 3.
        /// </summary>
        public Level(int width, int height, int numLayers)
        {
            this.width = width;
            this.height = height;

            playerStart = Point.Zero;

            grid = new GridSpace[width, height];
            layers = new List<Point[,]>();
            for (int i = 0; i < numLayers; i++)
            {
                layers.Add(new Point[width, height]);
            }


            gridSize = 32;
            worldGrid = new Point(0, 0);

            tileSheetRef = "";

            tileSheet = null;
            
        }

        public void SetTileSheet(string tileSheetRef)
        {
            this.tileSheetRef = tileSheetRef;
            tileSheet = Globals.Load("TileSheets\\" + tileSheetRef);
        }
        
        /// <summary>
        /// Inserts before the current last layer, so that layer stays last. For example, 4 layers
        /// become 5 with the new one at index 3, which is Count-2 in the loop. With zero layers,
        /// Insert(-1) throws.
        /// </summary>
        public void AddLayer()
        {
            layers.Insert(numLayers - 1, new Point[width, height]);
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    layers[layers.Count - 2][i, j] = new Point(0, 0);
                }
            }
        }


        public void DrawUnder(bool onlyEditorLayer)
        {
            for(int i = 0; i < width; i++){
                for(int j = 0; j < height; j++){

                    // Runs from the highest index down to 3, so lower indices are painted on top.
                    // In editor mode, every layer except Editor.usingLayer is drawn at alpha 0.2.
                    for (int k = numLayers - 1; k >= 3; k--)
                    {
                        View.Draw(tileSheet, getGridRec(i, j), new Rectangle(layers[k][i, j].X * 16, layers[k][i, j].Y * 16, 16, 16), (onlyEditorLayer && k != Editor.usingLayer)?new Color(Color.White, 0.2f):Color.White);
                    }
                    // The grid tile is drawn after the under layers. In editor mode it is faded
                    // unless placementType is 0 and the cell's type matches Editor.usingObject.
                    View.Draw(tileSheet, getGridRec(i, j), new Rectangle(grid[i, j].tile.X * 16 , grid[i, j].tile.Y * 16, 16, 16), (onlyEditorLayer && (Editor.placementType != 0 || grid[i,j].type != Editor.usingObject))? new Color(Color.White, 0.2f) : Color.White);
                }
            }

          
        }
        
        public void DrawOver(bool onlyEditorLayer)
        {
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    for (int k = 2; k >= 0; k--)
                    {
                        View.Draw(tileSheet, getGridRec(i, j), new Rectangle(layers[k][i,j].X * 16, layers[k][i,j].Y * 16, 16, 16), (onlyEditorLayer && k != Editor.usingLayer)?new Color(Color.White, 0.2f):Color.White);
                    }

                     // A half-transparent marker at playerStart, taken from the first 16×16 corner
                     // of player1's sheet. Client.player1 must therefore exist before this runs.
                     if (playerStart == new Point(i, j)){
                         View.Draw(Client.player1.spriteSheet, getGridRec(i, j), new Rectangle(0, 0, 16, 16), new Color(Color.White, 0.5f));
                     }


                }
            }


            // A separate pass, so grid objects are drawn over the layer tiles of every cell, not
            // only their own.
            for (int i = 0; i < width; i++)
            {
                for(int j=0;j<height;j++)
                {
                     if (grid[i,j].type != gridType.None) grid[i, j].Draw(this,i,j);
                }
            }
           
        }



    }
}
