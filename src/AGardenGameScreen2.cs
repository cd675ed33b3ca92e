using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace BeldaRel
{
    /// <summary>
    /// This screen shows a garden page with a plant sprite that the
    /// player can move around with the directional pad.
    /// </summary>
    class AGardenGameScreen2 : GameScreen
    {
        #region Fields
        ContentManager content;
        SpriteFont gameFont;
        float pauseAlpha;
        Texture2D ebookTexture1;
        Texture2D MySprite;
        Vector2 MySpritePosition = Vector2.Zero;
        /// <summary>
        /// Not used by this screen.
        /// </summary>
        Random random = new Random();

        
        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public AGardenGameScreen2()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // The content manager is created once per screen instance, so every asset loaded below
            // is released together by the Unload call.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            
            gameFont = content.Load<SpriteFont>("gamefont");


            ebookTexture1 = content.Load<Texture2D>("PICT0005_BKGD2");
            MySprite = content.Load<Texture2D>("Plant2");

            // once the load has finished, we use ResetElapsedTime to tell the game's
            // timing mechanism that we have just finished a very long frame, and that
            // it should not try to catch up.
            Thread.Sleep(500);
            // Must follow the blocking sleep; otherwise the next frames would try to catch up on
            // the half second spent here.
            ScreenManager.Game.ResetElapsedTime();

        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the state of the game.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {

            // False is passed for coveredByOtherScreen so this page keeps drawing while the next
            // page is stacked on top of it.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);
        }


        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // The player goes back to the main menu either if the pause button is
            // pressed, or if the active gamepad is unplugged. This requires us to keep
            // track of whether a gamepad was ever plugged in, because we don't want to
            // leave on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // Leaving replaces every screen with the background and main menu, so both pages and
            // their content are unloaded.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }
            else
            {
                // Every connected pad moves the sprite, one pixel per pressed direction per frame;
                // two pads pressing the same way move it two pixels.
                if (GamePad.GetState(PlayerIndex.One).DPad.Up == ButtonState.Pressed)

                    MySpritePosition.Y -= 1;

                if (GamePad.GetState(PlayerIndex.One).DPad.Down == ButtonState.Pressed)

                    MySpritePosition.Y += 1;

                if (GamePad.GetState(PlayerIndex.One).DPad.Left == ButtonState.Pressed)

                    MySpritePosition.X -= 1;

                if (GamePad.GetState(PlayerIndex.One).DPad.Right == ButtonState.Pressed)

                    MySpritePosition.X += 1;

                if (GamePad.GetState(PlayerIndex.Two).DPad.Up == ButtonState.Pressed)

                    MySpritePosition.Y -= 1;

                if (GamePad.GetState(PlayerIndex.Two).DPad.Down == ButtonState.Pressed)

                    MySpritePosition.Y += 1;

                if (GamePad.GetState(PlayerIndex.Two).DPad.Left == ButtonState.Pressed)

                    MySpritePosition.X -= 1;

                if (GamePad.GetState(PlayerIndex.Two).DPad.Right == ButtonState.Pressed)

                    MySpritePosition.X += 1;

                if (GamePad.GetState(PlayerIndex.Three).DPad.Up == ButtonState.Pressed)

                    MySpritePosition.Y -= 1;

                if (GamePad.GetState(PlayerIndex.Three).DPad.Down == ButtonState.Pressed)

                    MySpritePosition.Y += 1;

                if (GamePad.GetState(PlayerIndex.Three).DPad.Left == ButtonState.Pressed)

                    MySpritePosition.X -= 1;

                if (GamePad.GetState(PlayerIndex.Three).DPad.Right == ButtonState.Pressed)

                    MySpritePosition.X += 1;

                if (GamePad.GetState(PlayerIndex.Four).DPad.Up == ButtonState.Pressed)

                    MySpritePosition.Y -= 1;

                if (GamePad.GetState(PlayerIndex.Four).DPad.Down == ButtonState.Pressed)

                    MySpritePosition.Y += 1;

                if (GamePad.GetState(PlayerIndex.Four).DPad.Left == ButtonState.Pressed)

                    MySpritePosition.X -= 1;

                if (GamePad.GetState(PlayerIndex.Four).DPad.Right == ButtonState.Pressed)

                    MySpritePosition.X += 1;

                // A counts only when newly pressed, so a press still down from the page before
                // turns no page; this screen stays underneath and is not removed.
                if (input.IsNewButtonPress(Buttons.A, PlayerIndex.One, out _))

                    this.ScreenManager.AddScreen(new AGardenGameScreen3(), PlayerIndex.One);

                // The next page is given the pad that pressed A as its controlling player, so its
                // own pause and unplug checks follow that pad.
                if (input.IsNewButtonPress(Buttons.A, PlayerIndex.Two, out _))

                    this.ScreenManager.AddScreen(new AGardenGameScreen3(), PlayerIndex.Two);

                if (input.IsNewButtonPress(Buttons.A, PlayerIndex.Three, out _))

                    this.ScreenManager.AddScreen(new AGardenGameScreen3(), PlayerIndex.Three);

                if (input.IsNewButtonPress(Buttons.A, PlayerIndex.Four, out _))

                    this.ScreenManager.AddScreen(new AGardenGameScreen3(), PlayerIndex.Four);
            }

        }

        /// <summary>
        /// Draws the page picture and the plant, first nudging the plant back toward the screen
        /// area.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // The low edges are only nudged one pixel per frame toward 30, so the sprite creeps
            // back rather than snapping, and a held pad press can still hold it below 30.
            if (MySpritePosition.X < viewport.X + 30)
                MySpritePosition.X += 1;

            if (MySpritePosition.Y < viewport.Y + 30)
                MySpritePosition.Y += 1;

            // The high edges snap to the last position where the whole sprite fits; for an 800
            // wide viewport and a 100 wide sprite, X is held at 700 or less.
            if (MySpritePosition.X >= ScreenManager.GraphicsDevice.Viewport.Width - MySprite.Width)

                MySpritePosition.X = ScreenManager.GraphicsDevice.Viewport.Width - MySprite.Width;


            if (MySpritePosition.Y >= ScreenManager.GraphicsDevice.Viewport.Height - MySprite.Height)

                MySpritePosition.Y = ScreenManager.GraphicsDevice.Viewport.Height - MySprite.Height;

            spriteBatch.Begin();
            // The picture's top left sits at the screen corner and it is scaled to three quarters
            // of its size.
            spriteBatch.Draw(ebookTexture1, Vector2.Zero, null, Color.White, 0f, Vector2.Zero, 0.75f, SpriteEffects.None, 0f);
            // Drawn after the background so the plant appears on top.
            spriteBatch.Draw(MySprite, MySpritePosition, Color.White);
                     
            spriteBatch.End();


        }


        #endregion
    }
}
