/*
 * Modal choice box built on TUIWindow: it draws a message above a vertical list of buttons with a
 * '>' marker, moves the marker with the arrow keys and calls CloseEvent on Enter. The base class
 * checks for this exact type, so a popup cannot be moved or resized and does not run its keybind
 * actions.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using EvdaRo.SharpPlus.CommonExtensions;

namespace EvdaRo.SharpPlus.CommandLine
{
  public sealed class TUIPopup : TUIWindow
  {
    public int MenuIndex;
    public string Message;
    public List<string> Buttons = new List<string>();

    public Action CloseEvent;

    public TUIPopup(Size Size, Point Location, string Title, List<string> Buttons, string Message) : base(Size, Location, Title, new List<KeyboardShortcut>()
    {
      new KeyboardShortcut(ConsoleKey.Enter, "Select", () =>
      {
        // Listed only for the keybind bar; Enter is handled in "Controls(ConsoleKeyInfo)".
      })
    })
    {
      this.Buttons = Buttons;
      this.Message = Message;

      MinimumContentHeight = Buttons.Count + 5;
    }

    public override void Controls(ConsoleKeyInfo Key)
    {
      switch (Key.Key)
      {
        case ConsoleKey.Enter:
          CloseEvent.Invoke();
          break;
        case ConsoleKey.UpArrow:
          // Up and Down pass the stepped index to Wrap with bounds 0 and the last button index, so
          // the marker stays on the list.
          MenuIndex = (MenuIndex - 1).Wrap(0, Buttons.Count - 1);
          break;
        case ConsoleKey.DownArrow:
          MenuIndex = (MenuIndex + 1).Wrap(0, Buttons.Count - 1);
          break;
      }

      base.Controls(Key);
    }

    public override void Draw()
    {
      base.Draw();

      // Draws the message.
      Console.SetCursorPosition(Location.X + 2, Location.Y + 2);
      Console.Write(Message);

      // Draws the cursor for the button selection.
      Console.SetCursorPosition(Location.X + 2, Location.Y + MenuIndex + 4);
      // The first button sits on row Location.Y + 4, so MenuIndex 1 puts the marker beside the
      // second button on row Location.Y + 5.
      Console.Write('>');

      for (int i = 0; i < Buttons.Count; i++)
      {
        Console.SetCursorPosition(Location.X + 4, Location.Y + i + 4);
        Console.Write(Buttons[i]);
      }
    }
  }
}
