using System;
using System.IO;

namespace EvdaRo.SharpPlus.FileSystem
{
    public static class CrossPlatformFileSystem
    {
        /// <summary>
        /// The path of a folder for the current user, with SubFolder under it. Every OS keeps it in
        /// the user's application data folder (%AppData% on Windows, ~/.config under Mono).
        /// </summary>
        public static string GetPath(FolderName Folder, string SubFolder)
        {
            string AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            switch (Folder)
            {
                case FolderName.UserSharpInstalled:
                    return Path.Combine(AppData, "SharpPlus", "Installed", SubFolder);
                default:
                    throw new ArgumentOutOfRangeException(nameof(Folder));
            }
        }
    }
}
