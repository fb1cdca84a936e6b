/*
 * Main window of a desktop TFTP server front end: it shows the service state, a scrolling log, a
 * status bar and an ad banner, and lets the user start, stop, configure and hide the service. The
 * constructor loads TFTPSettings, builds the controls and applies localized captions. Load then
 * starts a background thread that polls Instance once a second and marshals state changes and new
 * log items onto the UI thread; the thread stops when OnClosing sets _quitEvent. Log lines pass
 * through the cache list, newest first, before being copied into lstLogMsg. When the tray option
 * is set, closing hides the window instead, and the tray icon or its menu brings it back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using DataStorage;
using Newtonsoft.Json;
using ValteMex.BrowserLib;
using ValteMex.Logging;
using TFTPServer.GUI.Utility;
using TFTPServerRemoteObject;
using TranslationManager;
using TFTPServerStringResources;

namespace TFTPServer.GUI
{
    public class TFTPServerForm : Form
    {
        /// <summary>
        /// Shared by every instance and handed to ConfigForm; its IsDebugEnabled flag decides
        /// whether errors are also echoed into the on-screen log.
        /// </summary>
        private static ValteMex.Logging.Log mLogger = new ValteMex.Logging.Log();

        /// <summary>
        /// Standard Win32 system-command codes, carried in the WParam of a WM_SYSCOMMAND message.
        /// </summary>
        private static readonly IntPtr SC_MINIMIZE = new IntPtr(0xF020);
        private static readonly IntPtr SC_MAXIMIZE = new IntPtr(0xF030);
        private static readonly IntPtr SC_RESTORE = new IntPtr(0xF120);
        private static readonly IntPtr SC_CLOSE = new IntPtr(0xF060);

        private static readonly int WM_SYSCOMMAND = 0x112;

        /// <summary>
        /// Newest-first copy of the log lines; CommitChangesToListBox rebuilds lstLogMsg from it,
        /// so this list and not the list box holds the log.
        /// </summary>
        private readonly List<string> cache = new List<string>();
        private string mPictureName = string.Empty;
        private TFTPSettings mSettings;
        private const int mModeAuto = 2;
        private const int mModeManual = 3;

        /// <summary>
        /// Running count of log lines dropped from the bottom of cache, shown in the trailing
        /// notice line; ClearListBox resets it to zero.
        /// </summary>
        private int mCountLogMsg = 0;
        /// <summary>
        /// Last service state reported to the log, so the started and stopped messages appear only
        /// on transitions; it is read and written on the checker thread.
        /// </summary>
        private volatile bool mChangeState = false;

        /// <summary>
        /// True while the window is hidden to the tray; the tray double-click uses it to decide
        /// between restoring and minimizing.
        /// </summary>
        private bool mIsClose = false;
        /// <summary>
        /// One-shot flag: the next OnClosing call is cancelled and the flag cleared.
        /// </summary>
        private bool mCancelNextClose = false;
        /// <summary>
        /// Once cache holds more than this many lines, each new line pushes out the oldest one.
        /// </summary>
        private const int MAX_ITEMS_IN_LIST = 1024;
        /// <summary>
        /// Signalled in OnClosing; ServiceStateChecker waits on it between polls and exits its loop
        /// once it is set.
        /// </summary>
        private readonly ManualResetEvent _quitEvent = new ManualResetEvent(false);
        private Thread _serviceChecker;

        /// <summary>
        /// Root of the vendor site that help links and tool fallbacks are built from;
        /// LocalizeStringsInControls may replace it with a regional host.
        /// </summary>
        private string _swWebSiteRootUrl = "http://www.toolvendor.example";
        
        /// <summary>
        /// Request URL that asks the ad server for a JSON placement; DownloadStringCompleted turns
        /// the reply into the banner image.
        /// </summary>
        private const string AdButlerSourceUrl = "http://servedbyadbutler.com/adserve/;ID=ADBUTLER_ACCOUNT_ID;size=728x90;setID=ADBUTLER_ZONE_ID;type=json;click=CLICK_MACRO_PLACEHOLDER";
        /// <summary>
        /// Target opened by a banner click; replaced by the redirect URL from each successful ad
        /// response.
        /// </summary>
        private static string AdButlerRedirectUrl = "https://www.toolvendor.example/network-performance-monitor";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.StatusStrip statusBar;
        private System.Windows.Forms.ToolStripStatusLabel statusBarRootDir;
        private System.Windows.Forms.ToolStripStatusLabel statusBarIP;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configureToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutTFTPServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel statusBarBlock;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.NotifyIcon trayIconTFTPServer;
        private System.Windows.Forms.ContextMenuStrip contextMenuIconTFTPServer;
        private System.Windows.Forms.ToolStripMenuItem valteMexNETTFTPServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem stopTFTPServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startTFTPServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        private System.Windows.Forms.ToolStripStatusLabel statusBarService;
        private System.Windows.Forms.ToolStripMenuItem bandiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ciscoConfigEditorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iPNetworkBrowserToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mIBBrowserToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem networkPerformanceMonitorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pingSweepToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem proxyPingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cPULoadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sNMPGraphToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem networkDiscoveryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem switchPortMapperToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem syslogServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wanKillerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ListBox lstLogMsg;
        private System.Windows.Forms.Timer tCheckBannerState;
        private System.Windows.Forms.ToolTip bannerToolTip;
        private System.Windows.Forms.Panel panelBanner;
        private System.Windows.Forms.ToolStripMenuItem clearTextToolStripMenuItem;
        private System.Windows.Forms.PictureBox picSWLogo;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem helpOnTFTPServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem valteMexToolStripMenuItem;
        
        /// <summary>
        /// The order matters: settings must be loaded before localization reads SelectedLanguage,
        /// and controls must exist before their captions are assigned.
        /// </summary>
        public TFTPServerForm()
        {
            mSettings = new TFTPSettings();
            mSettings.LoadSettings();
            InitializeComponent();
            SwitchMenuRenderMode();
            LocalizeStringsInControls();
        }

        /// <summary>
        /// Stores no state of its own: the Stop menu item's Enabled flag is the connected state,
        /// and the setter keeps Start and Stop mutually exclusive and updates the status bar text.
        /// </summary>
        public bool IsConnected
        {
            get { return stopTFTPServerToolStripMenuItem.Enabled; }
            set
            {
                startTFTPServerToolStripMenuItem.Enabled = !value;
                stopTFTPServerToolStripMenuItem.Enabled = value;
                statusBarService.Text = value ? Constants.TFTP_STATUS_ON : Constants.TFTP_STATUS_OFF;
            }
        }

        private void TFTPServer_Load(object sender, EventArgs e)
        {
            // The tray icon only appears when the user chose tray mode; without it, closing or
            // Ctrl+C minimizes the window instead.
            trayIconTFTPServer.Visible = mSettings.ShowInTaskTray;

            panelBanner.Visible = true;

            statusBarRootDir.Text = mSettings.RootDir;
            // Tag keeps the NIC value the status bar was built from, so
            // configureToolStripMenuItem_Click can detect a change after the dialog closes.
            statusBarIP.Tag = mSettings.UsedNIC;
            statusBarIP.Text = GetServerBindingSummaryText();
            statusBarBlock.Text = string.Empty;

            // A background thread, so a still-running poll loop cannot keep the process alive
            // after the main window exits.
            _serviceChecker = new Thread(ServiceStateChecker) { IsBackground = true };
            _serviceChecker.Start(_quitEvent);

            // Starts out disconnected; if the service is already running, the checker flips this
            // to true on its first poll about a second later.
            IsConnected = false;

            // The language prompt only runs when none has been chosen yet: one available language
            // is applied silently, and two or more open a modal picker owned by this form.
            if (!TranslationHelper.LanguageSelected && TranslationHelper.AvailableLanguages.Count > 0)
            {
                if (TranslationHelper.AvailableLanguages.Count == 1)
                {
                    TranslationHelper.SetSelectedLanguage(TranslationHelper.SelectedLocalizationInfo.Code);
                }
                else
                {
                    TranslationHelper.GetLanguageSelectionForm(
                        TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_LanguageSelectionTitle,
                        TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_LanguageSelectionLabel,
                        TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_Ok,
                        TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_Cancel,
                        this.Icon).ShowDialog(this);
                }
            }
            // Hooked up here rather than in InitializeComponent, so the click handler exists only
            // once the banner is being loaded.
            picSWLogo.Click += ClickBanner;
            LoadBanner();
        }
        
        /// <summary>
        /// Only absolute http or https URLs are handed to Process.Start; anything else from the ad
        /// response, such as a file path, is ignored.
        /// </summary>
        private void ClickBanner(object source, EventArgs args)
        {
            Uri target;
            if (Uri.TryCreate(AdButlerRedirectUrl, UriKind.Absolute, out target) &&
                (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(target.AbsoluteUri);
            }
        }

        /// <summary>
        /// The download is asynchronous, so the form finishes loading without waiting for the ad
        /// server.
        /// </summary>
        private void LoadBanner()
        {
            var client = new WebClient();
            client.DownloadStringCompleted += DownloadStringCompleted;
            client.DownloadStringAsync(new Uri(AdButlerSourceUrl));
        }

        /// <summary>
        /// Because the download was started from the UI thread, this event is raised through the
        /// synchronization context captured at that call, so touching picSWLogo here needs no
        /// Invoke.
        /// </summary>
        private void DownloadStringCompleted(object sender,
            DownloadStringCompletedEventArgs e)
        {
            // A failed or cancelled request leaves the built-in banner image and the default
            // redirect in place.
            if (e.Error != null)
            {
                return;
            }

            try
            {
                // A reply that is malformed, lacks placement_1, or has a non-numeric width or
                // height throws inside this block and is swallowed, leaving the banner partly or
                // wholly unchanged.
                if (!string.IsNullOrEmpty(e.Result))
                {
                    var response = JsonConvert.DeserializeObject<Response>(e.Result);
                    picSWLogo.LoadAsync(response.placements.placement_1.image_url);
                    picSWLogo.Width = Convert.ToInt32(response.placements.placement_1.width);
                    picSWLogo.Height = Convert.ToInt32(response.placements.placement_1.height);
                    // Assigned last, so a click only goes to the new target once the image and
                    // size above have been set without error.
                    AdButlerRedirectUrl = response.placements.placement_1.redirect_url;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Delegates the display format to ConfigForm so the status bar and the configuration
        /// dialog describe the selected NIC the same way.
        /// </summary>
        private string GetServerBindingSummaryText()
        {
            return ConfigForm.GetIpDisplayString(mSettings.UsedNIC);
        }

        /// <summary>
        /// _quitEvent is only set when the close goes ahead; a cancelled close must leave the
        /// checker thread polling.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (mCancelNextClose)
            {
                mCancelNextClose = false;
                e.Cancel = true;
                return;
            }
            _quitEvent.Set();
            base.OnClosing(e);
        }

        /// <summary>
        /// Picks the first IPv4 address of the local host name. If there is none, it falls back to
        /// the first address of any family, and to an empty string when the host has no addresses.
        /// </summary>
        private string GetIPAddress()
        {
            IPAddress[] arrIPAdd = Dns.GetHostEntry(Dns.GetHostName()).AddressList;

            for (int i = 0; i < arrIPAdd.Length; i++)
            {
                if (arrIPAdd[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    return arrIPAdd[i].ToString();
                }
            }

            if (arrIPAdd.Length == 0)
            {
                return string.Empty;
            }

            return arrIPAdd[0].ToString();
        }

        /// <summary>
        /// KeyPreview is on, so these shortcuts reach the form before the focused control sees
        /// them.
        /// </summary>
        private void TFTPServer_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.T:
                    // Ctrl+T only starts the service when the Start item is enabled, which is the
                    // same rule as the menu's own state.
                    if (e.Control && startTFTPServerToolStripMenuItem.Enabled)
                    {
                        startTFTPServerToolStripMenuItem.PerformClick();
                    }
                    // Kept from the log list, whose type-ahead under Mono throws on the "TFTP ..." lines.
                    e.Handled = e.Control;
                    break;

                case Keys.F:
                    if (e.Control)
                        if (stopTFTPServerToolStripMenuItem.Enabled)
                        {
                            stopTFTPServerToolStripMenuItem.PerformClick();
                        }
                    break;

                case Keys.X:
                    if (e.Control)
                    {
                        exitToolStripMenuItem.PerformClick();
                    }
                    break;

                // F1 opens local help in the two-letter language of the selected localization, for
                // example "de" for a "de-DE" code; a code that CultureInfo rejects throws and is
                // ignored.
                case Keys.F1:
                    try
                    {
                        CultureInfo lCurCul = new CultureInfo(TranslationHelper.SelectedLocalizationInfo.Code);
                        if (lCurCul != null)
                        {
                            RunLocalHelp(lCurCul.TwoLetterISOLanguageName);
                        }
                    }
                    catch
                    {
                    }
                    break;

                // Ctrl+C mirrors the Close menu item: it hides to the tray in tray mode and
                // otherwise only minimizes.
                case Keys.C:
                    if (e.Control)
                    {
                        if (mSettings.ShowInTaskTray)
                        {
                            Hide();
                            mIsClose = true;
                        }
                        else
                        {
                            WindowState = FormWindowState.Minimized;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The close command from the title bar or system menu is diverted before default
        /// processing, so in tray mode the window is hidden and the form never begins to close.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            if (m.Msg == WM_SYSCOMMAND &&
                m.WParam == SC_CLOSE &&
                mSettings.ShowInTaskTray)
            {
                Hide();
                mIsClose = true;
                // Mono's X11 driver follows SC_CLOSE with a WM_CLOSE of its own; OnClosing cancels it.
                mCancelNextClose = Type.GetType("Mono.Runtime") != null;
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }

        /// <summary>
        /// All lines of the batch go into cache first and the list box is rebuilt once between
        /// BeginUpdate and EndUpdate, so redrawing cost does not grow with the batch size.
        /// </summary>
        private void AddLogItems(LogInfo[] messages)
        {
            if ((null != messages) && (0 < messages.Length))
            {
                lstLogMsg.BeginUpdate();

                foreach (var item in messages)
                {
                    AddLogItemWithoutUpdate(item.ToString());
                }

                CommitChangesToListBox();
                lstLogMsg.EndUpdate();
            }
        }

        /// <summary>
        /// Runs on _serviceChecker and polls Instance once per second until the quit event is set.
        /// Every UI change goes through Invoke because controls may only be touched from the thread
        /// that created them.
        /// </summary>
        private void ServiceStateChecker(object context)
        {
            ManualResetEvent quitEvent = context as ManualResetEvent;
            try
            {
                // The one-second wait is also the polling interval; setting the event ends the
                // loop within at most one interval.
                while (!quitEvent.WaitOne(1000, false))
                {
                    if (Instance.Started)
                    {
                        if (!mChangeState)
                        {
                            this.Invoke(new AddLogItemHandler(AddLogItem), TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_ServiceStarted);
                            mChangeState = true;
                        }
                        // Set on every poll rather than only on transitions, so a start or stop
                        // made elsewhere also shows up in the menus and status bar.
                        this.Invoke(new VoidMethodDelegate(() => IsConnected = true));

                        var logItems = Instance.GetLogItems(true);
                        if (null != logItems && 0 < logItems.Length)
                        {
                            // The array is wrapped in an object array so Invoke passes it as the
                            // single LogInfo[] argument instead of spreading its elements as
                            // separate arguments.
                            this.Invoke(new AddLogItemsDelegate(this.AddLogItems), new object[] { logItems });
                        }
                    }
                    else
                    {
                        if (mChangeState)
                        {
                            this.Invoke(new AddLogItemHandler(AddLogItem), TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_ServiceStoped);
                            mChangeState = false;
                        }
                        this.Invoke(new VoidMethodDelegate(() => IsConnected = false));
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception Ex)
            {
                // Any other error ends the thread for good; after that the UI no longer follows
                // the service state until the form is reopened.
                if (mLogger.IsDebugEnabled)
                    this.Invoke(new AddLogItemHandler(AddLogItem),string.Format(TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_ServiceErrorFormatString, Ex.Message));
                mLogger.Error("ServiceStateChecker : " + Ex);
            }
        }

        /// <summary>
        /// Single-line path: each call rebuilds the whole list box, so batches should go through
        /// AddLogItems instead.
        /// </summary>
        private void AddLogItem(string msg)
        {
            AddLogItemWithoutUpdate(msg);
            CommitChangesToListBox();
        }
        /// <summary>
        /// New lines go to the top. Once cache holds 1025 lines, the next call drops the oldest
        /// line, appends a notice with count 1 and inserts the new line, giving 1026. Every later
        /// call drops the old notice plus one more old line and appends a notice with the count
        /// raised by one, so the size stays at 1026.
        /// </summary>
        private void AddLogItemWithoutUpdate(string msg)
        {
            if (cache.Count > MAX_ITEMS_IN_LIST)
            {
                cache.RemoveAt(cache.Count - 1);
                if (mCountLogMsg > 0)
                {
                    cache.RemoveAt(cache.Count - 1);
                }
                cache.Add(string.Format(TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_NotShownMessagesFormatString, ++mCountLogMsg));
            }

            cache.Insert(0, msg);
        }
        /// <summary>
        /// Clearing and re-adding the full array keeps the list box in exactly the same order as
        /// cache.
        /// </summary>
        private void CommitChangesToListBox()
        {
            lstLogMsg.Items.Clear();
            lstLogMsg.Items.AddRange(cache.ToArray());
        }

        /// <summary>
        /// Resetting mCountLogMsg makes the next overflow notice start counting from one again.
        /// </summary>
        private void ClearListBox()
        {
            this.cache.Clear();
            mCountLogMsg = 0;
            lstLogMsg.Items.Clear();
        }

        /// <summary>
        /// The dialog gets mSettings itself, so changes made there are already visible here when
        /// ShowDialog returns.
        /// </summary>
        private void configureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConfigForm form = new ConfigForm(mSettings, IsConnected, trayIconTFTPServer , this);
            form.SetLogger(mLogger);
            form.OnRootFolderChanged += TFTPConfigForm_OnRootFolderChanged;
            form.ShowDialog();
            form.Dispose();
            // Only a change of the bound NIC triggers a restart; other settings edits do not.
            if (mSettings.UsedNIC != statusBarIP.Tag.ToString())
            {
                statusBarIP.Tag = mSettings.UsedNIC;
                statusBarIP.Text = GetServerBindingSummaryText();
                RestartTFTPService();
            }
        }

        /// <summary>
        /// Does nothing when the service is stopped, because the new NIC setting is picked up at
        /// the next manual start.
        /// </summary>
        private void RestartTFTPService()
        {
            if (Instance.Started)
            {
                // Stop and start run on a pool thread so the UI stays responsive while the service
                // cycles.
                ThreadPool.QueueUserWorkItem(delegate(object x)
                {
                    bool bResult = false;
                    try
                    {
                        bResult = Instance.Stop();
                        // The compound &= does not short-circuit: Start is called even when Stop
                        // reported false, and bResult is true only if both succeeded.
                        bResult &= Instance.Start();
                    }
                    catch (Exception ex)
                    {
                        bResult = false;
                        if (mLogger.IsDebugEnabled)
                            this.Invoke(new AddLogItemHandler(AddLogItem), string.Format(TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_RestartErrorFormatString, ex.Message));
                        mLogger.Warn("RestartTFTPService : " + ex.ToString());
                    }
                    finally
                    {
                        if (!bResult)
                        {
                            MessageBox.Show(TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Msg_CannotRestartService
                                , TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_ConfigForm_Msg_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                });
            }
        }

        private void TFTPConfigForm_OnRootFolderChanged(object sender, EventArgs e)
        {
            statusBarRootDir.Text = mSettings.RootDir;
        }

        /// <summary>
        /// Brings the window back from the tray or from the minimized state, whichever applies.
        /// </summary>
        private void valteMexNETTFTPServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BringToFront();
            Activate();
            Focus();
            Visible = true;
            WindowState = System.Windows.Forms.FormWindowState.Normal;
            Show();
        }

        /// <summary>
        /// In tray mode the window is hidden and flagged through mIsClose so a tray double-click
        /// restores it; otherwise it is only minimized.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mSettings.ShowInTaskTray)
            {
                Hide();
                mIsClose = true;
            }
            else
            {
                WindowState = FormWindowState.Minimized;
            }
        }

        /// <summary>
        /// Both Exit items close the form normally; OnClosing then signals the checker thread to
        /// stop.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The wait cursor and Refresh make the cursor change visible before the possibly slow
        /// start call blocks the UI thread.
        /// </summary>
        private void startTFTPServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.UseWaitCursor = true;
            this.Refresh();
            try
            {
                // While the service runs, the status bar shows the host's first IPv4 address
                // instead of the NIC summary set in Load.
                statusBarIP.Text = GetIPAddress();
                var existingTftpProcessName = NetWorkUtility.GetTFTPProcessName();
                // A non-null name means another process already holds the TFTP port. The busy
                // message is then shown, and since IsConnected stays false, the finally block also
                // shows the cannot-start message.
                if (existingTftpProcessName != null)
                {
                    this.UseWaitCursor = false;
                    MessageBox.Show(string.Format(Constants.TFTP_IS_BUSY_BODY, existingTftpProcessName), Constants.TFTP_IS_BUSY_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);  
                }
                else
                {
                    if (Instance.Start())
                        IsConnected = true;
                    statusBarRootDir.Text = mSettings.RootDir;
                }
            }
            catch (Exception Ex)
            {
                if (mLogger.IsDebugEnabled)
                    AddLogItem(string.Format(TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_StartErrorFormatString, Ex.Message));
                mLogger.Error("startTFTPServerToolStripMenuItem_Click : " + Ex);
            }
            finally
            {
                this.UseWaitCursor = false;
                // A single check here covers a failed Start, an exception and the busy case,
                // because each of them leaves IsConnected false.
                if (!IsConnected)
                {
                    MessageBox.Show(TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Msg_CannotStartService
                        , TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_ConfigForm_Msg_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                this.Refresh();
            }
        }

        /// <summary>
        /// The error message appears whenever the service still counts as connected afterwards,
        /// whether Stop returned false or threw.
        /// </summary>
        private void stopTFTPServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (Instance.Stop())
                    IsConnected = false;
            }
            catch (Exception Ex)
            {
                if (mLogger.IsDebugEnabled)
                    AddLogItem(string.Format(TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_StopErrorFormatString , Ex.Message));
                mLogger.Error("stopTFTPServerToolStripMenuItem_Click : " + Ex);
            }
            finally
            {
                if (IsConnected)
                {
                    MessageBox.Show(TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Msg_CannotStopService
                    , TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_ConfigForm_Msg_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Restores the window when it is minimized or hidden to the tray and resets mIsClose; a
        /// double-click on a visible window minimizes it.
        /// </summary>
        private void trayIconTFTPServer_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if ((WindowState == System.Windows.Forms.FormWindowState.Minimized) || (mIsClose))
            {
                BringToFront();
                Activate();
                Focus();
                Visible = true;
                WindowState = System.Windows.Forms.FormWindowState.Normal;
                Show();
                mIsClose = false;
            }
            else
            {
                WindowState = FormWindowState.Minimized;
            }
        }

        private void tCheckBannerState_Tick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the banner image right-aligned with a 10-pixel margin whenever the panel changes
        /// width.
        /// </summary>
        private void panelBanner_Resize(object sender, EventArgs e)
        {

            picSWLogo.Visible = true;

            if (picSWLogo.Visible)
            {
                picSWLogo.Left = panelBanner.Width - picSWLogo.Width - 10;
            }
        }

        /// <summary>
        /// The system renderer is used when the OS supports visual styles; otherwise the
        /// ToolStripManager's current renderer applies.
        /// </summary>
        private void SwitchMenuRenderMode()
        {
            if (System.Windows.Forms.VisualStyles.VisualStyleInformation.IsSupportedByOS)
            {
                this.menuMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            }
            else
            {
                this.menuMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            }

        }

        /// <summary>
        /// Only Yes clears the log; No and Cancel both leave it as it is.
        /// </summary>
        private void clearTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(
                    TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Msg_ClearLogDesc, 
                    TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Msg_ClearLog,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ClearListBox();
            }
        }

        /// <summary>
        /// Each Tools entry passes an executable name and a product page URL built from
        /// _swWebSiteRootUrl to ToolLauncher, so the localized site root also applies here.
        /// </summary>
        private void bandiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolLauncher.LaunchTool(@"Bandwidth-Gauges.exe", string.Format( @"{0}/products/toolsets/real-time-bandwidth-gauge.aspx", _swWebSiteRootUrl));
        }

        private void ciscoConfigEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolLauncher.LaunchTool(@"Cisco-Config-Viewer.exe", string.Format( @"{0}/products/toolsets/ConfigViewer.aspx", _swWebSiteRootUrl));
        }

        private void iPNetworkBrowserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolLauncher.LaunchTool(@"IP-Network-Browser.exe", string.Format( @"{0}/products/toolsets/ip-network-browser.aspx", _swWebSiteRootUrl));
        }

        private void mIBBrowserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolLauncher.LaunchTool(@"MIB-Browser.exe", string.Format( @"{0}/products/toolsets/MIBBrowser.aspx", _swWebSiteRootUrl));
        }

        private void networkPerformanceMonitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolLauncher.LaunchTool(@"NetPerfMon.exe", string.Format( @"{0}/products/toolsets/network-performance-monitoring.aspx", _swWebSiteRootUrl));
        }

        private void pingSweepToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolLauncher.LaunchTool(@"PingSweep.exe", string.Format( @"{0}/products/toolsets/PingSweep.aspx", _swWebSiteRootUrl));
        }

        private void proxyPingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolLauncher.LaunchTool(@"Proxy-Ping.exe", string.Format( @"{0}/products/toolsets/proxyping_cisco.aspx", _swWebSiteRootUrl));
        }

        private void cPULoadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolLauncher.LaunchTool(@"SWCPUGauge.exe", string.Format( @"{0}/products/toolsets/CPUGauge.aspx", _swWebSiteRootUrl));
        }

        private void sNMPGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolLauncher.LaunchTool(@"SNMPGraph.exe", string.Format( @"{0}/products/toolsets/snmpgraph.aspx", _swWebSiteRootUrl));
        }

        private void networkDiscoveryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolLauncher.LaunchTool(@"Sonar.exe", string.Format( @"{0}/products/toolsets/NetworkSonar.aspx", _swWebSiteRootUrl));
        }

        private void switchPortMapperToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolLauncher.LaunchTool(@"SwitchPortMapper.exe", string.Format( @"{0}/products/toolsets/switch-port-mapper.aspx", _swWebSiteRootUrl));
        }

        private void syslogServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolLauncher.LaunchTool(@"SysLog-Server.exe", string.Format( @"{0}/products/toolsets/SyslogServer.aspx", _swWebSiteRootUrl));
        }

        private void wanKillerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolLauncher.LaunchTool(@"WAN-Killer.exe", string.Format( @"{0}/products/toolsets/WANKiller.aspx", _swWebSiteRootUrl));
        }

        /// <summary>
        /// Builds a file URL beside the running assembly: with language "de" it opens
        /// help\TFTPServer-de.htm in that folder.
        /// </summary>
        private void RunLocalHelp(string languageCode)
        {
            string lAppFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string localHelpUrl = string.Format(@"file://{0}\help\TFTPServer-{1}.htm", lAppFolder, languageCode);
            Browser.Current.Browse(localHelpUrl);
        }

        private void contentsToolStripMenuItem_Click_1(object sender, System.EventArgs e)
        {
            Help.DisplayTopic("ToolsetPHIntroducingTools");
        }

        /// <summary>
        /// The web links share one pattern: a fixed path under _swWebSiteRootUrl with a page id in
        /// the query string.
        /// </summary>
        private void softwareUpdatesToolStripMenuItem_Click_1(object sender, System.EventArgs e)
        {
            Process.Start(string.Format("{0}/embedded_in_products/productLink.aspx?id=Updates", _swWebSiteRootUrl));
        }

        private void onLineManualToolStripMenuItem_Click_1(object sender, System.EventArgs e)
        {
            Process.Start(string.Format("{0}/embedded_in_products/productLink.aspx?id=Documentation", _swWebSiteRootUrl));
        }

        private void frequentlyToolStripMenuItem_Click_1(object sender, System.EventArgs e)
        {
            Process.Start(string.Format("{0}/embedded_in_products/productLink.aspx?id=KnowledgeBase", _swWebSiteRootUrl));
        }

        private void softwareLicenseKeysToolStripMenuItem_Click_1(object sender, System.EventArgs e)
        {
            Process.Start(string.Format("{0}/embedded_in_products/productLink.aspx?id=CustomerPortal", _swWebSiteRootUrl));
        }

        private void provideToolStripMenuItem_Click_1(object sender, System.EventArgs e)
        {
            Process.Start(string.Format("{0}/embedded_in_products/productLink.aspx?id=Support", _swWebSiteRootUrl));
        }

        /// <summary>
        /// The version shown comes from the executing assembly's own version number.
        /// </summary>
        private void aboutTFTPServerToolStripMenuItem_Click_1(object sender, System.EventArgs e)
        {
            var aboutBox = new ValteMex.Toolset.Forms.AboutBox();
            aboutBox.ToolName = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_AboutBoxToolNameFree;
            aboutBox.Version = string.Format(
                    TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_AboutForm_VersionFormatString, 
                    Assembly.GetExecutingAssembly().GetName().Version.ToString());
            aboutBox.ShowDialog();
        }

        private void tipOfThDayToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Localization must be applied before the captions are read, because the string resource
        /// properties return text for the language applied here.
        /// </summary>
        private void LocalizeStringsInControls()
        {
            TranslationManager.TranslationHelper.ApplyLocalization(
                mSettings.SelectedLanguage,
                "TFTPServerStringResources",
                "TFTPServerStringResources.TFTPServerStrings");

            // Each check tests the whole code, case-insensitively: "ja-JP" and "pt-BR" need an
            // exact match, while any code starting with "de-", such as "de-AT", selects the German
            // site. Every other code keeps the default root.
            if (TranslationManager.TranslationHelper.SelectedLocalizationInfo.Code.Equals("ja-jp", StringComparison.InvariantCultureIgnoreCase))
            {
                _swWebSiteRootUrl = "http://jp.toolvendor.example";
            }
            if (TranslationManager.TranslationHelper.SelectedLocalizationInfo.Code.StartsWith("de-", StringComparison.InvariantCultureIgnoreCase))
            {
                _swWebSiteRootUrl = "http://de.toolvendor.example";
            }
            if (TranslationManager.TranslationHelper.SelectedLocalizationInfo.Code.Equals("pt-br", StringComparison.InvariantCultureIgnoreCase))
            {
                _swWebSiteRootUrl = "http://br.toolvendor.example";
            }

            this.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_ValteMexTftpServer;
            fileToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_File;
            configureToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_File_Configure;
            clearTextToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_File_ClearLog;
            exitToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_File_Exit;
            
            this.toolsToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Tools;
            this.bandiToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Tools_BandwidthGauges;
            this.ciscoConfigEditorToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Tools_CiscoConfigEditor;
            this.iPNetworkBrowserToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Tools_IPNetworkBrowser;
            this.mIBBrowserToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Tools_MIBBrowser;
            this.networkPerformanceMonitorToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Tools_NMP;
            this.pingSweepToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Tools_PingSweep;
            this.proxyPingToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Tools_ProxyPing;
            this.cPULoadToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Tools_CPULoad;
            this.sNMPGraphToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Tools_SNMPGraph;
            this.networkDiscoveryToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Tools_NetworkSonar;
            this.switchPortMapperToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Tools_SwitchPortMapper;
            this.syslogServerToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Tools_SyslogServer;
            this.wanKillerToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Tools_WanKiller;
            
            this.valteMexNETTFTPServerToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_TrayIcon_Open;
            this.startTFTPServerToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_TrayIcon_StartTFTPService;
            this.stopTFTPServerToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_TrayIcon_StopTFTPService;
            this.exitToolStripMenuItem1.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_TrayIcon_Exit;
            this.closeToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_TrayIcon_Close;
            this.helpToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Help;
            helpOnTFTPServerToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Help_HelpOnTftp;
            this.valteMexToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Help_ValteMexWebSite;
            this.aboutTFTPServerToolStripMenuItem.Text = TFTPServerStringResources.TFTPServerStrings.TFTPServerGUI_MainForm_Menu_Help_About;
        }

        /// <summary>
        /// Fixed-language help entries bypass the selected localization and always open the named
        /// language file.
        /// </summary>
        private void japaneseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunLocalHelp("ja");
        }

        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunLocalHelp("en");
        }

        private void germanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunLocalHelp("de");
        }

        private void brazilianToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunLocalHelp("pt");
        }

        private void helpOnTFTPServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunLocalHelp("en");
        }

        private void valteMexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(_swWebSiteRootUrl);
        }
        
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            Process.Start(string.Format("{0}/embedded_in_products/productLink.aspx?id=Home", _swWebSiteRootUrl));
        }

        /// <summary>
        /// Disposing components also releases the tray icon, its context menu, the timer and the
        /// tooltip, because each was created with this container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out every control. Controls added later dock first, so the menu, status
        /// bar and banner panel claim their edges before lstLogMsg fills the remaining space. The
        /// Stop item starts disabled, which makes IsConnected false at startup.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TFTPServerForm));
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bandiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ciscoConfigEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iPNetworkBrowserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mIBBrowserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.networkPerformanceMonitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pingSweepToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.proxyPingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cPULoadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sNMPGraphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.networkDiscoveryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.switchPortMapperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syslogServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wanKillerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpOnTFTPServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.valteMexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutTFTPServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.statusBarRootDir = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusBarIP = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusBarService = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusBarBlock = new System.Windows.Forms.ToolStripStatusLabel();
            this.trayIconTFTPServer = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuIconTFTPServer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.valteMexNETTFTPServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.startTFTPServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopTFTPServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.lstLogMsg = new System.Windows.Forms.ListBox();
            this.tCheckBannerState = new System.Windows.Forms.Timer(this.components);
            this.bannerToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelBanner = new System.Windows.Forms.Panel();
            this.picSWLogo = new System.Windows.Forms.PictureBox();
            this.menuMain.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.contextMenuIconTFTPServer.SuspendLayout();
            this.panelBanner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSWLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.fileToolStripMenuItem,
                this.toolsToolStripMenuItem,
                this.helpToolStripMenuItem,
                this.toolStripMenuItem2});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(729, 25);
            this.menuMain.TabIndex = 0;
            this.menuMain.Text = "menuMain";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.configureToolStripMenuItem,
                this.clearTextToolStripMenuItem,
                this.toolStripMenuItem1,
                this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 21);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // configureToolStripMenuItem
            // 
            this.configureToolStripMenuItem.Name = "configureToolStripMenuItem";
            this.configureToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.configureToolStripMenuItem.Text = "Configure";
            this.configureToolStripMenuItem.Click += new System.EventHandler(this.configureToolStripMenuItem_Click);
            // 
            // clearTextToolStripMenuItem
            // 
            this.clearTextToolStripMenuItem.Name = "clearTextToolStripMenuItem";
            this.clearTextToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.clearTextToolStripMenuItem.Text = "Clear Log...";
            this.clearTextToolStripMenuItem.Click += new System.EventHandler(this.clearTextToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(130, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.bandiToolStripMenuItem,
                this.ciscoConfigEditorToolStripMenuItem,
                this.iPNetworkBrowserToolStripMenuItem,
                this.mIBBrowserToolStripMenuItem,
                this.networkPerformanceMonitorToolStripMenuItem,
                this.pingSweepToolStripMenuItem,
                this.proxyPingToolStripMenuItem,
                this.cPULoadToolStripMenuItem,
                this.sNMPGraphToolStripMenuItem,
                this.networkDiscoveryToolStripMenuItem,
                this.switchPortMapperToolStripMenuItem,
                this.syslogServerToolStripMenuItem,
                this.wanKillerToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(47, 21);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // bandiToolStripMenuItem
            // 
            this.bandiToolStripMenuItem.Name = "bandiToolStripMenuItem";
            this.bandiToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.bandiToolStripMenuItem.Text = "Bandwidth Gauges...";
            this.bandiToolStripMenuItem.Click += new System.EventHandler(this.bandiToolStripMenuItem_Click);
            // 
            // ciscoConfigEditorToolStripMenuItem
            // 
            this.ciscoConfigEditorToolStripMenuItem.Name = "ciscoConfigEditorToolStripMenuItem";
            this.ciscoConfigEditorToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.ciscoConfigEditorToolStripMenuItem.Text = "Cisco Config Editor...";
            this.ciscoConfigEditorToolStripMenuItem.Click += new System.EventHandler(this.ciscoConfigEditorToolStripMenuItem_Click);
            // 
            // iPNetworkBrowserToolStripMenuItem
            // 
            this.iPNetworkBrowserToolStripMenuItem.Name = "iPNetworkBrowserToolStripMenuItem";
            this.iPNetworkBrowserToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.iPNetworkBrowserToolStripMenuItem.Text = "IP Network Browser...";
            this.iPNetworkBrowserToolStripMenuItem.Click += new System.EventHandler(this.iPNetworkBrowserToolStripMenuItem_Click);
            // 
            // mIBBrowserToolStripMenuItem
            // 
            this.mIBBrowserToolStripMenuItem.Name = "mIBBrowserToolStripMenuItem";
            this.mIBBrowserToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.mIBBrowserToolStripMenuItem.Text = "MIB Browser...";
            this.mIBBrowserToolStripMenuItem.Click += new System.EventHandler(this.mIBBrowserToolStripMenuItem_Click);
            // 
            // networkPerformanceMonitorToolStripMenuItem
            // 
            this.networkPerformanceMonitorToolStripMenuItem.Name = "networkPerformanceMonitorToolStripMenuItem";
            this.networkPerformanceMonitorToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.networkPerformanceMonitorToolStripMenuItem.Text = "Network Performance Monitor...";
            this.networkPerformanceMonitorToolStripMenuItem.Click += new System.EventHandler(this.networkPerformanceMonitorToolStripMenuItem_Click);
            // 
            // pingSweepToolStripMenuItem
            // 
            this.pingSweepToolStripMenuItem.Name = "pingSweepToolStripMenuItem";
            this.pingSweepToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.pingSweepToolStripMenuItem.Text = "Ping Sweep...";
            this.pingSweepToolStripMenuItem.Click += new System.EventHandler(this.pingSweepToolStripMenuItem_Click);
            // 
            // proxyPingToolStripMenuItem
            // 
            this.proxyPingToolStripMenuItem.Name = "proxyPingToolStripMenuItem";
            this.proxyPingToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.proxyPingToolStripMenuItem.Text = "Proxy Ping...";
            this.proxyPingToolStripMenuItem.Click += new System.EventHandler(this.proxyPingToolStripMenuItem_Click);
            // 
            // cPULoadToolStripMenuItem
            // 
            this.cPULoadToolStripMenuItem.Name = "cPULoadToolStripMenuItem";
            this.cPULoadToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.cPULoadToolStripMenuItem.Text = "CPU Load...";
            this.cPULoadToolStripMenuItem.Click += new System.EventHandler(this.cPULoadToolStripMenuItem_Click);
            // 
            // sNMPGraphToolStripMenuItem
            // 
            this.sNMPGraphToolStripMenuItem.Name = "sNMPGraphToolStripMenuItem";
            this.sNMPGraphToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.sNMPGraphToolStripMenuItem.Text = "SNMP Graph...";
            this.sNMPGraphToolStripMenuItem.Click += new System.EventHandler(this.sNMPGraphToolStripMenuItem_Click);
            // 
            // networkDiscoveryToolStripMenuItem
            // 
            this.networkDiscoveryToolStripMenuItem.Name = "networkDiscoveryToolStripMenuItem";
            this.networkDiscoveryToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.networkDiscoveryToolStripMenuItem.Text = "Network Sonar...";
            this.networkDiscoveryToolStripMenuItem.Click += new System.EventHandler(this.networkDiscoveryToolStripMenuItem_Click);
            // 
            // switchPortMapperToolStripMenuItem
            // 
            this.switchPortMapperToolStripMenuItem.Name = "switchPortMapperToolStripMenuItem";
            this.switchPortMapperToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.switchPortMapperToolStripMenuItem.Text = "Switch Port Mapper...";
            this.switchPortMapperToolStripMenuItem.Click += new System.EventHandler(this.switchPortMapperToolStripMenuItem_Click);
            // 
            // syslogServerToolStripMenuItem
            // 
            this.syslogServerToolStripMenuItem.Name = "syslogServerToolStripMenuItem";
            this.syslogServerToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.syslogServerToolStripMenuItem.Text = "Syslog Server...";
            this.syslogServerToolStripMenuItem.Click += new System.EventHandler(this.syslogServerToolStripMenuItem_Click);
            // 
            // wanKillerToolStripMenuItem
            // 
            this.wanKillerToolStripMenuItem.Name = "wanKillerToolStripMenuItem";
            this.wanKillerToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.wanKillerToolStripMenuItem.Text = "Wan Killer...";
            this.wanKillerToolStripMenuItem.Click += new System.EventHandler(this.wanKillerToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.helpOnTFTPServerToolStripMenuItem,
                this.valteMexToolStripMenuItem,
                this.toolStripMenuItem6,
                this.aboutTFTPServerToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpOnTFTPServerToolStripMenuItem
            // 
            this.helpOnTFTPServerToolStripMenuItem.Name = "helpOnTFTPServerToolStripMenuItem";
            this.helpOnTFTPServerToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.helpOnTFTPServerToolStripMenuItem.Text = "Help on TFTP Server";
            this.helpOnTFTPServerToolStripMenuItem.Click += new System.EventHandler(this.helpOnTFTPServerToolStripMenuItem_Click);
            // 
            // valteMexToolStripMenuItem
            // 
            this.valteMexToolStripMenuItem.Name = "valteMexToolStripMenuItem";
            this.valteMexToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.valteMexToolStripMenuItem.Text = "ValteMex.NET Web Site";
            this.valteMexToolStripMenuItem.Click += new System.EventHandler(this.valteMexToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(204, 6);
            // 
            // aboutTFTPServerToolStripMenuItem
            // 
            this.aboutTFTPServerToolStripMenuItem.Name = "aboutTFTPServerToolStripMenuItem";
            this.aboutTFTPServerToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.aboutTFTPServerToolStripMenuItem.Text = "About TFTP Server...";
            this.aboutTFTPServerToolStripMenuItem.Click += new System.EventHandler(this.aboutTFTPServerToolStripMenuItem_Click_1);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripMenuItem2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMenuItem2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem2.Image")));
            this.toolStripMenuItem2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripMenuItem2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(83, 21);
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // statusBar
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.statusBarRootDir,
                this.statusBarIP,
                this.statusBarService,
                this.statusBarBlock});
            this.statusBar.Location = new System.Drawing.Point(0, 237);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(729, 24);
            this.statusBar.TabIndex = 1;
            this.statusBar.Text = "statusBar";
            // 
            // statusBarRootDir
            // 
            this.statusBarRootDir.Name = "statusBarRootDir";
            this.statusBarRootDir.Size = new System.Drawing.Size(95, 19);
            this.statusBarRootDir.Text = "statusBarRootDir";
            // 
            // statusBarIP
            // 
            this.statusBarIP.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
            this.statusBarIP.Name = "statusBarIP";
            this.statusBarIP.Size = new System.Drawing.Size(69, 19);
            this.statusBarIP.Text = "statusBarIP";
            // 
            // statusBarService
            // 
            this.statusBarService.Name = "statusBarService";
            this.statusBarService.Size = new System.Drawing.Size(92, 19);
            this.statusBarService.Text = "statusBarService";
            // 
            // statusBarBlock
            // 
            this.statusBarBlock.Name = "statusBarBlock";
            this.statusBarBlock.Size = new System.Drawing.Size(453, 19);
            this.statusBarBlock.Spring = true;
            this.statusBarBlock.Text = "statusBarBlock";
            this.statusBarBlock.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // trayIconTFTPServer
            // 
            this.trayIconTFTPServer.ContextMenuStrip = this.contextMenuIconTFTPServer;
            this.trayIconTFTPServer.Icon = ((System.Drawing.Icon)(resources.GetObject("trayIconTFTPServer.Icon")));
            this.trayIconTFTPServer.Text = "TFTP Server";
            this.trayIconTFTPServer.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.trayIconTFTPServer_MouseDoubleClick);
            // 
            // contextMenuIconTFTPServer
            // 
            this.contextMenuIconTFTPServer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.valteMexNETTFTPServerToolStripMenuItem,
                this.toolStripMenuItem7,
                this.startTFTPServerToolStripMenuItem,
                this.stopTFTPServerToolStripMenuItem,
                this.toolStripSeparator1,
                this.closeToolStripMenuItem,
                this.exitToolStripMenuItem1});
            this.contextMenuIconTFTPServer.Name = "contextMenuIconTFTPServer";
            this.contextMenuIconTFTPServer.Size = new System.Drawing.Size(210, 126);
            // 
            // valteMexNETTFTPServerToolStripMenuItem
            // 
            this.valteMexNETTFTPServerToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.valteMexNETTFTPServerToolStripMenuItem.Name = "valteMexNETTFTPServerToolStripMenuItem";
            this.valteMexNETTFTPServerToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.valteMexNETTFTPServerToolStripMenuItem.Text = "Open (O)";
            this.valteMexNETTFTPServerToolStripMenuItem.Click += new System.EventHandler(this.valteMexNETTFTPServerToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(206, 6);
            // 
            // startTFTPServerToolStripMenuItem
            // 
            this.startTFTPServerToolStripMenuItem.Name = "startTFTPServerToolStripMenuItem";
            this.startTFTPServerToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+T";
            this.startTFTPServerToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.startTFTPServerToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.startTFTPServerToolStripMenuItem.Text = "Start TFTP Service";
            this.startTFTPServerToolStripMenuItem.Click += new System.EventHandler(this.startTFTPServerToolStripMenuItem_Click);
            // 
            // stopTFTPServerToolStripMenuItem
            // 
            this.stopTFTPServerToolStripMenuItem.Enabled = false;
            this.stopTFTPServerToolStripMenuItem.Name = "stopTFTPServerToolStripMenuItem";
            this.stopTFTPServerToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+F";
            this.stopTFTPServerToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.stopTFTPServerToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.stopTFTPServerToolStripMenuItem.Text = "Stop TFTP Service";
            this.stopTFTPServerToolStripMenuItem.Click += new System.EventHandler(this.stopTFTPServerToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(206, 6);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+C";
            this.closeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.ShortcutKeyDisplayString = "Ctrl+X";
            this.exitToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.exitToolStripMenuItem1.Size = new System.Drawing.Size(209, 22);
            this.exitToolStripMenuItem1.Text = "Exit";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
            // 
            // lstLogMsg
            // 
            this.lstLogMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstLogMsg.FormattingEnabled = true;
            this.lstLogMsg.HorizontalScrollbar = true;
            this.lstLogMsg.Location = new System.Drawing.Point(0, 25);
            this.lstLogMsg.Margin = new System.Windows.Forms.Padding(0);
            this.lstLogMsg.Name = "lstLogMsg";
            this.lstLogMsg.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lstLogMsg.Size = new System.Drawing.Size(729, 122);
            this.lstLogMsg.TabIndex = 2;
            // 
            // tCheckBannerState
            // 
            this.tCheckBannerState.Interval = 60000;
            this.tCheckBannerState.Tick += new System.EventHandler(this.tCheckBannerState_Tick);
            // 
            // panelBanner
            // 
            this.panelBanner.BackColor = System.Drawing.Color.White;
            this.panelBanner.Controls.Add(this.picSWLogo);
            this.panelBanner.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBanner.Location = new System.Drawing.Point(0, 147);
            this.panelBanner.Name = "panelBanner";
            this.panelBanner.Size = new System.Drawing.Size(729, 90);
            this.panelBanner.TabIndex = 5;
            this.panelBanner.Resize += new System.EventHandler(this.panelBanner_Resize);
            // 
            // picSWLogo
            // 
            this.picSWLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picSWLogo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSWLogo.Image = ((System.Drawing.Image)(resources.GetObject("picSWLogo.Image")));
            this.picSWLogo.Location = new System.Drawing.Point(0, 0);
            this.picSWLogo.Name = "picSWLogo";
            this.picSWLogo.Size = new System.Drawing.Size(729, 90);
            this.picSWLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picSWLogo.TabIndex = 1;
            this.picSWLogo.TabStop = false;
            // 
            // TFTPServerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(729, 261);
            this.Controls.Add(this.lstLogMsg);
            this.Controls.Add(this.panelBanner);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.menuMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuMain;
            this.MinimumSize = new System.Drawing.Size(745, 300);
            this.Name = "TFTPServerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ValteMex TFTP Server";
            this.Load += new System.EventHandler(this.TFTPServer_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TFTPServer_KeyDown);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.contextMenuIconTFTPServer.ResumeLayout(false);
            this.panelBanner.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picSWLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        /// <summary>
        /// Shape of the JSON reply that DownloadStringCompleted deserializes; field names must
        /// match the reply's property names for Json.NET to fill them.
        /// </summary>
        public class Response
        {
            public Placements placements;
            public string Status;
        }

        /// <summary>
        /// Only the first placement is read; a reply without it leaves placement_1 null, and the
        /// resulting exception is swallowed by the caller.
        /// </summary>
        public class Placements
        {
            public Placement placement_1;
        }

        /// <summary>
        /// Width and height arrive as strings and are turned into pixel sizes with Convert.ToInt32,
        /// so a value such as "728" becomes 728.
        /// </summary>
        public class Placement
        {
            public string height;
            public string image_url;
            public string redirect_url;
            public string width;
        }
    }
}
