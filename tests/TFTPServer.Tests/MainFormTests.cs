using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using DataStorage;
using TFTPServer.GUI;
using TFTPServer.GUI.Utility;
using TFTPServerRemoteObject;
using TFTPServerStringResources;
using Xunit;

namespace TFTPServer.Tests
{
    /// <summary>
    /// Each test opens its own main form and drives it through menu clicks, keys and dialog
    /// answers.
    /// </summary>
    public class MainFormTests : TestBase
    {
        /// <summary>
        /// Satellite folders, help pages and tool executables are looked up next to the program
        /// assembly.
        /// </summary>
        private static readonly string ProgramFolder = Path.GetDirectoryName(typeof(TFTPServerForm).Assembly.Location);

        [Fact]
        public void StartShowsMenusAndStatusBar()
        {
            TFTPServerForm form = OpenForm();

            // A fresh start shows the root folder, all addresses, OFF, and an empty fourth panel.
            Assert.Equal(new[] { Root, "All addresses", Constants.TFTP_STATUS_OFF, string.Empty }, StatusBar(form));
            Assert.Equal(new[] { "File", "Tools", "Help" }, form.MainMenuStrip.Items.Cast<ToolStripItem>().Take(3).Select(item => item.Text));
            Assert.Equal("ValteMex TFTP Server", form.Text);
        }

        [Fact]
        public void SeveralLanguagesBringTheLanguagePrompt()
        {
            // An empty file in one culture folder is enough to bring the prompt. The folder is
            // deleted in finally, so other tests see a single language.
            string satellite = Path.Combine(ProgramFolder, "de");
            Directory.CreateDirectory(satellite);
            File.WriteAllText(Path.Combine(satellite, "TFTPServerStringResources.resources.dll"), string.Empty);
            try
            {
                Assert.Equal(new[] { "Language" }, AnswerDialogs(() => OpenForm(), Answer(DialogResult.Cancel)));
            }
            finally
            {
                Directory.Delete(satellite, true);
            }
        }

        [Fact]
        public void CtrlTStartsAndCtrlFStopsTheService()
        {
            TFTPServerForm form = OpenForm();

            PressKey(form, Keys.Control | Keys.T);
            Assert.True(Instance.Started);
            Assert.Equal(Constants.TFTP_STATUS_ON, StatusBar(form)[2]);
            // Once started, the binding panel shows the host's first IPv4 address instead of "All
            // addresses".
            Assert.Equal(Dns.GetHostEntry(Dns.GetHostName()).AddressList.First(address => address.AddressFamily == AddressFamily.InterNetwork).ToString(), StatusBar(form)[1]);
            Assert.True(WaitFor(() => LogLines(form).Contains("TFTP service started")));

            PressKey(form, Keys.Control | Keys.F);
            Assert.False(Instance.Started);
            Assert.Equal(Constants.TFTP_STATUS_OFF, StatusBar(form)[2]);
            Assert.True(WaitFor(() => LogLines(form).Contains("TFTP service stopped")));
        }

        [Fact]
        public void BusyPortNamesItsProcessAndTheStartFails()
        {
            TFTPServerForm form = OpenForm();
            // Holding port 69 makes this test process the port's owner.
            using (new UdpClient(new IPEndPoint(IPAddress.Loopback, 69)))
            {
                Assert.Equal(Process.GetCurrentProcess().ProcessName, NetWorkUtility.GetTFTPProcessName());

                // Two boxes follow: the busy warning naming the process, then the start error.
                var captions = AnswerDialogs(() => Click(form, "startTFTPServerToolStripMenuItem"), Answer(DialogResult.OK), Answer(DialogResult.OK));

                Assert.Equal(new[] { Constants.TFTP_IS_BUSY_TITLE, "Error" }, captions);
                Assert.False(Instance.Started);
            }
            // Once the socket is disposed, no process is named.
            Assert.Null(NetWorkUtility.GetTFTPProcessName());
        }

        [Fact]
        public void DownloadsArriveWholeAndAreLogged()
        {
            TFTPServerForm form = OpenForm();
            // Fixed seeds give the same content on every run.
            var random = new Random(3);
            // 1300 bytes ends with a 276-byte block; 1024 bytes needs a final empty block.
            byte[] multi = new byte[1300], exact = new byte[1024];
            random.NextBytes(multi);
            random.NextBytes(exact);
            File.WriteAllBytes(Path.Combine(Root, "multi.bin"), multi);
            File.WriteAllBytes(Path.Combine(Root, "exact.bin"), exact);
            Click(form, "startTFTPServerToolStripMenuItem");

            int error;
            Assert.Equal(multi, TftpClient.Get("multi.bin", out error));
            Assert.Equal(exact, TftpClient.Get("exact.bin", out error));
            // The empty last block adds nothing to the logged total of 1024.
            Assert.True(WaitFor(() => LogLines(form).Any(line => line.Contains("Sent 'exact.bin'") && line.EndsWith(": 1024 bytes"))));
            Assert.Contains(LogLines(form), line => line.Contains("Read request for 'multi.bin'"));
        }

        [Fact]
        public void UploadArrivesWholeAndIsLogged()
        {
            TFTPServerForm form = OpenForm();
            // 700 bytes: one full block and a 188-byte last block.
            byte[] content = new byte[700];
            new Random(4).NextBytes(content);
            Click(form, "startTFTPServerToolStripMenuItem");

            TftpClient.Put("up.bin", content);

            Assert.True(WaitFor(() => LogLines(form).Any(line => line.Contains("Received 'up.bin'"))));
            Assert.Equal(content, File.ReadAllBytes(Path.Combine(Root, "up.bin")));
        }

        [Fact]
        public void ConfigureSavesFolderBindingAndTrayAndRestartsTheService()
        {
            TFTPServerForm form = OpenForm();
            string newRoot = Path.Combine(Root, "new");
            Directory.CreateDirectory(newRoot);
            File.WriteAllText(Path.Combine(newRoot, "new.txt"), "new folder");
            Click(form, "startTFTPServerToolStripMenuItem");

            AnswerDialogs(() => Click(form, "configureToolStripMenuItem"), dialog =>
            {
                dialog.Controls["txtRootFolder"].Text = newRoot;
                ((ComboBox)dialog.Controls["cmbBinding"]).SelectedItem = "127.0.0.1";
                ((CheckBox)dialog.Controls["chkShowInTray"]).Checked = false;
                ((Button)dialog.Controls["btnOk"]).PerformClick();
            });

            Assert.Equal(new[] { newRoot, "127.0.0.1" }, StatusBar(form).Take(2));
            Assert.False(Field<NotifyIcon>(form, "trayIconTFTPServer").Visible);
            var saved = new TFTPSettings();
            saved.LoadSettings();
            Assert.Equal(new object[] { newRoot, "127.0.0.1", false }, new object[] { saved.RootDir, saved.UsedNIC, saved.ShowInTaskTray });
            // The restart binds port 69 on loopback only.
            Assert.True(WaitFor(() => IPGlobalProperties.GetIPGlobalProperties().GetActiveUdpListeners().Contains(new IPEndPoint(IPAddress.Loopback, 69))));
            int error;
            // This file exists only in the new root, so a successful download proves the restart
            // used it.
            Assert.Equal("new folder", System.Text.Encoding.ASCII.GetString(TftpClient.Get("new.txt", out error)));
        }

        [Fact]
        public void FailedRestartIsLoggedOnlyThroughTheWindowsThread()
        {
            TFTPServerForm form = OpenForm();
            Click(form, "startTFTPServerToolStripMenuItem");
            // A binding edited by hand to no address: the restart's Start throws.
            new TFTPSettings { RootDir = Root, UsedNIC = "eth0" }.SaveSettings();
            var debug = Field<BooleanSwitch>(new ValteMex.Logging.Log(), "DebugSwitch");
            debug.Enabled = true;
            try
            {
                string logged = string.Format(TFTPServerStrings.TFTPServerGUI_MainForm_RestartErrorFormatString, string.Empty);
                bool loggedWhileTheWindowsThreadWasBusy = false;
                var captions = AnswerDialogs(() =>
                {
                    Call(form, "RestartTFTPService");
                    // The windows thread is held here, so a failure line that appeared now would
                    // have come from another thread.
                    System.Threading.Thread.Sleep(1000);
                    loggedWhileTheWindowsThreadWasBusy = LogLines(form).Any(line => line.StartsWith(logged));
                    // The restart-failure box opens on the pool thread and is answered.
                    WaitFor(() => Application.OpenForms.Count == 2);
                    WaitFor(() => Application.OpenForms.Count == 1);
                }, Answer(DialogResult.OK));

                // Nothing was logged while the windows thread was held.
                Assert.False(loggedWhileTheWindowsThreadWasBusy);
                Assert.Equal(new[] { "Error" }, captions);
                Assert.Contains(LogLines(form), line => line.StartsWith(logged));
            }
            finally
            {
                // Turned off again, so other tests run with the default.
                debug.Enabled = false;
            }
        }

        [Fact]
        public void EmptyOrMissingFolderIsRefused()
        {
            TFTPServerForm form = OpenForm();
            // Both empty text and a non-existent path must be refused.
            foreach (string folder in new[] { string.Empty, Path.Combine(Root, "missing") })
            {
                var captions = AnswerDialogs(() => Click(form, "configureToolStripMenuItem"), dialog =>
                {
                    dialog.Controls["txtRootFolder"].Text = folder;
                    ((Button)dialog.Controls["btnOk"]).PerformClick();
                    // The refused dialog stays open and has to be closed here.
                    Assert.True(dialog.Visible);
                    dialog.Close();
                }, Answer(DialogResult.OK));

                // The configure dialog, then the error box it raised.
                Assert.Equal(new[] { "Configure TFTP Server", "Error" }, captions);
            }
            var saved = new TFTPSettings();
            saved.LoadSettings();
            // Neither attempt saved the folder or changed the status bar.
            Assert.Equal(Root, saved.RootDir);
            Assert.Equal(Root, StatusBar(form)[0]);
        }

        [Fact]
        public void ClearLogOnlyOnYes()
        {
            TFTPServerForm form = OpenForm();
            Call(form, "AddLogItem", "a line");

            foreach (DialogResult answer in new[] { DialogResult.No, DialogResult.Cancel, DialogResult.Yes })
            {
                AnswerDialogs(() => Click(form, "clearTextToolStripMenuItem"), Answer(answer));
                // No and Cancel keep the line; only Yes clears it.
                Assert.Equal(answer == DialogResult.Yes ? 0 : 1, LogLines(form).Length);
            }
        }

        [Fact]
        public void LongLogDropsTheOldestAndCountsThem()
        {
            TFTPServerForm form = OpenForm();
            for (int line = 1; line <= 1030; line++)
            {
                Call(form, "AddLogItem", "line " + line);
            }

            string[] lines = LogLines(form);
            Assert.Equal(1026, lines.Length);
            Assert.Equal(new[] { "line 1030", "line 6", string.Format(TFTPServerStrings.TFTPServerGUI_MainForm_NotShownMessagesFormatString, 5) },
                new[] { lines[0], lines[1024], lines[1025] });

            // After a clear, the first overflow again drops only the oldest line and counts from one.
            Call(form, "ClearListBox");
            for (int line = 1; line <= 1026; line++)
            {
                Call(form, "AddLogItem", "line " + line);
            }
            lines = LogLines(form);
            Assert.Equal(new[] { "line 2", string.Format(TFTPServerStrings.TFTPServerGUI_MainForm_NotShownMessagesFormatString, 1) }, lines.Skip(1024));
        }

        [Fact]
        public void HideToTrayAndRestore()
        {
            TFTPServerForm form = OpenForm();

            // Ctrl+C hides the form to the tray.
            PressKey(form, Keys.Control | Keys.C);
            Assert.False(form.Visible);
            Call(form, "trayIconTFTPServer_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Assert.True(form.Visible);

            Click(form, "closeToolStripMenuItem");
            Assert.False(form.Visible);
            Click(form, "valteMexNETTFTPServerToolStripMenuItem");
            Assert.True(form.Visible);

            // The close box: SC_CLOSE, and the WM_CLOSE that Mono sends after it.
            Call(form, "DefWndProc", Message.Create(form.Handle, 0x112, new IntPtr(0xF060), IntPtr.Zero));
            // The close box hides the form instead of disposing it, so a tray double-click brings
            // it back.
            form.Close();
            Assert.False(form.IsDisposed || form.Visible);
            Call(form, "trayIconTFTPServer_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Assert.True(form.Visible);
        }

        [Fact]
        public void ExitMenuCtrlXAndTrayExitEndTheProgram()
        {
            // Menu Exit, Ctrl+X and the tray's Exit must each close the form.
            foreach (Action<Form> exit in new Action<Form>[] { form => Click(form, "exitToolStripMenuItem"), form => PressKey(form, Keys.Control | Keys.X), form => Click(form, "exitToolStripMenuItem1") })
            {
                TFTPServerForm form = OpenForm();
                bool closed = false;
                form.FormClosed += (sender, e) => closed = true;
                exit(form);
                Assert.True(closed);
            }
        }

        [Fact]
        public void ToolStartsWhenInstalledElseOpensItsPage()
        {
            TFTPServerForm form = OpenForm();
            string opened = Environment.GetEnvironmentVariable("XDG_OPEN_LOG");
            string tool = Path.Combine(ProgramFolder, "Sonar.exe"), marker = Path.Combine(Root, "started");

            Click(form, "networkDiscoveryToolStripMenuItem");
            // Without the tool installed, the product page is what gets opened.
            Assert.True(WaitFor(() => File.Exists(opened) && File.ReadAllText(opened).Contains("/products/toolsets/NetworkSonar.aspx")));

            File.WriteAllText(tool, "#!/bin/sh\ntouch '" + marker + "'\n");
            // Made executable so the form can start it as a program.
            Process.Start("chmod", "+x " + tool).WaitForExit();
            try
            {
                Click(form, "networkDiscoveryToolStripMenuItem");
                Assert.True(WaitFor(() => File.Exists(marker)));
            }
            finally
            {
                File.Delete(tool);
            }
        }

        [Fact]
        public void HelpAndF1OpenTheLocalHelpPage()
        {
            TFTPServerForm form = OpenForm();
            string opened = Environment.GetEnvironmentVariable("XDG_OPEN_LOG");
            string page = new Uri(Path.Combine(ProgramFolder, "help", "TFTPServer-en.htm")).AbsoluteUri;
            // Cleared so that only the two opens below are counted.
            File.Delete(opened);

            Click(form, "helpOnTFTPServerToolStripMenuItem");
            PressKey(form, Keys.F1);

            // The menu and F1 must each open the same page once.
            Assert.True(WaitFor(() => File.Exists(opened) && File.ReadAllLines(opened).Count(url => url == page) == 2));
            Assert.True(File.Exists(new Uri(page).LocalPath));
        }

        [Fact]
        public void AboutShowsToolNameAndVersion()
        {
            TFTPServerForm form = OpenForm();
            string[] shown = null;

            AnswerDialogs(() => Click(form, "aboutTFTPServerToolStripMenuItem"), dialog =>
            {
                var about = (ValteMex.Toolset.Forms.AboutBox)dialog;
                shown = new[] { about.ToolName, about.Version };
                about.Close();
            });

            Assert.Equal(new[] { "TFTP Server - Free Tool", "Version " + typeof(TFTPServerForm).Assembly.GetName().Version }, shown);
        }

        [Fact]
        public void BannerShowsTheFetchedAdElseKeepsTheLogo()
        {
            IWebProxy previous = WebRequest.DefaultWebProxy;
            // Takes a free port and releases it. With nothing listening there, fetches through
            // this proxy fail.
            var freePort = new TcpListener(IPAddress.Loopback, 0);
            freePort.Start();
            int port = ((IPEndPoint)freePort.LocalEndpoint).Port;
            freePort.Stop();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            try
            {
                TFTPServerForm form = OpenForm();
                PictureBox banner = Field<PictureBox>(form, "picSWLogo");
                System.Drawing.Image logo = banner.Image;
                // Waits the full time, so a late fetch would have had its chance to replace the
                // logo.
                WaitFor(() => false);
                Assert.Same(logo, banner.Image);

                using (Process adServer = Process.Start(new ProcessStartInfo("mono", "AdServer.exe " + port) { WorkingDirectory = ProgramFolder, UseShellExecute = false, RedirectStandardOutput = true }))
                {
                    // Blocks until the ad server prints its first line, before the form is opened.
                    adServer.StandardOutput.ReadLine();
                    try
                    {
                        form = OpenForm();
                        banner = Field<PictureBox>(form, "picSWLogo");
                        // The logo must be replaced by a 728 x 90 image.
                        Assert.True(WaitFor(() => banner.Image != null && banner.Image.Width == 728 && banner.Image.Height == 90));
                        Assert.Equal("http://127.0.0.1:" + port + "/ad-landing", Field<string>(form, "AdButlerRedirectUrl"));
                    }
                    finally
                    {
                        adServer.Kill();
                    }
                }
            }
            finally
            {
                // Restores the process-wide proxy for the other tests.
                WebRequest.DefaultWebProxy = previous;
            }
        }
    }
}
