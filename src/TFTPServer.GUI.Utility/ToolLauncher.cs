using System.Diagnostics;
using System.IO;
using ValteMex.BrowserLib;

namespace TFTPServer.GUI.Utility
{
    public static class ToolLauncher
    {
        /// <summary>
        /// Starts the sibling tool when it is installed in the TFTP Server's own folder, else opens
        /// its product page.
        /// </summary>
        public static void LaunchTool(string exeName, string productPageUrl)
        {
            string toolPath = Path.Combine(Path.GetDirectoryName(typeof(ToolLauncher).Assembly.Location), exeName);
            if (File.Exists(toolPath))
            {
                Process.Start(toolPath);
            }
            else
            {
                Browser.Current.Browse(productPageUrl);
            }
        }
    }
}
