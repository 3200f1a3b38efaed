using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.IO;

namespace Platform_Engine
{
    /// <summary>
    /// Reads and writes level text files and builds default levels.
    /// </summary>
    class LevelHandler
    {

        /// <summary>
        /// The world grid coordinates are joined with no separator, so (3,4) is Levels/L34.txt
        /// under the content root. When either has more than one digit an underscore parts them,
        /// so (1,23) and (12,3) are L1_23.txt and L12_3.txt.
        /// </summary>
        private static string LevelPath(Point worldGrid)
        {
            return Path.Combine(Globals.Content.RootDirectory, "Levels", "L" + worldGrid.X + (Math.Abs(worldGrid.X) < 10 && Math.Abs(worldGrid.Y) < 10 ? "" : "_") + worldGrid.Y + ".txt");
        }

        /// <summary>
        /// Format: a header line "width,height,tileSheet,layers,startX,startY", then one line per
        /// row. Cells are split by "|", and each cell holds "type,tileX,tileY", then an X,Y pair per
        /// layer, then the sign text for signs.
        /// </summary>
        public static Level LoadLevel(Point worldGrid)
        {
            string path = LevelPath(worldGrid);
            Level level;
            if (File.Exists(path))
            {
                using (StreamReader inFile = new StreamReader(path))
                {
                    string line;

                    // An empty file gives a null line here, and getVals throws on it.
                    line = inFile.ReadLine();
                    List<string> LineVals = getVals(line, ",");
                    int w = int.Parse(LineVals[0]);
                    int h = int.Parse(LineVals[1]);
                    string tileSheetRef = LineVals[2];
                    int numLayers = int.Parse(LineVals[3]);
                    level = new Level(w, h, numLayers);
                    level.worldGrid = worldGrid;
                    level.SetTileSheet(tileSheetRef);
                    level.playerStart = new Point(int.Parse(LineVals[4]), int.Parse(LineVals[5]));

                    // A file with fewer row lines than the header's height stops with an exception
                    // naming the missing row.
                    line = inFile.ReadLine();
                    for (int y = 0; y < h; y++)
                    {
                        if (string.IsNullOrEmpty(line))
                        {
                            throw new Exception("No line at " + y);
                        }

                        List<string> xLineVals = getVals(line, "|");

                        for (int x = 0; x < xLineVals.Count; x++)
                        {
                            List<string> vals = getVals(xLineVals[x], ",");
                            int type = int.Parse(vals[0]);
                            // Any type code other than 0, 1 or 2 leaves this plain GridSpace with
                            // default fields: type None, not solid, tile (0,0).
                            level.grid[x, y] = new GridSpace();

                            //graphics
                            int index = 0;
                            // index ends on the last layer's Y column, so sign text is read from
                            // the column right after the layers. This matches where SaveLevel
                            // writes it.
                            for (int i = 0; i < numLayers; i++)
                            {
                                level.layers[i][x, y].X = int.Parse(vals[3 + i * 2]);
                                level.layers[i][x, y].Y = int.Parse(vals[4 + i * 2]);

                                index = 4 + i * 2;
                            }
                            

                            //gridspaces

                            if (type == 0)
                            {
                                // Empty cells always get tile (0,0).
                                level.grid[x, y].Create(gridType.None, false, new Point(0, 0));
                            }
                            else if (type == 1)
                            {
                                level.grid[x, y] = new GridBlock(true, new Point(int.Parse(vals[1]), int.Parse(vals[2])));
                            }
                            else if (type == 2)
                            {
                                // Stored text has newlines written as backslash-n, and
                                // ConvertString turns them back into real line breaks.
                                level.grid[x, y] = new GridSign(new Point(int.Parse(vals[1]), int.Parse(vals[2])), ConvertString(vals[index + 1]));
                            }
                        }

                        line = inFile.ReadLine();
                    }
                }
            }
            else
            {
                // When no file exists, a walled 20x20 level with 5 layers takes its place. It is
                // not written to disk here.
                level = CreateEmptyLevel(20, 20, 5, worldGrid);
            }
            return level;
        }

        /// <summary>
        /// Writes the layout that LoadLevel reads. An existing file at the same path is
        /// overwritten.
        /// </summary>
        public static void SaveLevel(Level level, Point worldGrid)
        {
            string path = LevelPath(worldGrid);
            using (StreamWriter outFile = new StreamWriter(path))
            {
                outFile.WriteLine(level.width + "," + level.height + "," + level.tileSheetRef + "," + level.numLayers + "," + level.playerStart.X + "," + level.playerStart.Y);

                for (int y = 0; y < level.height; y++)
                {
                    string line = "";
                    for (int x = 0; x < level.width; x++)
                    {
                        // cell holds the whole cell's text, with a leading "|" on every cell but
                        // the first.
                        string cell = x == 0 ? "" : "|";

                        if (level.grid[x, y].type == gridType.None)
                        {
                            cell += "0," + level.grid[x, y].tile.X + "," + level.grid[x, y].tile.Y;

                        }

                        else if (level.grid[x, y].type == gridType.Block)
                        {
                            cell += "1," + level.grid[x, y].tile.X + "," + level.grid[x, y].tile.Y;
                        }

                        else if (level.grid[x, y].type == gridType.Sign)
                        {
                            cell += "2," + level.grid[x, y].tile.X + "," + level.grid[x, y].tile.Y;
                        }

                        // Every layer is written for every cell, so each row has the same column
                        // count per cell except for signs.
                        for (int z = 0; z < level.numLayers; z++)
                        {
                            cell += ",";
                            cell += level.layers[z][x, y].X + "," + level.layers[z][x, y].Y;
                        }

                        // The sign text goes last. ConvertStringBack keeps the text on one line so
                        // the row stays one line, and one field so the cell stays whole.
                        if (level.grid[x, y].type == gridType.Sign)
                        {
                            GridSign sign = (GridSign)level.grid[x, y];
                            cell += "," +  ConvertStringBack(sign.text);
                        }
                        line += cell;
                    }
                    outFile.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// Builds a level with solid blocks along all four edges and open space inside. Every layer
        /// tile is (0,0). For 20x20, rows and columns 0 and 19 are wall, and playerStart (1,1) is
        /// the first open cell.
        /// </summary>
        public static Level CreateEmptyLevel(int width, int height, int numLayers, Point worldPos)
        {
            Level level = new Level(width, height, numLayers);
            level.worldGrid = worldPos;

            level.playerStart = new Point(1,1);
            level.SetTileSheet("tileSheet");

            for (int x = 0; x < level.width; x++)
            {
                for (int y = 0; y < level.height; y++)
                {
                    //if on an outer wall
                    if (x == 0 || y == 0 || x == level.width - 1 || y == level.height - 1)
                    {
                        level.grid[x, y] = new GridBlock(true, new Point(1, 0));
                    }
                    else //if not on an outer wall
                    {
                        level.grid[x, y] = new GridSpace();
                        level.grid[x, y].Create(gridType.None, false, new Point(0, 0));
                    }
                    for (int z = 0; z < numLayers; z++)
                    {
                        level.layers[z][x, y] = new Point(0, 0);
                    }
                }
            }
            return level;
        }

        /// <summary>
        /// Splits on a one-character separator and keeps empty fields. "3,4,,5" gives
        /// "3","4","","5", and "" gives one empty value. A longer separator never matches, so the
        /// whole line comes back as one value.
        /// </summary>
        public static List<string> getVals(string line, string seperator)
        {
            int lastSeperator = 0;
            List<string> vals = new List<string>();
            for (int i = 0; i <= line.Length; i++)
            {
                if (i == line.Length)
                {
                    vals.Add(line.Substring(lastSeperator, i - lastSeperator));
                    break;
                }
                if (line.Substring(i, 1) == seperator)
                {
                    vals.Add(line.Substring(lastSeperator, i - lastSeperator));
                    lastSeperator = i + 1;
                }
            }

            return vals;
        }

        /// <summary>
        /// Turns each two-character backslash-n sequence into a newline, and backslash-c and
        /// backslash-p back into ',' and '|'.
        /// </summary>
        public static string ConvertString(string line)
        {
            string convertedLine = line.Replace("\\c", ",").Replace("\\p", "|");
            //replace \n with an actual new line
            for(int i = 0; i < convertedLine.Length - 1; i++){
                if (convertedLine.Substring(i,2) == "\\n"){
                    convertedLine = convertedLine.Remove(i, 2);
                    convertedLine = convertedLine.Insert(i, "\n");
                }
            }
            return convertedLine;
        }

        /// <summary>
        /// The reverse of ConvertString: each newline becomes backslash-n, and ',' and '|', which
        /// would split the cell, become backslash-c and backslash-p.
        /// </summary>
        public static string ConvertStringBack (string con)
        {
            string convertedString = con;
            // Normalize applies Unicode form C before the newlines are escaped.
            convertedString = convertedString.Normalize();
            //find \n and convert it back
            for (int i = 0; i < convertedString.Length; i++)
            {
                if (convertedString.Substring(i, 1) == "\n")
                {
                    convertedString = convertedString.Remove(i, 1);
                    convertedString = convertedString.Insert(i, "\\n");
                }
            }
            convertedString = convertedString.Replace(",", "\\c").Replace("|", "\\p");

            return convertedString;
        }
    }
}
