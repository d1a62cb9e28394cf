/*
 * Tests the argument parser and the console UI. Press feeds keys straight into a window's key
 * handler, and CaptureConsole collects what Draw writes. Moves, resizes and keybinds are checked
 * against their limits, then the popup's selection and close, then how the canvas orders drawing
 * and when it returns. The last test runs the built example in a pseudo-terminal and drives it
 * with keystrokes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading;
using EvdaRo.SharpPlus.CommandLine;
using Xunit;

namespace EvdaRo.SharpPlus.Tests
{
    public class CommandLineTests
    {
        static void Press(TUIWindow Window, ConsoleKey Key, bool Shift = false)
        {
            // The key char is left as '\0'; the window acts on the ConsoleKey and the Shift flag.
            Window.Controls(new ConsoleKeyInfo('\0', Key, Shift, false, false));
        }

        [Fact]
        public void ArgumentSetParsesCommandArgumentsAndFlagsLeavingItsInputAlone()
        {
            string[] Raw = { "run", "file", "-v", "-a=b=c" };
            // Parsing the same array twice must give the same result each time.
            for (int i = 0; i < 2; i++)
            {
                ArgumentSet Set = ArgumentSet.Parse(Raw, false);
                Assert.Equal("run", Set.Command);
                Assert.Equal(new[] { "file" }, Set.Arguments);
                // A bare flag maps to null, and only the first '=' splits: "-a=b=c" gives a =
                // "b=c".
                Assert.Equal(new Dictionary<string, string>() { ["v"] = null, ["a"] = "b=c" }, Set.Flags);
            }
            // The input array is unchanged after both parses.
            Assert.Equal(new[] { "run", "file", "-v", "-a=b=c" }, Raw);
            // With true the first word is taken as an argument, leaving Command null.
            ArgumentSet Skipped = ArgumentSet.Parse(new[] { "file" }, true);
            Assert.Null(Skipped.Command);
            Assert.Equal(new[] { "file" }, Skipped.Arguments);
            Assert.Empty(ArgumentSet.Parse(null, false).Arguments);
        }

        [Fact]
        public void TUIWindowDrawsFrameTitleContentAndKeybindBar()
        {
            // UpdateEvent supplies the content lines at each draw.
            TUIWindow Window = new TUIWindow(new Size(20, 6), Point.Empty, "Log", new List<KeyboardShortcut>() { new KeyboardShortcut(ConsoleKey.Q, "Quit", () => { }) })
            {
                UpdateEvent = () => new List<string>() { "hi", "a line longer than the window" }
            };
            // The test host has no console to position the cursor in, so the rows come in the
            // order written; the keybind bar is drawn over the last content row.
            Assert.Equal(
                "╔═════╗ Log ╔══════╗" +
                "║     ╚═════╝      ║" +
                "║ hi               ║" +
                "║ a line longer tha║" +
                "║                  ║" +
                "╚═════════╗        ║" +
                " Q = Quit ╚════════╝", Helpers.CaptureConsole(Window.Draw));
        }

        [Fact]
        public void TUIWindowMovesAndResizesWithinItsLimitsAndRunsEveryMatchingKeybind()
        {
            int Runs = 0;
            TUIWindow Window = new TUIWindow(new Size(34, 11), new Point(1, 1), "Log", new List<KeyboardShortcut>()
            {
                new KeyboardShortcut(ConsoleKey.Q, "Quit", () => Runs++),
                new KeyboardShortcut(ConsoleKey.Q, "Also", () => Runs++),
                new KeyboardShortcut(ConsoleKey.X, "Other", () => Runs += 10)
            });
            Window.Content.Add("line");
            foreach (ConsoleKey Key in new[] { ConsoleKey.W, ConsoleKey.W, ConsoleKey.A, ConsoleKey.A })
                Press(Window, Key);
            // The window starts at (1, 1), so the first W and A reach 0 and the second ones stay
            // there.
            Assert.Equal(Point.Empty, Window.Location);
            foreach (ConsoleKey Key in new[] { ConsoleKey.W, ConsoleKey.W, ConsoleKey.A, ConsoleKey.A, ConsoleKey.A })
                Press(Window, Key, true);
            // Height stops at the content count plus 9, width at the keybind bar's text length
            // plus 4, so the bar still draws.
            Assert.Equal(new Size(32, 10), Window.Size);
            // Drawing at the smallest allowed size must still succeed; the output is not checked.
            Helpers.CaptureConsole(Window.Draw);
            // Without a keybind bar the width stops at the title length plus 6.
            TUIWindow Bare = new TUIWindow(new Size(11, 11), Point.Empty, "Log", new List<KeyboardShortcut>());
            for (int i = 0; i < 3; i++)
                Press(Bare, ConsoleKey.A, true);
            // "Log" has 3 characters, so the width goes 11 → 10 → 9 and the third press leaves it
            // at 9.
            Assert.Equal(9, Bare.Size.Width);
            // The test host's console is 0 by 0, so nothing may move or grow down or right.
            foreach (ConsoleKey Key in new[] { ConsoleKey.S, ConsoleKey.D })
            {
                Press(Window, Key);
                Press(Window, Key, true);
            }
            Assert.Equal(new Rectangle(0, 0, 32, 10), new Rectangle(Window.Location, Window.Size));
            Press(Window, ConsoleKey.Q);
            // Both Q shortcuts run and the X one doesn't, giving 2.
            Assert.Equal(2, Runs);
        }

        [Fact]
        public void TUIPopupWrapsItsSelectionClosesOnEnterAndNeitherMovesNorRunsKeybinds()
        {
            bool Closed = false, Ran = false;
            TUIPopup Popup = new TUIPopup(new Size(30, 9), new Point(2, 2), "Choose", new List<string>() { "Yes", "No", "Maybe" }, "Pick one:") { CloseEvent = () => Closed = true };
            Popup.Keybinds.Add(new KeyboardShortcut(ConsoleKey.W, "Up", () => Ran = true));
            Press(Popup, ConsoleKey.UpArrow);
            // Up from index 0 wraps to the last entry, 2.
            Assert.Equal(2, Popup.MenuIndex);
            Press(Popup, ConsoleKey.DownArrow);
            // Down from the last entry wraps back to 0.
            Assert.Equal(0, Popup.MenuIndex);
            Press(Popup, ConsoleKey.W);
            Press(Popup, ConsoleKey.A, true);
            // Neither W nor Shift+A moves or resizes the popup, and W runs none of its keybinds.
            Assert.Equal(new Rectangle(2, 2, 30, 9), new Rectangle(Popup.Location, Popup.Size));
            Assert.False(Ran);
            // Enter runs CloseEvent.
            Press(Popup, ConsoleKey.Enter);
            Assert.True(Closed);
        }

        [Fact]
        public void TUIWindowCanvasDrawsTheSelectedWindowLastAndReturnsWhenNoWindowIsLeft()
        {
            TUIWindowCanvas Canvas = new TUIWindowCanvas();
            List<string> Drawn = new List<string>();
            foreach (string Title in new[] { "Selected", "Other" })
            {
                // Both windows sit at the origin; the first one added is the selected one here.
                Canvas.Windows.Add(new TUIWindow(new Size(20, 6), Point.Empty, Title, new List<KeyboardShortcut>())
                {
                    UpdateEvent = () =>
                    {
                        Drawn.Add(Title);
                        if (Title == "Selected")
                            Canvas.Windows.Clear();
                        return new List<string>();
                    }
                });
            }
            Helpers.CaptureConsole(Canvas.ManageWindows);
            // The unselected window is drawn first and the selected one last.
            Assert.Equal(new[] { "Other", "Selected" }, Drawn);
        }

        [Fact]
        public void ExampleTUIKeepsTabOnItsPopupAndReturnsWhenItQuits()
        {
            // The example runs in a terminal of its own (script gives it one), driven by keys.
            ProcessStartInfo Info = new ProcessStartInfo("script", $"-qfec \"stty cols 80 rows 24; mono {Helpers.Example} tui\" /dev/null")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            };
            Info.EnvironmentVariables["TERM"] = "xterm";
            Process Tui = Process.Start(Info);
            try
            {
                StringBuilder Screen = new StringBuilder();
                // A background reader collects output while the example runs, since ReadToEnd
                // would wait for the process to end.
                new Thread(() =>
                {
                    char[] Buffer = new char[4096];
                    // The loop stops when Read returns 0 at the end of the stream.
                    for (int Read; (Read = Tui.StandardOutput.Read(Buffer, 0, Buffer.Length)) > 0; )
                        lock (Screen) Screen.Append(Buffer, 0, Read);
                }) { IsBackground = true }.Start();
                // A few frames drawn after the keys were sent, so each key is read on its own
                // (Mono's KeyAvailable misses a second key that arrived in the same read).
                bool Shows(string Text) { lock (Screen) return Screen.ToString().Split(new[] { Text }, StringSplitOptions.None).Length > 3; }
                void Send(string Keys, string Then)
                {
                    // The screen is cleared first, so only frames drawn after these keys count.
                    lock (Screen) Screen.Clear();
                    Tui.StandardInput.Write(Keys);
                    Tui.StandardInput.Flush();
                    for (DateTime Until = DateTime.Now.AddSeconds(10); !Shows(Then) && DateTime.Now < Until; )
                        Thread.Sleep(20);
                    Assert.True(Shows(Then), Then);
                }
                // No key: waits for the first frames with the main window's keybind bar.
                Send("", "P = Popup Q = Quit");
                Send("p", "Pick one:");
                // Tab must leave the popup in front; its prompt keeps showing.
                Send("\t", "Pick one:");
                // Enter closes the popup with the first entry still selected.
                Send("\r", "Chosen: Yes");
                Tui.StandardInput.Write("q");
                Tui.StandardInput.Flush();
                // Q clears every window, so the example should exit with code 0 within 10 seconds.
                Assert.True(Tui.WaitForExit(10000));
                Assert.Equal(0, Tui.ExitCode);
            }
            finally
            {
                // Closing the terminal ends the example too, should it still run.
                if (!Tui.HasExited)
                    Tui.Kill();
            }
        }
    }
}
