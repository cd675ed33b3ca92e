using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BeldaRel
{
    /// <summary>
    /// "Map of Glomundia": shows one picture until the player pauses or unplugs the pad. The
    /// other maps and books are this screen with other pictures.
    /// </summary>
    class GameplayScreen : GameScreen
    {
        ContentManager content;
        string pictureName;
        Texture2D picture;

        public GameplayScreen()
            : this("MapOfGlomundia")
        {
        }

        protected GameplayScreen(string pictureName)
        {
            this.pictureName = pictureName;
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            picture = content.Load<Texture2D>(pictureName);

            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        /// <summary>
        /// Goes back to the main menu when the pause button is pressed or the controlling pad
        /// is unplugged.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            int playerIndex = (int)ControllingPlayer.Value;

            bool gamePadDisconnected = !input.CurrentGamePadStates[playerIndex].IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
                LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
        }

        /// <summary>
        /// Draws the picture as the garden pages draw theirs: its top left at the screen's
        /// corner, at three quarters of its size.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            spriteBatch.Draw(picture, Vector2.Zero, null, Color.White, 0f, Vector2.Zero, 0.75f, SpriteEffects.None, 0f);
            spriteBatch.End();
        }
    }
}
