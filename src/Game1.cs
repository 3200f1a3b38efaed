using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Platform_Engine
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            IsMouseVisible = true;


            // Requested 800x640 window; View reads the real size from the viewport each frame.
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 640;
            graphics.IsFullScreen = false;
            graphics.ApplyChanges();

        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        Effect pixelate;

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Shared device, batch and content are published through Globals before anything that draws
            // or loads uses them.
            Globals.spriteBatch = spriteBatch;
            Globals.Content = Content;
            Globals.graphics = GraphicsDevice;
            Globals.game = this;


            Globals.LoadContent();

            // Client starts after Globals content is loaded.
            Client.Initialize();

            pixelate = Content.Load<Effect>("pixelate");

        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);

            if (gamePadState.Buttons.Back == ButtonState.Pressed)
                this.Exit();

            // Globals.UpdateBefore and UpdateAfter bracket Client.Update so press and release checks
            // compare this frame with the last.
            Globals.UpdateBefore();
            Globals.gameTime = gameTime;

            if(Globals.KeyPress(Keys.Escape)){
                this.Exit();
            }

            Client.Update();

            Globals.UpdateAfter();
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            Globals.gameTime = gameTime;

            // Deferred mode holds sprites until End, so the effect pass must stay open until after
            // spriteBatch.End draws them.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.None);

            pixelate.Begin();
            pixelate.CurrentTechnique.Passes[0].Begin();

           

            Client.Draw();

            spriteBatch.End();

            pixelate.CurrentTechnique.Passes[0].End();
            pixelate.End();

            base.Draw(gameTime);
        }
    }
}
