using System;
using System.Threading;
using System.Collections.Generic;
using EvdaRo.SharpPlus.CommonExtensions;

namespace EvdaRo.SharpPlus.CommandLine
{
  /// <summary>
  /// Owns the window list and runs the draw/input loop until no windows remain.
  /// </summary>
  public sealed class TUIWindowCanvas
  {
    public int SelectedWindow = 0;
    public List<TUIWindow> Windows = new List<TUIWindow>();

    public void ManageWindows()
    {
      while (Windows.Count > 0)
      {
        // The whole screen is cleared and redrawn each pass, so windows drawn later cover earlier
        // ones.
        Console.Clear();

        for (int i = 0; i < Windows.Count; i++)
        {
          if (i != SelectedWindow) // Stops the selected window from being drawn twice; it is drawn last, on top.
          {
            Windows[i].Draw();
          }
        }
            
        // Input is polled instead of blocking so that UpdateEvent content keeps being redrawn.
        if (Console.KeyAvailable)
        {
          ConsoleKeyInfo KeyPressed = Console.ReadKey(true);

          // Cycles selected window.
          if (KeyPressed.Key == ConsoleKey.Tab && Windows[SelectedWindow].GetType() != typeof(TUIPopup)) // We can't cycle away from a popup.
          {
            // Tab moves focus forward and wraps from the last window back to the first.
            SelectedWindow = (SelectedWindow + 1).Wrap(0, Windows.Count - 1);
          }

          // Executes the selected window's controls.
          Windows[SelectedWindow].Controls(KeyPressed);
        }

        if (Windows.Count == 0) // Windows can be deleted during "Controls()", so we need to check whether that's happened.
        {
          break;
        }

        Windows[SelectedWindow].Draw(); // To ensure that the selected window is always on top, we must re-draw it after "Controls()" has been invoked.

        Thread.Sleep(1);
      }
    }
  }
}
