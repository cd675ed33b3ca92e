using Microsoft.Xna.Framework;

namespace BeldaRel
{
    /// <summary>
    /// The game: a screen manager that starts on the background and the main menu.
    /// </summary>
    class BeldaRelGame : Game
    {
        ScreenManager screenManager;

        public BeldaRelGame()
        {
            Content.RootDirectory = "Content";
            new GraphicsDeviceManager(this);
            screenManager = new ScreenManager(this);
            Components.Add(screenManager);
        }

        /// <summary>
        /// The screens are added once the screen manager has its SpriteBatch and font.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            screenManager.AddScreen(new BackgroundScreen(), null);
            screenManager.AddScreen(new MainMenuScreen(), null);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }
    }
}
