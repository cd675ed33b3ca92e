using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace BeldaRel
{
    /// <summary>
    /// "A Desert Journey": a book of four pages. A on a pad puts the next page on top, for the
    /// pad that pressed it.
    /// </summary>
    class MustumiaScreen : GameplayScreen
    {
        const int LastPage = 4;
        int page;

        public MustumiaScreen()
            : this(1)
        {
        }

        MustumiaScreen(int page)
            : base("Mustumia" + page)
        {
            this.page = page;
        }

        public override void HandleInput(InputState input)
        {
            base.HandleInput(input);

            PlayerIndex playerIndex;

            if (!IsExiting && page < LastPage && input.IsNewButtonPress(Buttons.A, null, out playerIndex))
                ScreenManager.AddScreen(new MustumiaScreen(page + 1), playerIndex);
        }
    }
}
