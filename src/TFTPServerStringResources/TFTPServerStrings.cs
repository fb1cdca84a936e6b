/*
 * Exposes each localized text as a static property that looks up its key in the embedded resources
 * on every read, in the language Culture names. The ResourceManager is created on first use and
 * then kept. Changing Culture affects only later reads; controls that already copied a text keep
 * it until code sets it again, as ConfigForm does once in its constructor.
 */
using System.Globalization;
using System.Resources;

namespace TFTPServerStringResources
{
    /// <summary>
    /// The program's texts, read from TFTPServerStrings.resx in the language that Culture names.
    /// </summary>
    public class TFTPServerStrings
    {
        /// <summary>
        /// Null until the first text is read, then the same manager serves every property.
        /// </summary>
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // Resources are looked up in the assembly that holds this class, under the
                    // namespace-qualified class name. If no resources are found under that name,
                    // GetString throws MissingManifestResourceException.
                    resourceMan = new ResourceManager("TFTPServerStringResources.TFTPServerStrings", typeof(TFTPServerStrings).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Null, the default, makes ResourceManager use the thread's CurrentUICulture. A language
        /// without its own resources falls back to its parent cultures, then to the neutral
        /// resources.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// In every property here the key text is the same as the property name, so renaming one
        /// means changing both. A key missing from all the resources makes the property return
        /// null.
        /// </summary>
        public static string TFTPServerGUI_AboutBoxToolNameFree => ResourceManager.GetString("TFTPServerGUI_AboutBoxToolNameFree", Culture);

        public static string TFTPServerGUI_AboutForm_VersionFormatString => ResourceManager.GetString("TFTPServerGUI_AboutForm_VersionFormatString", Culture);

        /// <summary>
        /// ConfigForm puts this text on its Cancel button.
        /// </summary>
        public static string TFTPServerGUI_Cancel => ResourceManager.GetString("TFTPServerGUI_Cancel", Culture);

        /// <summary>
        /// ConfigForm uses this as the title of the box that reports a missing root folder.
        /// </summary>
        public static string TFTPServerGUI_ConfigForm_Msg_Error => ResourceManager.GetString("TFTPServerGUI_ConfigForm_Msg_Error", Culture);

        public static string TFTPServerGUI_LanguageSelectionLabel => ResourceManager.GetString("TFTPServerGUI_LanguageSelectionLabel", Culture);

        public static string TFTPServerGUI_LanguageSelectionTitle => ResourceManager.GetString("TFTPServerGUI_LanguageSelectionTitle", Culture);

        /// <summary>
        /// The main-form menu captions follow; ConfigForm reads none of them, and each is fetched
        /// anew on every read.
        /// </summary>
        public static string TFTPServerGUI_MainForm_Menu_File => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_File", Culture);

        public static string TFTPServerGUI_MainForm_Menu_File_ClearLog => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_File_ClearLog", Culture);

        public static string TFTPServerGUI_MainForm_Menu_File_Configure => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_File_Configure", Culture);

        public static string TFTPServerGUI_MainForm_Menu_File_Exit => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_File_Exit", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Help => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Help", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Help_About => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Help_About", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Help_HelpOnTftp => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Help_HelpOnTftp", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Help_ValteMexWebSite => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Help_ValteMexWebSite", Culture);

        /// <summary>
        /// The captions of the Tools menu items follow, each read the same way.
        /// </summary>
        public static string TFTPServerGUI_MainForm_Menu_Tools => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Tools_BandwidthGauges => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_BandwidthGauges", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Tools_CPULoad => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_CPULoad", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Tools_CiscoConfigEditor => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_CiscoConfigEditor", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Tools_IPNetworkBrowser => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_IPNetworkBrowser", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Tools_MIBBrowser => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_MIBBrowser", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Tools_NMP => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_NMP", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Tools_NetworkSonar => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_NetworkSonar", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Tools_PingSweep => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_PingSweep", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Tools_ProxyPing => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_ProxyPing", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Tools_SNMPGraph => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_SNMPGraph", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Tools_SwitchPortMapper => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_SwitchPortMapper", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Tools_SyslogServer => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_SyslogServer", Culture);

        public static string TFTPServerGUI_MainForm_Menu_Tools_WanKiller => ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_WanKiller", Culture);

        /// <summary>
        /// The messages from here on are texts with the service and log keys; Instance writes its
        /// own English log lines and uses none of them.
        /// </summary>
        public static string TFTPServerGUI_MainForm_Msg_CannotRestartService => ResourceManager.GetString("TFTPServerGUI_MainForm_Msg_CannotRestartService", Culture);

        public static string TFTPServerGUI_MainForm_Msg_CannotStartService => ResourceManager.GetString("TFTPServerGUI_MainForm_Msg_CannotStartService", Culture);

        public static string TFTPServerGUI_MainForm_Msg_CannotStopService => ResourceManager.GetString("TFTPServerGUI_MainForm_Msg_CannotStopService", Culture);

        public static string TFTPServerGUI_MainForm_Msg_ClearLog => ResourceManager.GetString("TFTPServerGUI_MainForm_Msg_ClearLog", Culture);

        public static string TFTPServerGUI_MainForm_Msg_ClearLogDesc => ResourceManager.GetString("TFTPServerGUI_MainForm_Msg_ClearLogDesc", Culture);

        public static string TFTPServerGUI_MainForm_NotShownMessagesFormatString => ResourceManager.GetString("TFTPServerGUI_MainForm_NotShownMessagesFormatString", Culture);

        public static string TFTPServerGUI_MainForm_RestartErrorFormatString => ResourceManager.GetString("TFTPServerGUI_MainForm_RestartErrorFormatString", Culture);

        public static string TFTPServerGUI_MainForm_ServiceErrorFormatString => ResourceManager.GetString("TFTPServerGUI_MainForm_ServiceErrorFormatString", Culture);

        public static string TFTPServerGUI_MainForm_ServiceStarted => ResourceManager.GetString("TFTPServerGUI_MainForm_ServiceStarted", Culture);

        public static string TFTPServerGUI_MainForm_ServiceStoped => ResourceManager.GetString("TFTPServerGUI_MainForm_ServiceStoped", Culture);

        public static string TFTPServerGUI_MainForm_StartErrorFormatString => ResourceManager.GetString("TFTPServerGUI_MainForm_StartErrorFormatString", Culture);

        public static string TFTPServerGUI_MainForm_StopErrorFormatString => ResourceManager.GetString("TFTPServerGUI_MainForm_StopErrorFormatString", Culture);

        /// <summary>
        /// The tray menu captions, read on each access like all the others.
        /// </summary>
        public static string TFTPServerGUI_MainForm_TrayIcon_Close => ResourceManager.GetString("TFTPServerGUI_MainForm_TrayIcon_Close", Culture);

        public static string TFTPServerGUI_MainForm_TrayIcon_Exit => ResourceManager.GetString("TFTPServerGUI_MainForm_TrayIcon_Exit", Culture);

        public static string TFTPServerGUI_MainForm_TrayIcon_Open => ResourceManager.GetString("TFTPServerGUI_MainForm_TrayIcon_Open", Culture);

        public static string TFTPServerGUI_MainForm_TrayIcon_StartTFTPService => ResourceManager.GetString("TFTPServerGUI_MainForm_TrayIcon_StartTFTPService", Culture);

        public static string TFTPServerGUI_MainForm_TrayIcon_StopTFTPService => ResourceManager.GetString("TFTPServerGUI_MainForm_TrayIcon_StopTFTPService", Culture);

        /// <summary>
        /// ConfigForm puts this text on its OK button.
        /// </summary>
        public static string TFTPServerGUI_Ok => ResourceManager.GetString("TFTPServerGUI_Ok", Culture);

        public static string TFTPServerGUI_ValteMexTftpServer => ResourceManager.GetString("TFTPServerGUI_ValteMexTftpServer", Culture);

        /// <summary>
        /// ConfigForm uses the texts from here to the end: five as captions in
        /// LocalizeStringsInControls, one as a binding entry and one in the OK check.
        /// </summary>
        public static string TFTPServerGUI_ConfigForm_Title => ResourceManager.GetString("TFTPServerGUI_ConfigForm_Title", Culture);

        public static string TFTPServerGUI_ConfigForm_RootFolder => ResourceManager.GetString("TFTPServerGUI_ConfigForm_RootFolder", Culture);

        public static string TFTPServerGUI_ConfigForm_Browse => ResourceManager.GetString("TFTPServerGUI_ConfigForm_Browse", Culture);

        public static string TFTPServerGUI_ConfigForm_Binding => ResourceManager.GetString("TFTPServerGUI_ConfigForm_Binding", Culture);

        /// <summary>
        /// ConfigForm adds this text as binding entry 0 and also looks it up again with IndexOf in
        /// the same constructor, so both reads must give the same text.
        /// </summary>
        public static string TFTPServerGUI_ConfigForm_AllAddresses => ResourceManager.GetString("TFTPServerGUI_ConfigForm_AllAddresses", Culture);

        public static string TFTPServerGUI_ConfigForm_ShowInTray => ResourceManager.GetString("TFTPServerGUI_ConfigForm_ShowInTray", Culture);

        /// <summary>
        /// Shown when OK finds the trimmed root folder empty or missing; the dialog then stays
        /// open.
        /// </summary>
        public static string TFTPServerGUI_ConfigForm_Msg_RootFolderMissing => ResourceManager.GetString("TFTPServerGUI_ConfigForm_Msg_RootFolderMissing", Culture);
    }
}
