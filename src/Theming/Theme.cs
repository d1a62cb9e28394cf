using System.Drawing;

namespace EvdaRo.SharpPlus.Theming
{
    /// <summary>
    /// The colours that windows and labels read from ThemeEngine.LoadedTheme.
    /// </summary>
    public sealed class Theme
    {
        public Color Text = Color.White;
        public Color TitleBar = Color.FromArgb(24, 24, 24);
        public Color MinimizeButton = Color.FromArgb(255, 189, 46);
        public Color MaximizeButton = Color.FromArgb(39, 201, 63);
        public Color CloseButton = Color.FromArgb(255, 95, 86);
        public Color Background = Color.FromArgb(40, 40, 40);
    }
}
