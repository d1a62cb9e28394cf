using System;
using EvdaRo.SharpPlus.CommonExtensions;

namespace EvdaRo.SharpPlus.Application
{
    public sealed class AppInfo
    {
        public string Name;
        public string Author;
        public Version Version;

        /// <summary>
        /// Shared instance created when the type loads; Init overwrites its fields in place rather
        /// than replacing it, so references taken earlier see the new values.
        /// </summary>
        public static AppInfo LoadedInfo = new AppInfo();

        public static void Init(
            string AppName, string AppAuthor, Version AppVersion
            ) {
                LoadedInfo.Name = AppName;
                LoadedInfo.Author = AppAuthor;
                LoadedInfo.Version = AppVersion;
        }

        public string Stringify() {
            // Builds text in the form "Name, <version> By Author.", with the version rendered by
            // the Stringify extension.
            return Name + ", " + Version.Stringify() + " By " + Author + ".";
        }
    }
}
