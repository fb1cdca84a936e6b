using System;
using System.IO;
using System.Xml.Linq;

namespace DataStorage
{
    /// <summary>
    /// The settings of the TFTP Server, kept in one XML file in the user's application data
    /// folder. The configure dialog saves them and the service reads the same file.
    /// </summary>
    public class TFTPSettings
    {
        public TFTPSettings()
        {
            RootDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "TFTP-Root");
            UsedNIC = string.Empty;
            ShowInTaskTray = true;
            SelectedLanguage = string.Empty;
        }

        public string RootDir { get; set; }

        /// <summary>
        /// The address the service binds to; empty for all addresses.
        /// </summary>
        public string UsedNIC { get; set; }

        public bool ShowInTaskTray { get; set; }

        public string SelectedLanguage { get; set; }

        private static string SettingsFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TFTPServer", "TFTPSettings.xml"); }
        }

        /// <summary>
        /// Without a saved file the defaults stay, and the default root folder is created.
        /// </summary>
        public void LoadSettings()
        {
            if (!File.Exists(SettingsFile))
            {
                Directory.CreateDirectory(RootDir);
                return;
            }
            XElement settings = XDocument.Load(SettingsFile).Root;
            RootDir = (string)settings.Element("RootDir") ?? RootDir;
            UsedNIC = (string)settings.Element("UsedNIC") ?? UsedNIC;
            ShowInTaskTray = (bool?)settings.Element("ShowInTaskTray") ?? ShowInTaskTray;
            SelectedLanguage = (string)settings.Element("SelectedLanguage") ?? SelectedLanguage;
        }

        public void SaveSettings()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            new XDocument(new XElement("TFTPSettings",
                new XElement("RootDir", RootDir),
                new XElement("UsedNIC", UsedNIC),
                new XElement("ShowInTaskTray", ShowInTaskTray),
                new XElement("SelectedLanguage", SelectedLanguage))).Save(SettingsFile);
        }
    }
}
