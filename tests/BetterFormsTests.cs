/*
 * Tests the Windows Forms controls through their public members and, via Helpers.Raise, their
 * protected event methods. Window layout, dragging and theme polling are checked first, then
 * SideBar paging, the AboutBox contents, BetterButton clicks and BetterLinkLabel starting its
 * address. Windows whose changes arrive on later messages are checked after Helpers.WaitFor pumps
 * the message loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvdaRo.SharpPlus.Application;
using EvdaRo.SharpPlus.BetterForms;
using EvdaRo.SharpPlus.Theming;
using Xunit;

namespace EvdaRo.SharpPlus.Tests
{
    public class BetterFormsTests
    {
        /// <summary>
        /// Left edges run from the minimize button through to the close button.
        /// </summary>
        static int[] CaptionButtonsX(Window Window) => new[] { Window.MinimizeButton.Left, Window.ResizeButton.Left, Window.CloseButton.Left };
        /// <summary>
        /// Same order as Colors(Theme), so the two arrays compare element by element.
        /// </summary>
        static Color[] Colors(Window Window) => new[] { Window.MinimizeButton.BackColor, Window.ResizeButton.BackColor, Window.CloseButton.BackColor, Window.BackColor };
        static Color[] Colors(Theme Theme) => new[] { Theme.MinimizeButton, Theme.MaximizeButton, Theme.CloseButton, Theme.Background };

        [Fact]
        public void WindowKeepsItsCaptionButtonsAtTheRightEdgeAndDragsByItsTitle()
        {
            using (Window Window = new Window("Demo"))
            {
                // The buttons sit 24 pixels apart from the right edge: 1280 wide gives 1256, 1232
                // and 1208.
                Assert.Equal(new[] { 1208, 1232, 1256 }, CaptionButtonsX(Window));
                Window.Width = 1000;
                // At width 1000 the close button moves to 1000 − 24 = 976, and the others follow
                // 24 apart.
                Assert.Equal(new[] { 928, 952, 976 }, CaptionButtonsX(Window));
                Window.Location = new Point(100, 100);
                Helpers.Raise(Window.TitleText, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 5, 0));
                Helpers.Raise(Window.TitleText, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 14, 7, 0));
                // The pointer moved from (10, 5) to (14, 7), so the window moves by (4, 2) from
                // (100, 100).
                Assert.Equal(new Point(104, 102), Window.Location);
            }
        }

        [Fact]
        public void WindowTakesTheLoadedThemeAndTheNextOneLoaded()
        {
            Theme Default = ThemeEngine.LoadedTheme;
            Theme Light = new Theme() { TitleBar = Color.LightGray, MinimizeButton = Color.Blue, MaximizeButton = Color.Green, CloseButton = Color.Red, Background = Color.White };
            using (Window Window = new Window("Demo"))
            {
                try
                {
                    // Colours arrive on a theme poll, so messages are pumped until the background
                    // matches.
                    Helpers.WaitFor(() => Window.BackColor == Default.Background);
                    Assert.Equal(Colors(Default), Colors(Window));
                    // LoadedTheme is static, so the finally block puts the default back for later
                    // tests.
                    ThemeEngine.LoadedTheme = Light;
                    Helpers.WaitFor(() => Window.BackColor == Light.Background);
                    Assert.Equal(Colors(Light), Colors(Window));
                }
                finally { ThemeEngine.LoadedTheme = Default; }
            }
        }

        [Fact]
        public void SideBarShowsThePressedPageAloneAndDisablesItsButton()
        {
            AppInfo.Init("Demo", "Author", new Version(1, 2, 3));
            using (Window Window = new Window("Demo"))
            {
                // The handlers can stay null because ButtonPressed is called directly and nothing
                // is clicked.
                SideBar Bar = new SideBar(80, 32, Color.Black, new Dictionary<string, BetterButton>()
                {
                    ["Home"] = new BetterButton(Point.Empty, Size.Empty, "", null),
                    ["More"] = new BetterButton(Point.Empty, Size.Empty, "", null)
                }, Window);
                Window.Controls.Add(Bar);
                // Windows Forms reports a child as not Visible until its form is shown, so the
                // page checks need Show first.
                Window.Show();
                Bar.ButtonPressed(1, "More");
                // Names follow dictionary order as "<index>¬<key>", which the example's click
                // handler splits.
                Assert.Equal(new[] { "0¬Home", "1¬More" }, Bar.Buttons.Select(Button => Button.Name));
                Assert.Equal("Demo - More", Window.TitleText.Text);
                Assert.Equal(new[] { false, true }, Bar.Pages.Select(Page => Page.Visible));
                Assert.Equal(new[] { true, false }, Bar.Buttons.Select(Button => Button.Enabled));
            }
        }

        [Fact]
        public void AboutBoxShowsTheAppLinesLinkAndCentredLogoWithOnlyACloseButton()
        {
            AppInfo.Init("Demo", "Author", new Version(1, 2, 3));
            AboutBox Box = new AboutBox();
            bool Closed = false;
            Box.Show((Sender, E) => Closed = true, new Bitmap(8, 8));
            Assert.Equal(new[] { "Demo, v1.2.3 By Author.", "Powered By EvdaRo.SharpPlus v1.4.7.", "Learn More" }, Box.Controls.OfType<Label>().Select(Label => Label.Text));
            // 72 is (400 − 256) / 2, what Center gives for a 256-wide item between 0 and 400.
            Assert.Equal(72, Box.Logo.Left);
            Assert.Equal(new[] { Box.CloseButton }, Box.CloseButton.Parent.Controls.OfType<BetterButton>());
            // Closing the box is expected to run the handler passed to Show.
            Box.Close();
            Assert.True(Closed);
        }

        [Fact]
        public void BetterButtonShowsItsTextInsideAndRunsItsClickHandler()
        {
            int Clicks = 0;
            BetterButton Button = new BetterButton(new Point(200, 100), new Size(120, 40), "OK", (Sender, E) => Clicks++);
            // The text label covers the whole button, so clicks land on the label.
            Assert.Equal(Button.ClientRectangle, Button.Text.Bounds);
            Helpers.Raise(Button.Text, "OnClick", EventArgs.Empty);
            BetterButton Plain = new BetterButton(Point.Empty, new Size(16, 16), "", (Sender, E) => Clicks++);
            // A button with empty text takes its click itself; both clicks reach the counter,
            // giving 2.
            Helpers.Raise(Plain, "OnClick", EventArgs.Empty);
            Assert.Equal(2, Clicks);
        }

        [Fact]
        public void BetterLinkLabelOpensItsAddress()
        {
            // Mono here hands no URL to a desktop opener, so the address is a harmless stand-in
            // opener that records how it was started.
            string Folder = Helpers.NewTempFolder(), Opener = Path.Combine(Folder, "opener");
            try
            {
                // The script writes the path it was started by ($0) into a file beside itself.
                File.WriteAllText(Opener, "#!/bin/sh\necho \"$0\" > \"$0.txt\"\n");
                Helpers.Start("chmod", "+x " + Opener).WaitForExit();
                BetterLinkLabel Link = new BetterLinkLabel("Docs", Point.Empty, new Size(100, 20), 12, Opener);
                Helpers.Raise(Link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(Link.Links[0]));
                // The file is read only once it ends in a newline, so a half-written line is not
                // compared.
                Helpers.WaitFor(() => File.Exists(Opener + ".txt") && File.ReadAllText(Opener + ".txt").EndsWith("\n"));
                Assert.Equal(Opener + "\n", File.ReadAllText(Opener + ".txt"));
            }
            finally { Directory.Delete(Folder, true); }
        }
    }
}
