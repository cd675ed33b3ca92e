using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BeldaRel
{
    /// <summary>
    /// The picture behind the menus, stretched over the whole window.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        Texture2D backgroundTexture;

        public override void LoadContent()
        {
            backgroundTexture = ScreenManager.Game.Content.Load<Texture2D>("background");
        }

        /// <summary>
        /// Passes false for coveredByOtherScreen, so that the background stays drawn under the menus.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            spriteBatch.Begin();
            spriteBatch.Draw(backgroundTexture, new Rectangle(0, 0, viewport.Width, viewport.Height), Color.White * TransitionAlpha);
            spriteBatch.End();
        }
    }
}
