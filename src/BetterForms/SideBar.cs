/*
 * A vertical bar stacks the given buttons and creates one page panel per button inside the parent;
 * ButtonPressed shows the chosen page, renames the window title and disables the chosen button.
 */
using EvdaRo.SharpPlus.Application;
using EvdaRo.SharpPlus.CommonExtensions;
using EvdaRo.SharpPlus.Theming;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
namespace EvdaRo.SharpPlus.BetterForms {
    public sealed class SideBar : Panel {
        public List<Panel> Pages;
        public List<BetterButton> Buttons;
        public int SelectedIndex = -1;
        public SideBar(int Width, int TopOffset, Color BGColor, Dictionary<string, BetterButton> Buttons, Control Parent) {
            // Values and ElementAt both follow the dictionary's enumeration order, so button i and
            // key i match.
            this.Buttons = Buttons.Values.ToList();
            Size = new Size(Width, Parent.Height);
            Location = new Point(0, TopOffset);
            BackColor = BGColor;
            Pages = new List<Panel>();
            for (int i = 0; i < Buttons.Count; i++) {
                this.Buttons[i].Size = new Size(64, 64);
                // Buttons are 64 tall with 8 pixels between them, e.g. index 2 sits at y = 2*72+8
                // = 152.
                this.Buttons[i].Location = new Point(8, (i * 72) + 8);
                // The name joins index and key with ¬, e.g. index 2 with key "Settings" gives
                // "2¬Settings".
                this.Buttons[i].Name = $"{i}¬{Buttons.ElementAt(i).Key}";
                Controls.Add(this.Buttons[i]);
                Pages.Add(new Panel() { Location = new Point(Width, TopOffset), Size = new Size(Parent.Width - Width, Parent.Height) });
            }
            Parent.Controls.AddRange(Pages.ToArray());
        }
        public void SelectItem(int SelectedIndex) {
            // Relies on Controls holding only the buttons in add order, so control i is button i.
            for (int i = 0; i < Controls.Count; i++) { Controls[i].Enabled = SelectedIndex != i; }
        }
        public void ButtonPressed(int Index, string PageName) {
                // The bar's parent must be a Window, or the cast throws.
                SelectedIndex = Index;
                ((Window)this.Parent).TitleText.Text = $"{AppInfo.LoadedInfo.Name} - {PageName}";
                for (int i = 0; i < Pages.Count; i++) { Pages[i].Visible = i == SelectedIndex; }
                SelectItem(Index);
        }
    }
}
