/*
 * Runs a demo of the library as a windowed app or a console UI. Main sets the app info, parses the
 * arguments and starts the debug console, then picks a mode from the command. CreateWindow builds
 * a window whose side bar switches between two pages. RunTUI builds a console canvas whose main
 * window can open a choice popup that reports back into it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EvdaRo.SharpPlus.Application;
using EvdaRo.SharpPlus.BetterForms;
using EvdaRo.SharpPlus.CommandLine;
using EvdaRo.SharpPlus.Debugging;

namespace Example
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] Args)
        {
            AppInfo.Init("Example", "EvdaRo", new Version(1, 2, 3));
            // With false the first word becomes Command; the tests parse "run file -v" into
            // Command "run".
            ArgumentSet Arguments = ArgumentSet.Parse(Args, false);
            DebugConsole.Init();
            DebugConsole.WriteDebug(AppInfo.LoadedInfo.Stringify());
            switch (Arguments.Command)
            {
                // A null Command opens the Windows Forms window.
                case null:
                    Application.Run(CreateWindow());
                    break;
                case "tui":
                    RunTUI();
                    break;
                default:
                    // The tests expect the true argument to end the process with exit code 1 after
                    // the error line.
                    DebugConsole.WriteError("Unknown command: " + Arguments.Command, true);
                    break;
            }
        }

        static Window CreateWindow()
        {
            Window MainWindow = new Window("Example");
            // The buttons' Names are "<index>¬<key>"; a text button's click comes from its label.
            EventHandler Pressed = (Sender, E) =>
            {
                // For a text button the sender is its label, so Parent is the BetterButton and
                // that button's Parent is the SideBar.
                Control Button = ((Control)Sender).Parent;
                // A Name such as "1¬More" splits into index 1 and key "More"; the tests show
                // ButtonPressed then shows page 1 alone and disables that button.
                string[] Parts = Button.Name.Split('¬');
                ((SideBar)Button.Parent).ButtonPressed(int.Parse(Parts[0]), Parts[1]);
            };
            // Buttons take their indexes, and their pages, from insertion order: Home is 0 and
            // More is 1.
            SideBar Bar = new SideBar(80, 32, Color.FromArgb(32, 32, 32), new Dictionary<string, BetterButton>()
            {
                ["Home"] = new BetterButton(new Point(0, 0), new Size(64, 64), "Home", Pressed),
                ["More"] = new BetterButton(new Point(0, 0), new Size(64, 64), "More", Pressed)
            }, MainWindow);
            MainWindow.Controls.Add(Bar);
            Bar.Pages[0].Controls.Add(new BetterLabel("Welcome to the example.", new Point(16, 16), new Size(400, 30), 14));
            // The 64 by 64 logo is drawn in memory as a blue square with a white 32-pixel circle
            // centred in it.
            Bitmap Logo = new Bitmap(64, 64);
            using (Graphics G = Graphics.FromImage(Logo)) { G.Clear(Color.SteelBlue); G.FillEllipse(Brushes.White, 16, 16, 32, 32); }
            Bar.Pages[1].Controls.Add(new BetterButton(new Point(16, 16), new Size(120, 40), "About", (Sender, E) => new AboutBox().Show((S, A) => { }, Logo)));
            // Pressing Home before the window opens means only the first page shows, with its
            // button disabled.
            Bar.ButtonPressed(0, "Home");
            return MainWindow;
        }

        static void RunTUI()
        {
            TUIWindowCanvas Canvas = new TUIWindowCanvas();
            // Main is declared first because the popup lambda reads it, and a local can't be used
            // inside its own initializer.
            TUIWindow Main = null;
            Main = new TUIWindow(new Size(40, 12), new Point(2, 1), "Example", new List<KeyboardShortcut>()
            {
                new KeyboardShortcut(ConsoleKey.P, "Popup", () =>
                {
                    TUIPopup Popup = new TUIPopup(new Size(30, 9), new Point(6, 3), "Choose", new List<string>() { "Yes", "No", "Maybe" }, "Pick one:");
                    Popup.CloseEvent = () =>
                    {
                        // MenuIndex picks the chosen label, so Enter on the first entry writes
                        // "Chosen: Yes".
                        Main.Content = new List<string>() { "Chosen: " + Popup.Buttons[Popup.MenuIndex] };
                        Canvas.Windows.Remove(Popup);
                        // Selection goes back to the main window, which stays at index 0.
                        Canvas.SelectedWindow = 0;
                    };
                    Canvas.Windows.Add(Popup);
                    // The new popup is last in the list, so this selects it.
                    Canvas.SelectedWindow = Canvas.Windows.Count - 1;
                }),
                new KeyboardShortcut(ConsoleKey.Q, "Quit", () => Canvas.Windows.Clear())
            });
            Canvas.Windows.Add(Main);
            // ManageWindows keeps running until the list is empty, which the Q shortcut causes by
            // clearing it.
            Canvas.ManageWindows();
        }
    }
}
