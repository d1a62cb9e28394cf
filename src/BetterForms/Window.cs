/*
 * A borderless form draws its own 32-pixel title bar with minimize, maximize and close buttons
 * kept at the right edge, and moves the window when the bar or its title is dragged. A timer
 * copies the loaded theme's colors onto the bar, buttons and background whenever they differ. Show
 * and Close are hidden so that a single-instanced window tracks a Showing flag. AboutBox builds on
 * this, adding version labels, a link and a logo on its first show and leaving only the close
 * button.
 */
using EvdaRo.SharpPlus.Application;
using EvdaRo.SharpPlus.Theming;
using EvdaRo.SharpPlus.CommonExtensions;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
namespace EvdaRo.SharpPlus.BetterForms {
    public class Window : Form
    {
        /// <summary>
        /// When true, Show toggles the Showing flag instead of always showing.
        /// </summary>
        public bool SingleInstanced;
        internal bool Showing;
        public Label TitleText;
        internal Panel TitleBar;
        public BetterButton CloseButton;
        public BetterButton ResizeButton;
        public BetterButton MinimizeButton;
        internal bool IsMouseDown;
        internal Point LastLocation;
        /// <summary>
        /// Enabled at construction, so theme polling runs every 100 ms for the form's whole life,
        /// even before it is shown; it is disposed with the form.
        /// </summary>
        internal Timer ThemeReload = new Timer() { Enabled = true, Interval = 100 };
        /// <summary>
        /// Passing true makes any use outside the designer a compile error.
        /// </summary>
        [Obsolete("Default Constructor Can't Be Used Outside Of The Winforms Designer, Use Window.Window(string TitleText, bool SingleInstanced = false) Instead.", true)]
        public Window() {
            Init(false, "Form Preview (Windows Forms Designer)");
        }
        public Window(string TitleText, bool SingleInstanced = false) {
            Init(SingleInstanced, TitleText);
        }
        internal void Init(bool SingleInstanced, string Text) {
            this.Text = Text;
            this.SingleInstanced = SingleInstanced;
            FormBorderStyle = FormBorderStyle.None;
            DoubleBuffered = true;
            this.Size = new Size(1280, 720);
            // Width is read after the 1280x720 size is set, so the bar spans the form.
            TitleBar = new Panel() { Size = new Size(this.Width, 32) };
            // Minimizes only from Normal or Maximized; clicks while minimized do nothing.
            MinimizeButton = new BetterButton(new Point(0, 0), new Size(16, 16), "", (Sender, E) => { if (WindowState == FormWindowState.Normal || WindowState == FormWindowState.Maximized) { WindowState = FormWindowState.Minimized; } });
            ResizeButton = new BetterButton(new Point(0, 0), new Size(16, 16), "", (Sender, E) => { switch (WindowState) { case FormWindowState.Normal: WindowState = FormWindowState.Maximized; break; case FormWindowState.Maximized: WindowState = FormWindowState.Normal; break; } });
            // Inside the class this binds to Window.Close, so a single-instanced window's Showing
            // flag is cleared too.
            CloseButton = new BetterButton(new Point(0, 0), new Size(16, 16), "", (Sender, E) => { Close(); });
            TitleBar.MouseDown += WindowDragDown;
            TitleBar.MouseMove += WindowDragMove;
            TitleBar.MouseUp += WindowDragUp;
            Controls.Add(TitleBar);
            TitleBar.Controls.Add(CloseButton);
            TitleBar.Controls.Add(ResizeButton);
            TitleBar.Controls.Add(MinimizeButton);
            // The title gets the same drag handlers so grabbing the text also moves the window.
            TitleText = new Label() { Text = Text, ForeColor = Color.White, Location = new Point(8, 4), AutoSize = true };
            TitleText.Font = new Font(TitleText.Font.FontFamily, 12f);
            TitleText.MouseDown += WindowDragDown;
            TitleText.MouseMove += WindowDragMove;
            TitleText.MouseUp += WindowDragUp;
            TitleBar.Controls.Add(TitleText);
            ThemeReload.Tick += ReloadTheme;
            Disposed += (Sender, E) => { ThemeReload.Dispose(); };
            Resize += Resized;
            // Run once by hand because the Resize handler is attached after the size was set, and
            // the buttons still sit at (0,0).
            Resized(this, EventArgs.Empty);
        }
        internal void WindowDragDown(object Sender, MouseEventArgs E) {
            IsMouseDown = true;
            // Grab point in the pressed control's own coordinates.
            LastLocation = E.Location;
        }
        internal void WindowDragMove(object Sender, MouseEventArgs E) {
            if (IsMouseDown) {
                // Shifts the form by the cursor's offset from the grab point, e.g. grab at
                // (100,10) and move to (110,12) moves it 10 right and 2 down; the grab point is
                // not updated because the control moves with the form.
                Location = new Point((Location.X - LastLocation.X) + E.X, (Location.Y - LastLocation.Y) + E.Y);
                Update();
            }
        }
        internal void WindowDragUp(object Sender, MouseEventArgs E) { IsMouseDown = false; }
        public new void Show() {
            if (SingleInstanced) {
                // Each call flips the flag: the first shows, the second only clears it without
                // hiding, the third shows again.
                Showing = !Showing;
                if (Showing) {
                    base.Show();
                }
            } else { base.Show(); }
        }
        public new void Close() {
            if (SingleInstanced) { Showing = false; }
            base.Close();
        }
        internal void Resized(object Sender, EventArgs E) {
            TitleBar.Width = this.Width;
            // Buttons sit 24 apart from the right edge at y = 8, centering 16 pixels in the
            // 32-pixel bar; width 1280 gives x = 1208, 1232 and 1256.
            MinimizeButton.Location = new Point(Width - 72, MinimizeButton.Height / 2);
            ResizeButton.Location = new Point(Width - 48, ResizeButton.Height / 2);
            CloseButton.Location = new Point(Width - 24, CloseButton.Height / 2);
        }
        internal void ReloadTheme(object Sender, EventArgs E) {
            // Every themed color is compared, so a theme that changes any of them is applied.
            if (TitleBar.BackColor != ThemeEngine.LoadedTheme.TitleBar || MinimizeButton.BackColor != ThemeEngine.LoadedTheme.MinimizeButton || ResizeButton.BackColor != ThemeEngine.LoadedTheme.MaximizeButton || CloseButton.BackColor != ThemeEngine.LoadedTheme.CloseButton || this.BackColor != ThemeEngine.LoadedTheme.Background) {
                TitleBar.BackColor = ThemeEngine.LoadedTheme.TitleBar;
                MinimizeButton.BackColor = ThemeEngine.LoadedTheme.MinimizeButton;
                ResizeButton.BackColor = ThemeEngine.LoadedTheme.MaximizeButton;
                CloseButton.BackColor = ThemeEngine.LoadedTheme.CloseButton;
                this.BackColor = ThemeEngine.LoadedTheme.Background;
            }
        }
    }
    public sealed class AboutBox : Window {
        public Label VersionInfo;
        public PictureBox Logo;
        /// <summary>
        /// Single-instanced, titled with the app name followed by " - About".
        /// </summary>
        public AboutBox() : base(AppInfo.LoadedInfo.Name + " - About", true) {}
        /// <summary>
        /// Only the first call adds the handler, the labels and the logo; later calls only run
        /// Show.
        /// </summary>
        public void Show(FormClosedEventHandler CloseEvent, Image Logo) {
            Show();
            if (this.Logo != null) { return; }
            FormClosed += CloseEvent;
            // Set after Show, so the Resize handler repositions the title buttons for width 400.
            this.Size = new Size(400, 500);
            // Rows are placed from the 500 height: y = 370, 390 and 410.
            Controls.Add(new BetterLabel(AppInfo.LoadedInfo.Stringify(), new Point(0, this.Height - 130), new Size(Width, 20), 12));
            Controls.Add(new BetterLabel("Powered By EvdaRo.SharpPlus v1.4.7.", new Point(0, this.Height - 110), new Size(Width, 20), 12));
            Controls.Add(new BetterLinkLabel("Learn More", new Point(0, this.Height - 90), new Size(Width, 20), 12, "https://docs.example/sharpplus"));
            this.Logo = new PictureBox() { Location = new Point(256.Center(0, this.Width), 64), Size = new Size(256, 256), BackgroundImage = Logo, BackgroundImageLayout = ImageLayout.Stretch };
            Controls.Add(this.Logo);
            // Only the close button remains in the title bar.
            TitleBar.Controls.Remove(MinimizeButton);
            TitleBar.Controls.Remove(ResizeButton);
        }
    }
}
