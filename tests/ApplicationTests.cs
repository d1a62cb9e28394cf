/*
 * Tests the app info text, the debug console's output and exit, and the platform checks. The exit
 * path runs the built example as a separate process, since a fatal error ends the process that
 * writes it.
 */
using System;
using System.Diagnostics;
using EvdaRo.SharpPlus.Application;
using EvdaRo.SharpPlus.CrossPlatform;
using EvdaRo.SharpPlus.Debugging;
using Xunit;

namespace EvdaRo.SharpPlus.Tests
{
    public class ApplicationTests
    {
        [Fact]
        public void AppInfoStringifiesAfterInitAndThrowsWithoutAVersion()
        {
            AppInfo.Init("Name", "Author", new Version(1, 2, 3));
            Assert.Equal("Name, v1.2.3 By Author.", AppInfo.LoadedInfo.Stringify());
            // With Version left null the version text can't be built, so Stringify is expected to
            // throw.
            Assert.Throws<NullReferenceException>(() => new AppInfo() { Name = "Name" }.Stringify());
        }

        [Fact]
        public void DebugConsoleWritesItsLinesAndExitsOnAFatalError()
        {
            AppInfo.Init("Name", "Author", new Version(1, 2, 3));
            Assert.Equal("[Debug]: started\n[Error]: failed\n", Helpers.CaptureConsole(() =>
            {
                DebugConsole.Init();
                DebugConsole.WriteDebug("started");
                // False keeps the test process running after the error line.
                DebugConsole.WriteError("failed", false);
            }));
            // The example reports an unknown command through WriteError(…, true).
            using (Process Example = Helpers.Start("mono", Helpers.Example + " bogus"))
            {
                // Reading all output before waiting keeps a full pipe from blocking the child.
                string Written = Example.StandardOutput.ReadToEnd();
                Example.WaitForExit();
                Assert.Equal(1, Example.ExitCode);
                Assert.EndsWith("[Error]: Unknown command: bogus\n", Written);
            }
        }

        [Fact]
        public void PlatformIsLinuxHereAndOnlyOtherPlatformsThrow()
        {
            Assert.Equal(OS.Linux, Platform.Current);
            // The constructor itself throws when the current OS is missing from the flags.
            Assert.Equal("This Method Is Only Supported Under Windows.", Assert.Throws<Exception>(() => new PlatformSpecificException(OS.Windows)).Message);
            // The flags combine, and this set includes Linux, so the test passes by not throwing.
            new PlatformSpecificException(OS.Windows | OS.Linux);
        }
    }
}
