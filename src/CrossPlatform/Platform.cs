/*
 * Detects the running operating system once, in the static constructor, checking Windows, then
 * macOS, then Linux.
 */
using System.Runtime.InteropServices;

namespace EvdaRo.SharpPlus.CrossPlatform;

public static class Platform
{
    public static readonly OS Current;
    static Platform()
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            Current = OS.Windows;
            return;
        }
        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            Current = OS.MacOS;
            return;
        }
        // On any other system Current stays 0, matching no OS flag.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            Current = OS.Linux;
        }
    }
}
