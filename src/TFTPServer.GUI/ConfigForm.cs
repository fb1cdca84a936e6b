/*
 * A modal dialog that edits the TFTPSettings object the caller passes in. The constructor fills
 * the controls from that object: the binding list always starts with the all-addresses entry,
 * followed by the IPv4 addresses. OK checks that the folder exists, writes the values back into
 * the shared object and tries to save them to disk. After that it raises OnRootFolderChanged if
 * the folder changed, applies the tray choice and closes. Cancel closes through the button's
 * DialogResult and leaves the object untouched, because values are only copied on OK.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using DataStorage;
using TFTPServerStringResources;

namespace TFTPServer.GUI
{
    /// <summary>
    /// The configure dialog: root folder, binding and tray icon. OK saves the settings that the
    /// main form handed in; Cancel changes nothing.
    /// </summary>
    public class ConfigForm : Form
    {
        /// <summary>
        /// The caller's own object, changed in place on OK, so the caller sees the new values even
        /// when saving them to disk fails.
        /// </summary>
        private readonly TFTPSettings mSettings;
        /// <summary>
        /// The icon belongs to the main form; OK only switches its visibility.
        /// </summary>
        private readonly NotifyIcon mTrayIcon;
        /// <summary>
        /// Used until SetLogger replaces it; save failures are written here and not shown to the
        /// user.
        /// </summary>
        private ValteMex.Logging.Log mLogger = new ValteMex.Logging.Log();

        private System.Windows.Forms.Label lblRootFolder;
        private System.Windows.Forms.TextBox txtRootFolder;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblBinding;
        private System.Windows.Forms.ComboBox cmbBinding;
        private System.Windows.Forms.CheckBox chkShowInTray;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

        /// <summary>
        /// Raised from OK only when the trimmed folder text differs from the previous RootDir,
        /// compared case-sensitively.
        /// </summary>
        public event EventHandler OnRootFolderChanged;

        public ConfigForm(TFTPSettings settings, bool isConnected, NotifyIcon trayIcon, Form owner)
        {
            mSettings = settings;
            mTrayIcon = trayIcon;
            Owner = owner;
            InitializeComponent();
            LocalizeStringsInControls();

            txtRootFolder.Text = settings.RootDir;
            // Index 0 is always the all-addresses entry; btnOk_Click relies on that position to
            // store an empty UsedNIC.
            cmbBinding.Items.Add(GetIpDisplayString(string.Empty));
            // Each IPv4 unicast address of each interface, in interface order, is added as its
            // text form; IPv6 addresses are left out.
            cmbBinding.Items.AddRange(NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(nic => nic.GetIPProperties().UnicastAddresses)
                .Where(unicast => unicast.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(unicast => (object)unicast.Address.ToString()).ToArray());
            cmbBinding.SelectedIndex = Math.Max(cmbBinding.Items.IndexOf(GetIpDisplayString(settings.UsedNIC)), 0);
            chkShowInTray.Checked = settings.ShowInTaskTray;
        }

        /// <summary>
        /// The status-bar text for a binding: the address itself, or a text for all addresses.
        /// </summary>
        public static string GetIpDisplayString(string usedNic)
        {
            // Null and empty both mean all addresses.
            return string.IsNullOrEmpty(usedNic) ? TFTPServerStrings.TFTPServerGUI_ConfigForm_AllAddresses : usedNic;
        }

        public void SetLogger(ValteMex.Logging.Log logger)
        {
            mLogger = logger;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The folder browser opens at the current text; when the user cancels it, the text
            // stays as it was.
            folderBrowserDialog.SelectedPath = txtRootFolder.Text;
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                txtRootFolder.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// An empty or missing root folder is refused and the dialog stays open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Trimmed so that spaces around the path neither fail the existence check nor get
            // stored.
            string rootFolder = txtRootFolder.Text.Trim();
            if (rootFolder.Length == 0 || !Directory.Exists(rootFolder))
            {
                MessageBox.Show(TFTPServerStrings.TFTPServerGUI_ConfigForm_Msg_RootFolderMissing,
                    TFTPServerStrings.TFTPServerGUI_ConfigForm_Msg_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            bool rootFolderChanged = rootFolder != mSettings.RootDir;
            mSettings.RootDir = rootFolder;
            // The all-addresses text is stored as empty, so that Instance.Start binds
            // IPAddress.Any; any other entry is stored as its address text.
            mSettings.UsedNIC = cmbBinding.SelectedIndex > 0 ? (string)cmbBinding.SelectedItem : string.Empty;
            mSettings.ShowInTaskTray = chkShowInTray.Checked;
            // A failed save is only logged: the in-memory object keeps the new values and the
            // dialog still closes with OK.
            try
            {
                mSettings.SaveSettings();
            }
            catch (Exception ex)
            {
                mLogger.Error("ConfigForm : " + ex);
            }
            // Raised after the save attempt, so a handler that reloads the settings file sees the
            // new folder if the save succeeded.
            if (rootFolderChanged && OnRootFolderChanged != null)
            {
                OnRootFolderChanged(this, EventArgs.Empty);
            }
            mTrayIcon.Visible = mSettings.ShowInTaskTray;
            // Setting DialogResult closes the modal dialog; the early return for a missing folder
            // leaves it open.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs after InitializeComponent, which creates the controls, and replaces the designer's
        /// English captions with texts for the current resource culture.
        /// </summary>
        private void LocalizeStringsInControls()
        {
            Text = TFTPServerStrings.TFTPServerGUI_ConfigForm_Title;
            lblRootFolder.Text = TFTPServerStrings.TFTPServerGUI_ConfigForm_RootFolder;
            btnBrowse.Text = TFTPServerStrings.TFTPServerGUI_ConfigForm_Browse;
            lblBinding.Text = TFTPServerStrings.TFTPServerGUI_ConfigForm_Binding;
            chkShowInTray.Text = TFTPServerStrings.TFTPServerGUI_ConfigForm_ShowInTray;
            btnOk.Text = TFTPServerStrings.TFTPServerGUI_Ok;
            btnCancel.Text = TFTPServerStrings.TFTPServerGUI_Cancel;
        }

        /// <summary>
        /// Designer layout with fixed positions. Enter triggers btnOk_Click through AcceptButton,
        /// and Esc triggers btnCancel through CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblRootFolder = new System.Windows.Forms.Label();
            this.txtRootFolder = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblBinding = new System.Windows.Forms.Label();
            this.cmbBinding = new System.Windows.Forms.ComboBox();
            this.chkShowInTray = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // lblRootFolder
            // 
            this.lblRootFolder.AutoSize = true;
            this.lblRootFolder.Location = new System.Drawing.Point(12, 15);
            this.lblRootFolder.Name = "lblRootFolder";
            this.lblRootFolder.Text = "Root folder:";
            // 
            // txtRootFolder
            // 
            this.txtRootFolder.Location = new System.Drawing.Point(100, 12);
            this.txtRootFolder.Name = "txtRootFolder";
            this.txtRootFolder.Size = new System.Drawing.Size(230, 20);
            this.txtRootFolder.TabIndex = 0;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(336, 10);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblBinding
            // 
            this.lblBinding.AutoSize = true;
            this.lblBinding.Location = new System.Drawing.Point(12, 48);
            this.lblBinding.Name = "lblBinding";
            this.lblBinding.Text = "Bind to:";
            // 
            // cmbBinding
            // 
            this.cmbBinding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBinding.Location = new System.Drawing.Point(100, 45);
            this.cmbBinding.Name = "cmbBinding";
            this.cmbBinding.Size = new System.Drawing.Size(230, 21);
            this.cmbBinding.TabIndex = 2;
            // 
            // chkShowInTray
            // 
            this.chkShowInTray.AutoSize = true;
            this.chkShowInTray.Location = new System.Drawing.Point(15, 80);
            this.chkShowInTray.Name = "chkShowInTray";
            this.chkShowInTray.TabIndex = 3;
            this.chkShowInTray.Text = "Show the icon in the system tray";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(255, 115);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(336, 115);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // ConfigForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(423, 150);
            this.Controls.Add(this.lblRootFolder);
            this.Controls.Add(this.txtRootFolder);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblBinding);
            this.Controls.Add(this.cmbBinding);
            this.Controls.Add(this.chkShowInTray);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure TFTP Server";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
