using System;
using Microsoft.Xna.Framework;

namespace BeldaRel
{
    /// <summary>
    /// "A Fantastic Empire": a book of three pages, each shown for 40 seconds of game time while
    /// it is active before the next is put on top; the last stays until the player leaves.
    /// </summary>
    class EmpireScreen : GameplayScreen
    {
        const int LastPage = 3;
        static readonly TimeSpan PageTime = TimeSpan.FromSeconds(40);
        int page;
        TimeSpan shownTime;

        public EmpireScreen()
            : this(1)
        {
        }

        EmpireScreen(int page)
            : base("Empire" + page)
        {
            this.page = page;
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (otherScreenHasFocus || IsExiting || page == LastPage)
                return;

            shownTime += gameTime.ElapsedGameTime;
            if (shownTime >= PageTime)
                ScreenManager.AddScreen(new EmpireScreen(page + 1), ControllingPlayer);
        }
    }
}
