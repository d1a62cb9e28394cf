using EvdaRo.SharpPlus.Application;
using EvdaRo.SharpPlus.FileSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;

namespace EvdaRo.SharpPlus.Serialization
{
    /// <summary>
    /// The class that is stored as AppManifest.json in every AppData folder.
    /// </summary>
    public sealed class AppManifest
    {
        /// <summary>
        /// One WebClient is shared by every call. WebClient allows only one operation at a time, so
        /// concurrent loads or lookups can fail.
        /// </summary>
        internal static WebClient FileDownloader = new WebClient();
        public static readonly string RepoUrl = Environment.GetEnvironmentVariable("SHARPPLUS_REPO_URL") ?? "https://apps.example/repo/raw/Apps/";
        public static List<string> AppList = new List<string>();
        /// <summary>
        /// Which loading mode to use. Only applicable to installed programs.
        /// </summary>
        public enum LoadingMode
        {
            /// <summary>
            /// Loads from disk if installed, or from the remote repository if not.
            /// </summary>
            Normal,
            /// <summary>
            /// Only loads from disk. Will throw an exception with a file not found error if not installed.
            /// </summary>
            LocalOnly,
            /// <summary>
            /// Loads from the remote repository.
            /// </summary>
            RemoteOnly
        }
        // app info
        /// <summary>
        /// The author/name of the app.
        /// </summary>
        public AppInfo Info;
        /// <summary>
        /// The description of the app.
        /// </summary>
        public string Description;
        /// <summary>
        /// The filesize of the app in bytes.
        /// </summary>
        public string Filesize;
        /// <summary>
        /// The main executable of the app
        /// </summary>
        public string MainExec;
        /// <summary>
        /// Loads the AppManifest for an application.
        /// </summary>
        /// <param name="Mode">The mode to use for loading the app.</param>
        /// <param name="Info">The app info to use. If unspecified, will automatically use the loaded info of the current application.</param>
        /// <returns></returns>
        public static AppManifest Load(LoadingMode Mode, AppInfo Info = null)
        {
            // A null Info falls back to the current application's loaded info.
            if (Info == null)
                Info = AppInfo.LoadedInfo;
            // If Mode is not one of the three defined values, Json stays empty and Load returns
            // null.
            string Json = "";
            switch (Mode)
            {
                case LoadingMode.LocalOnly:
                    Json = LoadLocal(Info);
                    break;
                case LoadingMode.RemoteOnly:
                    Json = LoadRemote(Info);
                    break;
                case LoadingMode.Normal:
                    // The local copy is used only when both the app folder and its manifest file
                    // exist. Otherwise the remote copy is used.
                    if (AppInstalled(Info))
                        Json = LoadLocal(Info);
                    else
                        Json = LoadRemote(Info);
                    break;
            }
            return JSONSerializer.Deserialize<AppManifest>(Json);
        }
        internal static string LoadRemote(AppInfo Info)
        {
            // The remote path uses only the app name, while the local path is grouped by author,
            // so two authors with the same app name share one remote manifest.
            return FileDownloader.DownloadString(RepoUrl + Info.Name + "/AppManifest.json");
        }
        internal static string LoadLocal(AppInfo Info)
        {
            return File.ReadAllText(CrossPlatformFileSystem.GetPath(FolderName.UserSharpInstalled, Info.Author) + "/" + Info.Name + "/AppManifest.json");
        }
        public static bool AppInstalled(AppInfo Info)
        {
            // The folder existing is not enough. The manifest must also be present, matching what
            // LoadLocal reads.
            return Directory.Exists(CrossPlatformFileSystem.GetPath(FolderName.UserSharpInstalled, Info.Author) + "/" + Info.Name) && File.Exists(CrossPlatformFileSystem.GetPath(FolderName.UserSharpInstalled, Info.Author) + "/" + Info.Name + "/AppManifest.json");
        }
        public bool Installed()
        {
            // Same check as AppInstalled for this manifest's own Info, which must be set.
            return Directory.Exists(CrossPlatformFileSystem.GetPath(FolderName.UserSharpInstalled, Info.Author) + "/" + Info.Name) && File.Exists(CrossPlatformFileSystem.GetPath(FolderName.UserSharpInstalled, Info.Author) + "/" + Info.Name + "/AppManifest.json");
        }
        public static bool AppExists(string Query)
        {
            // The list holds only the last lookup's result and is left empty if the download
            // fails.
            AppList.Clear();
            try
            {
                // The list is split on '\n' only. Any '\r' left on inner lines stays part of each
                // entry.
                AppList.AddRange(FileDownloader.DownloadString(RepoUrl + "/Apps.list").Trim().Split('\n'));
            }
            catch
            {
                // Any download or network error is reported as the app not existing.
                return false;
            }
            // An exact, case-sensitive match against a whole list entry is required.
            return AppList.Contains(Query);
        }
    }
}
