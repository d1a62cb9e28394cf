namespace EvdaRo.SharpPlus.Theming
{
    public static class ThemeEngine
    {
        /// <summary>
        /// Holds the default theme from the start; a program may replace it, and open windows pick
        /// up the new one on their next theme poll.
        /// </summary>
        public static Theme LoadedTheme = new Theme();
    }
}
