using System.Globalization;
using System.Resources;

namespace TFTPServerStringResources
{
    /// <summary>
    /// The program's texts, read from TFTPServerStrings.resx in the language that Culture names.
    /// </summary>
    public class TFTPServerStrings
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("TFTPServerStringResources.TFTPServerStrings", typeof(TFTPServerStrings).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string TFTPServerGUI_AboutBoxToolNameFree
        {
            get { return ResourceManager.GetString("TFTPServerGUI_AboutBoxToolNameFree", Culture); }
        }

        public static string TFTPServerGUI_AboutForm_VersionFormatString
        {
            get { return ResourceManager.GetString("TFTPServerGUI_AboutForm_VersionFormatString", Culture); }
        }

        public static string TFTPServerGUI_Cancel
        {
            get { return ResourceManager.GetString("TFTPServerGUI_Cancel", Culture); }
        }

        public static string TFTPServerGUI_ConfigForm_Msg_Error
        {
            get { return ResourceManager.GetString("TFTPServerGUI_ConfigForm_Msg_Error", Culture); }
        }

        public static string TFTPServerGUI_LanguageSelectionLabel
        {
            get { return ResourceManager.GetString("TFTPServerGUI_LanguageSelectionLabel", Culture); }
        }

        public static string TFTPServerGUI_LanguageSelectionTitle
        {
            get { return ResourceManager.GetString("TFTPServerGUI_LanguageSelectionTitle", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_File
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_File", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_File_ClearLog
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_File_ClearLog", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_File_Configure
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_File_Configure", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_File_Exit
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_File_Exit", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Help
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Help", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Help_About
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Help_About", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Help_HelpOnTftp
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Help_HelpOnTftp", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Help_ValteMexWebSite
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Help_ValteMexWebSite", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Tools
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Tools_BandwidthGauges
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_BandwidthGauges", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Tools_CPULoad
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_CPULoad", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Tools_CiscoConfigEditor
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_CiscoConfigEditor", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Tools_IPNetworkBrowser
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_IPNetworkBrowser", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Tools_MIBBrowser
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_MIBBrowser", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Tools_NMP
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_NMP", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Tools_NetworkSonar
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_NetworkSonar", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Tools_PingSweep
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_PingSweep", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Tools_ProxyPing
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_ProxyPing", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Tools_SNMPGraph
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_SNMPGraph", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Tools_SwitchPortMapper
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_SwitchPortMapper", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Tools_SyslogServer
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_SyslogServer", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Menu_Tools_WanKiller
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Menu_Tools_WanKiller", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Msg_CannotRestartService
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Msg_CannotRestartService", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Msg_CannotStartService
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Msg_CannotStartService", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Msg_CannotStopService
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Msg_CannotStopService", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Msg_ClearLog
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Msg_ClearLog", Culture); }
        }

        public static string TFTPServerGUI_MainForm_Msg_ClearLogDesc
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_Msg_ClearLogDesc", Culture); }
        }

        public static string TFTPServerGUI_MainForm_NotShownMessagesFormatString
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_NotShownMessagesFormatString", Culture); }
        }

        public static string TFTPServerGUI_MainForm_RestartErrorFormatString
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_RestartErrorFormatString", Culture); }
        }

        public static string TFTPServerGUI_MainForm_ServiceErrorFormatString
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_ServiceErrorFormatString", Culture); }
        }

        public static string TFTPServerGUI_MainForm_ServiceStarted
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_ServiceStarted", Culture); }
        }

        public static string TFTPServerGUI_MainForm_ServiceStoped
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_ServiceStoped", Culture); }
        }

        public static string TFTPServerGUI_MainForm_StartErrorFormatString
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_StartErrorFormatString", Culture); }
        }

        public static string TFTPServerGUI_MainForm_StopErrorFormatString
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_StopErrorFormatString", Culture); }
        }

        public static string TFTPServerGUI_MainForm_TrayIcon_Close
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_TrayIcon_Close", Culture); }
        }

        public static string TFTPServerGUI_MainForm_TrayIcon_Exit
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_TrayIcon_Exit", Culture); }
        }

        public static string TFTPServerGUI_MainForm_TrayIcon_Open
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_TrayIcon_Open", Culture); }
        }

        public static string TFTPServerGUI_MainForm_TrayIcon_StartTFTPService
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_TrayIcon_StartTFTPService", Culture); }
        }

        public static string TFTPServerGUI_MainForm_TrayIcon_StopTFTPService
        {
            get { return ResourceManager.GetString("TFTPServerGUI_MainForm_TrayIcon_StopTFTPService", Culture); }
        }

        public static string TFTPServerGUI_Ok
        {
            get { return ResourceManager.GetString("TFTPServerGUI_Ok", Culture); }
        }

        public static string TFTPServerGUI_ValteMexTftpServer
        {
            get { return ResourceManager.GetString("TFTPServerGUI_ValteMexTftpServer", Culture); }
        }

        public static string TFTPServerGUI_ConfigForm_Title
        {
            get { return ResourceManager.GetString("TFTPServerGUI_ConfigForm_Title", Culture); }
        }

        public static string TFTPServerGUI_ConfigForm_RootFolder
        {
            get { return ResourceManager.GetString("TFTPServerGUI_ConfigForm_RootFolder", Culture); }
        }

        public static string TFTPServerGUI_ConfigForm_Browse
        {
            get { return ResourceManager.GetString("TFTPServerGUI_ConfigForm_Browse", Culture); }
        }

        public static string TFTPServerGUI_ConfigForm_Binding
        {
            get { return ResourceManager.GetString("TFTPServerGUI_ConfigForm_Binding", Culture); }
        }

        public static string TFTPServerGUI_ConfigForm_AllAddresses
        {
            get { return ResourceManager.GetString("TFTPServerGUI_ConfigForm_AllAddresses", Culture); }
        }

        public static string TFTPServerGUI_ConfigForm_ShowInTray
        {
            get { return ResourceManager.GetString("TFTPServerGUI_ConfigForm_ShowInTray", Culture); }
        }

        public static string TFTPServerGUI_ConfigForm_Msg_RootFolderMissing
        {
            get { return ResourceManager.GetString("TFTPServerGUI_ConfigForm_Msg_RootFolderMissing", Culture); }
        }
    }
}
