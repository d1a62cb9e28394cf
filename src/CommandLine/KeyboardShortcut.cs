/*
 * Binds a console key to a label shown in a window's keybind bar and an action run when the key is
 * pressed.
 */
using System;

namespace EvdaRo.SharpPlus.CommandLine
{
  public sealed class KeyboardShortcut
  {
    public ConsoleKey Key;
    public string ActionName;
    public Action ActionRun;

    public KeyboardShortcut(ConsoleKey Key, string ActionName, Action ActionRun)
    {
      this.Key = Key;
      this.ActionRun = ActionRun;
      this.ActionName = ActionName;
    }
  }
}
