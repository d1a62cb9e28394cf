/*
 * Opens a Win32 console for the process and writes "[Debug]:" or "[Error]:" tagged lines to it;
 * call Init first, and note that WriteError can end the process.
 */
using System;
using System.Runtime.InteropServices;
using EvdaRo.SharpPlus.Application;

namespace EvdaRo.SharpPlus.Debugging
{
    public static class DebugConsole
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool AllocConsole();

        public static void Init()
        {
            AllocConsole();
            Console.Title = AppInfo.LoadedInfo.Name + " - Debug Console";
        }

        public static void WriteDebug(string Message)
        {
            Console.WriteLine("[Debug]: " + Message);
        }

        public static void WriteError(string Message, bool Exit)
        {
            Console.WriteLine("[Error]: " + Message);
            if (Exit == true)
            {
                // Exit code 1 reports failure, and the error line has already been written.
                Environment.Exit(1);
            }
        }
    }
}
