/*
 * A panel that acts as a button: with non-empty text a centered BetterLabel fills it and takes the
 * click handler, otherwise the panel itself takes the click.
 */
using EvdaRo.SharpPlus.Theming;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvdaRo.SharpPlus.BetterForms
{
    public sealed class BetterButton : Panel
    {
        public new Label Text;
        public BetterButton(Point Location, Size Size, string Text, EventHandler ClickEvent) {
            this.Location = Location;
            this.Size = Size;
            if (Text != "") {
                this.Text = new BetterLabel(Text, new Point(0, 0), this.Size, 12);
                this.Text.Click += ClickEvent;
                Controls.Add(this.Text);
            } else { Click += ClickEvent; }
        }
    }
}
