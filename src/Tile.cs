/*
 * Defines the level cell kinds. A base cell holds its kind, whether it is solid and a tile sheet
 * coordinate, and a block and a sign set their kind through Create. A sign is not solid. When
 * drawn, it shows its text centered at the top of the screen while player1's collision rectangle
 * overlaps its cell.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Platform_Engine
{
    enum gridType
    {
        None,
        Block,
        Sign,
    }

    /// <summary>
    /// A bare new GridSpace has the default None type and is not solid until Create is called.
    /// </summary>
    class GridSpace
    {

        public gridType type;
        public bool solid;
        public Point tile;

        public void Create(gridType type, bool solid, Point tile)
        {
            this.solid = solid;
            this.type = type;
            this.tile = tile;
        }

        public virtual void Update()
        {

        }

        public virtual void Draw(Level level, int x, int y)
        {

        }
    }

    class GridBlock : GridSpace
    {
        public GridBlock(bool solid, Point tile) {
            Create(gridType.Block, solid, tile);
        }

    }

    class GridSign : GridSpace
    {
        public string text;

        public GridSign(Point tile, string text)
        {
            Create(gridType.Sign, false, tile);
            this.text = text;
        }

        public override void Draw(Level level, int x, int y)
        {
            base.Draw(level, x, y);

            // Draws straight to spriteBatch in screen space: a half-transparent black box behind
            // the text, then a black copy one pixel right and down as a shadow, and the white text
            // on top.
            if (level.getGridRec(x, y).Intersects(Client.player1.colRec)){
                Vector2 size = Globals.font.MeasureString(text);
                Globals.spriteBatch.Draw(Globals.dot, new Rectangle((int)(View.actualScreenCenter.X -size.X/2), 0, (int)size.X, (int)size.Y), new Color(Color.Black, 0.5f));
                Globals.spriteBatch.DrawString(Globals.font, text, new Vector2((int)(View.actualScreenCenter.X) + 1,1), Color.Black, 0, new Vector2((int)(size.X / 2f), 0), 1, SpriteEffects.None, 0);
                Globals.spriteBatch.DrawString(Globals.font, text, new Vector2((int)(View.actualScreenCenter.X), 0), Color.White, 0, new Vector2((int)(size.X / 2f), 0), 1, SpriteEffects.None, 0);
            }
        }
    }




}
