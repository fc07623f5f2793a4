/*
 * Sets up a shared test environment and provides helpers that drive forms on the UI thread. On
 * first use, the static constructor creates a temporary root folder for this process, redirects
 * the XDG_DATA_HOME and AppData variables into it, and runs a setup script. The other helpers
 * create fresh folders, run external commands, probe local ports, poll conditions while pumping
 * messages, and end helper processes. Dialogs.Answer runs an action while a WinForms timer finds
 * each form the action opens, then either records a message box's text or passes the form to a
 * caller-supplied handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Components, settings and Netfabb's files are process-wide, and every component binds UDP 6643.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Points the per-user settings (XDG_DATA_HOME) and %AppData% at a temporary folder before the
    /// program reads them, and lays out the Netfabb stand-in's files there.
    /// </summary>
    static class TestEnvironment
    {
        /// <summary>
        /// The process ID in the name gives each test process its own root, and each fixed path
        /// below is derived from it.
        /// </summary>
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "welbetia-tests-" + Process.GetCurrentProcess().Id);
        public static readonly string RepoRoot = FindRepoRoot();
        public static readonly string NetfabbExe = Path.Combine(RepoRoot, "stubs", "bin", "netfabb.exe");
        public static readonly string PrintStudioExe = Path.Combine(RepoRoot, "stubs", "bin", "RSPrintStudio.exe");
        public static readonly string UserConfig = Path.Combine(Root, "data", "WelbeTia GmbH\\WelbeTia Integration Server", "user.config");
        public static readonly string ConfigDatabase = Path.Combine(Root, "appdata", "Netfabb", "ConfigDatabase", "netfabbConfigDatabase.db");

        /// <summary>
        /// Runs before any static member is first used, so the variables are set before the program
        /// under test reads them. A non-zero exit from the setup script makes the Assert throw
        /// here, and every later use of the class then fails to initialize.
        /// </summary>
        static TestEnvironment()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            Environment.SetEnvironmentVariable("AppData", Path.Combine(Root, "appdata"));
            Run("bash", Path.Combine(RepoRoot, "stubs", "netfabb", "setup.sh"));
        }

        /// <summary>
        /// Calling this empty method is enough to trigger the static constructor.
        /// </summary>
        public static void Init()
        {
        }

        public static string NewFolder(string name)
        {
            // The first eight hex digits of a GUID keep folders with the same name apart, for
            // example "saved-1a2b3c4d".
            string path = Path.Combine(Root, name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(path);
            return path;
        }

        public static void Run(string file, string arguments)
        {
            // Blocks until the command exits, and fails the calling test on any non-zero exit
            // code.
            using var process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false });
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the OS choose a free port, and stopping the listener releases
            // it so the caller can bind it.
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A connection succeeds only if something is accepting on that loopback port; a refused
        /// connection raises SocketException and gives false.
        /// </summary>
        public static bool IsListening(int port)
        {
            try
            {
                using var client = new TcpClient();
                client.Connect("127.0.0.1", port);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Waits up to ten seconds for condition, letting the UI thread handle its messages.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            var until = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                if (DateTime.Now > until)
                    return false;
                // Pumping messages lets work queued on this thread run, since the condition may
                // depend on it. With 50 ms sleeps, the loop checks about twenty times a second.
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return true;
        }

        public static void KillStandIns()
        {
            foreach (var process in Process.GetProcessesByName("netfabb").Concat(Process.GetProcessesByName("RSPrintStudio")))
                process.Kill();
            // The result is ignored, so processes still alive after ten seconds do not fail the
            // caller.
            WaitFor(() => Process.GetProcessesByName("netfabb").Length + Process.GetProcessesByName("RSPrintStudio").Length == 0);
        }

        static string FindRepoRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries' folder until a parent contains "stubs". If none
            // does, dir becomes null at the file-system root and the loop throws.
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                dir = dir.Parent;
            return dir.FullName;
        }
    }

    /// <summary>
    /// Answers the modal dialogs that an action opens on this thread: a timer hands every form that
    /// opens to answer, and message boxes are closed with their texts kept.
    /// </summary>
    static class Dialogs
    {
        /// <summary>
        /// Returns the message-box texts in the order the boxes opened. Timer ticks are handled
        /// only while this thread pumps messages, which happens inside the modal loops that action
        /// opens.
        /// </summary>
        public static List<string> Answer(Action action, Action<Form> answer = null)
        {
            // Forms already open before action runs are ignored, so only the dialogs that action
            // opens are handled.
            var before = Application.OpenForms.Cast<Form>().ToList();
            var seen = new List<Form>();
            var messages = new List<string>();
            var deadline = DateTime.Now.AddSeconds(30);
            using var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // A dialog that the answer left open fails the test instead of hanging it.
                if (DateTime.Now > deadline)
                    seen.Where(f => !f.IsDisposed).ToList().ForEach(f => f.Close());
                foreach (Form form in Application.OpenForms.Cast<Form>().Except(before).Except(seen).ToList())
                {
                    // Recording each form in seen ensures a form that stays open across ticks is
                    // handled once and not answered again.
                    seen.Add(form);
                    // A form counts as a message box only if it has a private instance field named
                    // msgbox_text.
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        messages.Add((string)text.GetValue(form));
                        form.Close();
                    }
                    else
                    {
                        answer(form);
                    }
                }
            };
            timer.Start();
            action();
            // Stopped only after action returns, so dialogs opened one after another during the
            // action are all handled.
            timer.Stop();
            return messages;
        }

        public static T Find<T>(this Control parent, string name) where T : Control
        {
            // Searches all descendants, and Single throws unless exactly one control has that
            // name.
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
