/*
 * Shared helpers for the tests: reaching protected control methods, pumping messages until a
 * condition holds, capturing console output, and making temp folders, child processes and a free
 * local port. Output and Example point at the test build folder, where Example.exe and the repo
 * folder are expected.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Windows Forms, the console and the environment are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvdaRo.SharpPlus.Tests
{
    static class Helpers
    {
        public static readonly string Output = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Example = Path.Combine(Output, "Example.exe");

        /// <summary>
        /// Raises a control's protected event method (OnClick, OnMouseDown, ...) as input would.
        /// </summary>
        public static void Raise(Control Target, string Method, EventArgs Args)
        {
            // NonPublic | Instance finds protected On… methods, which Windows Forms calls when
            // real input arrives.
            Target.GetType().GetMethod(Method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Target, new object[] { Args });
        }

        /// <summary>
        /// Pumps Windows Forms messages until Done holds, for 5 seconds at most.
        /// </summary>
        public static void WaitFor(Func<bool> Done)
        {
            // Done is checked before each pump; after 5 seconds it returns anyway, and the
            // caller's assert reports the failure.
            for (DateTime Until = DateTime.Now.AddSeconds(5); !Done() && DateTime.Now < Until; Thread.Sleep(10))
                System.Windows.Forms.Application.DoEvents();
        }

        public static string CaptureConsole(Action Act)
        {
            TextWriter Old = Console.Out;
            StringWriter Captured = new StringWriter();
            Console.SetOut(Captured);
            // The old writer is restored even if Act throws, so later tests write to the real
            // console.
            try { Act(); }
            finally { Console.SetOut(Old); }
            // Carriage returns are removed, so expected text uses "\n" alone on any platform.
            return Captured.ToString().Replace("\r", "");
        }

        public static string NewTempFolder()
        {
            // A GUID in "N" form keeps each folder name unique.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sharpplus-tests-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        public static Process Start(string File, string Arguments)
        {
            // Redirecting input and output requires UseShellExecute to be false.
            return Process.Start(new ProcessStartInfo(File, Arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        }

        public static int FreePort()
        {
            // Port 0 asks the OS for any free port; reading it and stopping the listener leaves
            // that number for a server to bind.
            TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
            Listener.Start();
            int Port = ((IPEndPoint)Listener.LocalEndpoint).Port;
            Listener.Stop();
            return Port;
        }
    }
}
