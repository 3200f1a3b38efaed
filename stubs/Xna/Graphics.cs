// Stands in for Microsoft XNA Framework 3.1 (not served by any registry): a renderer that draws no
// pixels. SpriteBatch prints the text drawn in a frame to standard output instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode { AlphaBlend }
    public enum SpriteSortMode { Deferred }
    public enum SaveStateMode { None }
    public enum SpriteEffects { None, FlipHorizontally }

    public record struct Viewport(int Width, int Height)
    {
        public float AspectRatio { get { return (float)Width / Height; } }
    }

    public class GraphicsDevice
    {
        /// <summary>
        /// The number of the frame being run, counted from 1 by Game.Run.
        /// </summary>
        internal int frame;

        public Viewport Viewport { get; internal set; }

        public void Clear(Color color) { }
    }

    public class Texture2D
    {
        public int Width { get; }
        public int Height { get; }

        public Texture2D(GraphicsDevice graphicsDevice, int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Takes the size from a PNG file's header: width and height are the big-endian integers
        /// at bytes 16 and 20.
        /// </summary>
        internal Texture2D(string file)
        {
            byte[] header = new byte[24];
            using (FileStream stream = File.OpenRead(file))
                stream.ReadExactly(header);
            Width = header[16] << 24 | header[17] << 16 | header[18] << 8 | header[19];
            Height = header[20] << 24 | header[21] << 16 | header[22] << 8 | header[23];
        }

        public void SetData<T>(T[] data) { }
    }

    /// <summary>
    /// A fixed-width font: each character is half the description's Size wide, each line Size high.
    /// </summary>
    public class SpriteFont
    {
        readonly float size;

        internal SpriteFont(string file)
        {
            size = float.Parse(XDocument.Load(file).Descendants("Size").First().Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public Vector2 MeasureString(string text)
        {
            string[] lines = text.Split('\n');
            return new Vector2(lines.Max(line => line.Length) * size / 2, lines.Length * size);
        }
    }

    public class EffectPass
    {
        public void Begin() { }
        public void End() { }
    }

    public class EffectTechnique
    {
        public EffectPass[] Passes { get; } = { new EffectPass() };
    }

    public class Effect
    {
        public EffectTechnique CurrentTechnique { get; } = new EffectTechnique();

        public void Begin() { }
        public void End() { }
    }

    public class BasicEffect : Effect
    {
        public bool FogEnabled { get; set; }
        public bool LightingEnabled { get; set; }
        public bool TextureEnabled { get; set; }
        public bool VertexColorEnabled { get; set; }

        public BasicEffect(GraphicsDevice device, object effectPool) { }
    }

    public class SpriteBatch
    {
        readonly GraphicsDevice device;
        readonly List<string> strings = new List<string>();
        string lastShown = "";

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
        }

        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            strings.Clear();
        }

        /// <summary>
        /// Prints "frame N: s1 | s2 | ..." when the strings drawn since Begin differ from the last
        /// frame's.
        /// </summary>
        public void End()
        {
            string shown = string.Join(" | ", strings);
            if (shown != lastShown)
                Console.WriteLine("frame " + device.frame + ": " + shown);
            lastShown = shown;
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color) { }
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, SpriteEffects effects, float layerDepth) { }
        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth) { }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            strings.Add(text.Replace("\n", "\\n"));
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            DrawString(spriteFont, text, position, color);
        }
    }
}
