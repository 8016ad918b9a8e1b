/*
 * Shared helpers for the UI tests: a local web server for the test pages, fresh sessions, main
 * windows, and a wait that pumps window messages. Tests run one at a time because they share this
 * server, the console and the setting files in the program folder. The tests wait on the UI
 * thread, so the forms' queued work runs only while Until pumps messages.
 */
using Obsalin;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// Serves stubs/site on 127.0.0.1 for the whole test run and drives the forms as a user would.
    /// </summary>
    internal static class Ui
    {
        public static readonly string Site;

        static Ui()
        {
            // Port 0 lets the system choose a free port. The listener is then closed so that the
            // Python server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the build folder to the first folder that contains the site's pages.
            while (!Directory.Exists(Path.Combine(root, "stubs", "site")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            var server = Process.Start(new ProcessStartInfo("python3", $"-m http.server {port} --bind 127.0.0.1 --directory {Path.Combine(root, "stubs", "site")}") { UseShellExecute = false, RedirectStandardError = true });
            // The server process is killed when the test process exits.
            AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
            Site = $"http://127.0.0.1:{port}";
            // Waits, within Until's 30 seconds, until the server returns a page, so no test starts
            // before it is listening.
            Until(() => { try { return new WebClient().DownloadString(Site + "/detail-1.html") != ""; } catch (WebException) { return false; } });
        }

        /// <summary>
        /// A session with no saved files and zero-second intervals.
        /// </summary>
        public static AppSession Session(string code)
        {
            // The pattern matches files such as settings.setting.json, so no state saved by an
            // earlier run carries over.
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, code + ".*json"))
                File.Delete(file);
            // Zero intervals keep runs from waiting between requests.
            var cfg = new AppSettings { IntervalListMin = 0, IntervalListMax = 0, IntervalNextPageMin = 0, IntervalNextPageMax = 0, IntervalDetailMin = 0, IntervalDetailMax = 0 };
            return new AppSession(code, code, cfg);
        }

        public static FrmPropertypalCom Window(AppSession session)
        {
            // Installs the WinForms context so that the form's awaits resume on this thread,
            // driven by Until's message pumping.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var frm = new FrmPropertypalCom(session, Site);
            frm.Show();
            return frm;
        }

        /// <summary>
        /// Clicks Start and waits for the run to end.
        /// </summary>
        public static void Run(FrmPropertypalCom frm)
        {
            Find<Button>(frm, "BtnProses").PerformClick();
            Until(() => !frm.Session.IsProcessing);
        }

        /// <summary>
        /// Searches every nested control, and Single throws unless exactly one control has that
        /// name.
        /// </summary>
        public static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        public static void Until(Func<bool> done)
        {
            var end = DateTime.Now.AddSeconds(30);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                // DoEvents lets the form handle clicks, timers and continuations while the test
                // waits.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
