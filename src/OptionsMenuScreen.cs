namespace BeldaRel
{
    /// <summary>
    /// The options menu: it has no options yet, only a way back.
    /// </summary>
    class OptionsMenuScreen : MenuScreen
    {
        public OptionsMenuScreen()
            : base("Options")
        {
            MenuEntry backMenuEntry = new MenuEntry("Back");
            backMenuEntry.Selected += OnCancel;
            MenuEntries.Add(backMenuEntry);
        }
    }
}
