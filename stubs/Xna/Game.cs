// Stands in for Microsoft XNA Framework 3.1 (not served by any registry): the game loop, without a
// window. Each frame's input is one line of standard input (see Input.cs and README.md).
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One }

    public class GameTime
    {
        public TimeSpan TotalGameTime { get; internal set; }
    }

    public class Game : IDisposable
    {
        bool exitRequested;

        public GraphicsDevice GraphicsDevice { get; internal set; }
        public ContentManager Content { get; } = new ContentManager();
        public bool IsMouseVisible { get; set; }

        /// <summary>
        /// Initialize, then one Update and Draw per frame of input, 1/60 s of game time apart, until
        /// Exit or the end of input.
        /// </summary>
        public void Run()
        {
            ConsoleInput.Reset();
            Initialize();
            GameTime gameTime = new GameTime();
            while (!exitRequested && ConsoleInput.ReadFrame())
            {
                GraphicsDevice.frame++;
                gameTime.TotalGameTime = TimeSpan.FromTicks(GraphicsDevice.frame * TimeSpan.TicksPerSecond / 60);
                Update(gameTime);
                if (!exitRequested)
                    Draw(gameTime);
            }
            UnloadContent();
        }

        public void Exit()
        {
            exitRequested = true;
        }

        protected virtual void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }
        protected virtual void Update(GameTime gameTime) { }
        protected virtual void Draw(GameTime gameTime) { }

        public void Dispose() { }
    }

    public class GraphicsDeviceManager
    {
        readonly GraphicsDevice device = new GraphicsDevice();

        public int PreferredBackBufferWidth { get; set; } = 800;
        public int PreferredBackBufferHeight { get; set; } = 600;
        public bool IsFullScreen { get; set; }

        public GraphicsDeviceManager(Game game)
        {
            game.GraphicsDevice = device;
            ApplyChanges();
        }

        public void ApplyChanges()
        {
            device.Viewport = new Viewport(PreferredBackBufferWidth, PreferredBackBufferHeight);
        }
    }
}

// Game1 imports these namespaces but calls nothing in them.
namespace Microsoft.Xna.Framework.Audio { class Unused { } }
namespace Microsoft.Xna.Framework.GamerServices { class Unused { } }
namespace Microsoft.Xna.Framework.Media { class Unused { } }
