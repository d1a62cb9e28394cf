/*
 * Tests JSON writing and reading, Config's load-or-create, and AppManifest lookups. Each
 * AppManifest test redirects the user's data folder to a temp folder through XDG_CONFIG_HOME, and
 * the remote test starts a Python HTTP server on the port held in SHARPPLUS_REPO_URL. Installed
 * copies are found under GetPath(UserSharpInstalled, author)/name by their AppManifest.json;
 * remote ones are fetched from that server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using EvdaRo.SharpPlus.Application;
using EvdaRo.SharpPlus.FileSystem;
using EvdaRo.SharpPlus.Serialization;
using Xunit;

namespace EvdaRo.SharpPlus.Tests
{
    /// <summary>
    /// The field defaults are what Config writes when the file is missing.
    /// </summary>
    public sealed class Settings
    {
        public string Name = "default";
        public int Count = 1;
    }

    public class SerializationTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder, and Dispose
        /// removes it.
        /// </summary>
        readonly string Folder = Helpers.NewTempFolder();

        public void Dispose() => Directory.Delete(Folder, true);

        [Fact]
        public void JSONSerializerWritesIndentedOrCompactAndReadsBack()
        {
            Settings Src = new Settings() { Name = "a", Count = 2 };
            // Indented output uses two spaces; "\r" is removed so the comparison ignores
            // line-ending style.
            Assert.Equal("{\n  \"Name\": \"a\",\n  \"Count\": 2\n}", JSONSerializer.Serialize(Src).Replace("\r", ""));
            string Compact = JSONSerializer.Serialize(Src, false);
            Assert.Equal("{\"Name\":\"a\",\"Count\":2}", Compact);
            Assert.Equal("a", JSONSerializer.Deserialize<Settings>(Compact).Name);
            // An empty string gives null instead of throwing.
            Assert.Null(JSONSerializer.Deserialize<Settings>(""));
        }

        [Fact]
        public void ConfigWritesDefaultsForAMissingFileAndLoadsWhatWasSaved()
        {
            string FileName = Path.Combine(Folder, "settings.json");
            // The file doesn't exist yet, so Load creates it holding the defaults.
            Settings Loaded = Config.Load<Settings>(FileName);
            Assert.True(File.Exists(FileName));
            Assert.Equal("default", Loaded.Name);
            Loaded.Name = "saved";
            Loaded.Save(FileName);
            Assert.Equal("saved", Config.Load<Settings>(FileName).Name);
        }
    }

    public class AppManifestTests : IDisposable
    {
        static readonly int Port = Helpers.FreePort();
        static readonly AppInfo Calculator = new AppInfo() { Name = "Calculator", Author = "SampleAuthor", Version = new Version(1, 0, 0) };
        /// <summary>
        /// Version is written as a "1.0.0" string; Remote.Info.Version is expected to read back as
        /// a Version.
        /// </summary>
        const string LocalJson = "{\"Info\":{\"Name\":\"Calculator\",\"Author\":\"SampleAuthor\",\"Version\":\"1.0.0\"},\"Description\":\"Installed here.\"}";
        const string RemoteDescription = "Adds, subtracts, multiplies and divides.";

        // Set before AppManifest reads it: the stand-in repository (stubs/repo), served on this machine.
        static AppManifestTests() => Environment.SetEnvironmentVariable("SHARPPLUS_REPO_URL", $"http://127.0.0.1:{Port}/");

        // The user's application data folder (XDG_CONFIG_HOME under Mono) points at a folder of the test's own.
        readonly string Home = Helpers.NewTempFolder();
        /// <summary>
        /// Each test gets a fresh home, cleared in Dispose along with the variable.
        /// </summary>
        public AppManifestTests() => Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            Directory.Delete(Home, true);
        }

        /// <summary>
        /// With the home redirected this resolves to
        /// &lt;Home&gt;/SharpPlus/Installed/SampleAuthor/Calculator, created if absent.
        /// </summary>
        static string AppFolder() => Directory.CreateDirectory(Path.Combine(CrossPlatformFileSystem.GetPath(FolderName.UserSharpInstalled, Calculator.Author), Calculator.Name)).FullName;

        [Fact]
        public void InstalledAppIsFoundAndLoadedFromTheUsersFolder()
        {
            string Folder = AppFolder();
            // Starting with Home shows the application data folder follows XDG_CONFIG_HOME.
            Assert.StartsWith(Home, Folder);
            // The folder exists but has no AppManifest.json, so the app doesn't count as
            // installed.
            Assert.False(AppManifest.AppInstalled(Calculator));
            Assert.False(new AppManifest() { Info = Calculator }.Installed());
            File.WriteAllText(Path.Combine(Folder, "AppManifest.json"), LocalJson);
            AppManifest Local = AppManifest.Load(AppManifest.LoadingMode.LocalOnly, Calculator);
            Assert.Equal("Installed here.", Local.Description);
            Assert.True(AppManifest.AppInstalled(Calculator));
            Assert.True(Local.Installed());
        }

        [Fact]
        public void RepositoryServesListedAppsAndNormalLoadPrefersTheInstalledCopy()
        {
            // Python's http.server serves the repo folder from the test output on the chosen port.
            Process Server = Helpers.Start("python3", $"-m http.server --bind 127.0.0.1 {Port} --directory {Path.Combine(Helpers.Output, "repo")}");
            try
            {
                for (DateTime Until = DateTime.Now.AddSeconds(10); ; )
                {
                    try { new TcpClient("127.0.0.1", Port).Close(); break; }
                    catch (SocketException) when (DateTime.Now < Until) { System.Threading.Thread.Sleep(50); }
                }
                AppManifest Remote = AppManifest.Load(AppManifest.LoadingMode.RemoteOnly, Calculator);
                Assert.Equal(RemoteDescription, Remote.Description);
                Assert.Equal(new Version(1, 0, 0), Remote.Info.Version);
                Assert.True(AppManifest.AppExists("Calculator"));
                Assert.False(AppManifest.AppExists("Nothing"));
                // With no installed copy, Normal mode falls back to the repository.
                Assert.Equal(RemoteDescription, AppManifest.Load(AppManifest.LoadingMode.Normal, Calculator).Description);
                File.WriteAllText(Path.Combine(AppFolder(), "AppManifest.json"), LocalJson);
                // After the local manifest is written, Normal mode returns the installed copy.
                Assert.Equal("Installed here.", AppManifest.Load(AppManifest.LoadingMode.Normal, Calculator).Description);
            }
            finally
            {
                // Waiting for exit means the server has stopped before the last check runs.
                Server.Kill();
                Server.WaitForExit();
            }
            // With the server gone, the repository can't be reached and the app is reported as
            // missing.
            Assert.False(AppManifest.AppExists("Calculator"));
        }
    }
}
