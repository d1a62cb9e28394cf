/*
 * Two label types share one setup: theme text color, the default font's family at the given size,
 * and text centered in a box of the given size; the link variant passes Url to Process.Start when
 * clicked.
 */
using EvdaRo.SharpPlus.Theming;
using System.Windows.Forms;
using System.Drawing;
namespace EvdaRo.SharpPlus.BetterForms {
    public sealed class BetterLabel : Label {
        public BetterLabel(string Text, Point Location, Size BoundSize, float FontSize) {
            this.Text = Text;
            ForeColor = ThemeEngine.LoadedTheme.Text;
            this.Location = Location;
            // Font on the right is still the control's default, so only its family carries over.
            this.Font = new Font(Font.FontFamily, FontSize);
            TextAlign = ContentAlignment.MiddleCenter;
            Size = BoundSize;
        }
    }
    public sealed class BetterLinkLabel : LinkLabel {
        public BetterLinkLabel(string Text, Point Location, Size BoundSize, float FontSize, string Url) {
            this.Text = Text;
            ForeColor = ThemeEngine.LoadedTheme.Text;
            this.Location = Location;
            this.Font = new Font(Font.FontFamily, FontSize);
            this.TextAlign = ContentAlignment.MiddleCenter;
            Size = BoundSize;
            LinkClicked += (Sender, E) => { System.Diagnostics.Process.Start(Url); };
        }
    }
}
