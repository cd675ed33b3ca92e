/*
 * Base for menus: a subclass fills MenuEntries in its constructor, and the screen manager then
 * calls HandleInput only while this menu is the topmost active screen, Update every frame and Draw
 * after. The selected index is shared by all three, so the highlighted entry, the entry that gets
 * select and the entry drawn as selected always agree.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BeldaRel
{
    /// <summary>
    /// A screen with a title over a list of entries: up and down move the selection, select
    /// chooses the selected entry and cancel leaves.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        int selectedEntry = 0;
        string menuTitle;

        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Moving past either end wraps around to the other.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Adding Count - 1 instead of subtracting 1 keeps the sum non-negative: with 3
            // entries, from 0 it gives (0 + 2) % 3 = 2, the last entry. Both moves need at least
            // one entry.
            if (input.IsMenuUp(ControllingPlayer))
                selectedEntry = (selectedEntry + menuEntries.Count - 1) % menuEntries.Count;

            if (input.IsMenuDown(ControllingPlayer))
                selectedEntry = (selectedEntry + 1) % menuEntries.Count;

            PlayerIndex playerIndex;

            // Select is checked first, so if select and cancel are both new in one frame only
            // select acts; the out index names the pad that pressed.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                menuEntries[selectedEntry].OnSelectEntry(playerIndex);
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
                OnCancel(playerIndex);
        }

        /// <summary>
        /// By default cancelling just starts the exit transition; subclasses may override.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// Lets an entry's Selected event cancel the menu.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Every entry is updated each frame, even while covered, and is told whether it is
            // selected.
            for (int i = 0; i < menuEntries.Count; i++)
                menuEntries[i].Update(this, i == selectedEntry, gameTime);
        }

        /// <summary>
        /// Draws the title and, below it, the entries one under another, each centred.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // Entries start at y 160, below the title at y 80.
            Vector2 position = new Vector2(0, 160);

            spriteBatch.Begin();

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];
                // Centred: a viewport 800 wide and an entry 200 wide give X = 300.
                position.X = (viewport.Width - menuEntry.GetWidth(this)) / 2;
                menuEntry.Position = position;
                menuEntry.Draw(this, i == selectedEntry, gameTime);
                position.Y += menuEntry.GetHeight(this);
            }

            // The origin at half the text's size centres the title on (Width / 2, 80), also under
            // the 1.25 scale.
            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
            spriteBatch.DrawString(font, menuTitle, new Vector2(viewport.Width / 2, 80), Color.Black * TransitionAlpha,
                                   0, titleOrigin, 1.25f, SpriteEffects.None, 0);

            spriteBatch.End();
        }
    }
}
