/*
 * Draws a bordered console window with a centred title tab, a body of text lines and a keybind bar
 * along the bottom, and handles keys that move or resize it. Draw first refreshes Content from
 * UpdateEvent when one is set, then writes the frame row by row at Location using Size. Controls
 * changes Location and Size within the console bounds, and the next Draw uses the new values.
 * TUIPopup derives from this class and is checked by exact type, so popups skip moving, resizing
 * and keybind actions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace EvdaRo.SharpPlus.CommandLine
{
  public class TUIWindow
  {
    public Size Size;
    public int MinimumContentHeight;
    public Point Location;

    public List<string> Content = new List<string>();
    public string Title;
    public List<KeyboardShortcut> Keybinds;

    public Func<List<string>> UpdateEvent;

    public TUIWindow(Size Size, Point Location, string Title, List<KeyboardShortcut> Keybinds)
    {
      this.Title = Title;
      this.Size = Size;
      this.Location = Location;
      this.Keybinds = Keybinds;
    }

    public virtual void Draw()
    {
      if (UpdateEvent != null)
      {
        Content = UpdateEvent();
      }

      Console.SetCursorPosition(Location.X, Location.Y);
      // Splits the border left over after the title and its 6 frame characters; width 21 with
      // title "Hi" leaves 13, so the left side gets 6, the right gets 7 and the row comes to 21.
      int HalfPadding = (Size.Width - Title.Length - 6) / 2;
      bool Odd = (Size.Width - Title.Length - 6) % 2 == 1;
      Console.Write("╔" + new string('═', HalfPadding) + "╗ " + Title + " ╔" + new string('═', HalfPadding + (Odd ? 1 : 0)) + "╗");

      Console.SetCursorPosition(Location.X, Location.Y + 1);
      // The second row closes the tab under the title using the same side widths, so it ends in
      // the same column as the first row.
      Console.Write("║" + new string(' ', HalfPadding) + "╚" + new string('═', Title.Length + 2) + "╝" + new string(' ', HalfPadding + (Odd ? 1 : 0)) + "║");

      for (int y = Location.Y + 2; y < Location.Y + Size.Height - 1; y++)
      {
        Console.SetCursorPosition(Location.X, y);

        if (y - Location.Y - 2 < Content.Count)
        {
          // Pads or clips each line so the right border lands at the window width; 3 covers both
          // borders and the leading space.
          Console.Write("║ " + Content[y - Location.Y - 2].PadRight(Size.Width - 3).Substring(0, Size.Width - 3) + "║");
        }
        else
        {
          // Rows past the end of Content are blank but keep both side borders.
          Console.Write("║" + new string(' ', Size.Width - 2) + "║");
        }
      }

      // Draws the keybind bar at the bottom of the UI window.
      string KeybindText = KeybindBarText();

      Console.SetCursorPosition(Location.X, Location.Y + Size.Height - 2);
      // Both bar rows come to Size.Width: 1 + text length + 2 + (width - length - 4) + 1 here, and
      // 1 + length + 1 + (width - length - 3) + 1 on the row below.
      Console.Write("╚" + new string('═', KeybindText.Length) + "╗ " + new string(' ', Size.Width - KeybindText.Length - 4) + "║");

      Console.SetCursorPosition(Location.X, Location.Y + Size.Height - 1);
      Console.Write(" " + KeybindText + "╚" + new string('═', Size.Width - KeybindText.Length - 3) + "╝");
    }

    /// <summary>
    /// The keybind bar's text, "KEY = Action " for each shortcut; Draw writes it and Controls keeps
    /// the width above its length.
    /// </summary>
    internal string KeybindBarText()
    {
      // For a single Enter shortcut named Select this returns "ENTER = Select ", 15 characters
      // including the trailing space.
      string KeybindText = "";

      for (int i = 0; i < Keybinds.Count; i++)
      {
        KeybindText += Keybinds[i].Key.ToString().ToUpper() + " = " + Keybinds[i].ActionName + " ";
      }

      return KeybindText;
    }

    public virtual void Controls(ConsoleKeyInfo Key)
    {
      switch (Key.Key)
      {
        case ConsoleKey.W:
          if (GetType() != typeof(TUIPopup))
          {
            if (Key.Modifiers.HasFlag(ConsoleModifiers.Shift))
            {
              // Shift+W shrinks the height only while it is more than the number of content lines
              // plus 9.
              if (Size.Height > Content.Count + 9)
              {
                Size.Height--;
              }
            }
            else
            {
              if (Location.Y > 0)
              {
                Location.Y--;
              }
            }
          }
          break;
        case ConsoleKey.S:
          if (GetType() != typeof(TUIPopup))
          {
            if (Key.Modifiers.HasFlag(ConsoleModifiers.Shift))
            {
              // Shift+S grows the height only up to the rows left below Location.Y, so the bottom
              // border stays on screen.
              if (Size.Height < Console.WindowHeight - Location.Y)
              {
                Size.Height++;
              }
            }
            else
            {
              // Moves stop where the window would leave the console: the bottom edge at
              // Console.WindowHeight here, and the right edge at Console.WindowWidth for D.
              if (Location.Y < Console.WindowHeight - Size.Height)
              {
                Location.Y++;
              }
            }
          }
          break;
        case ConsoleKey.A:
          if (GetType() != typeof(TUIPopup))
          {
            if (Key.Modifiers.HasFlag(ConsoleModifiers.Shift))
            {
              // Keeps the width at or above the title length plus 6 and the keybind bar's text
              // length plus 4, which keeps the title and bar padding in Draw from going negative.
              if (Size.Width > Title.Length + 6 && Size.Width > KeybindBarText().Length + 4)
              {
                Size.Width--;
              }
            }
            else
            {
              if (Location.X > 0)
              {
                Location.X--;
              }
            }
          }
          break;
        case ConsoleKey.D:
          if (GetType() != typeof(TUIPopup))
          {
            if (Key.Modifiers.HasFlag(ConsoleModifiers.Shift))
            {
              if (Size.Width < Console.WindowWidth - Location.X)
              {
                Size.Width++;
              }
            }
            else
            {
              if (Location.X < Console.WindowWidth - Size.Width)
              {
                Location.X++;
              }
            }
          }
          break;
      }

      if (GetType() != typeof(TUIPopup))
      {
        // Every keybind that matches the key runs, in list order, after any move or resize above,
        // so W, S, A and D can also trigger bound actions.
        for (int i = 0; i < Keybinds.Count; i++)
        {
          if (Keybinds[i].Key == Key.Key)
          {
            Keybinds[i].ActionRun();
          }
        }
      }
    }
  }
}
