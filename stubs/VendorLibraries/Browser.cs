// Stand-in for the vendor's ValteMex.BrowserLib library, which is not to be had: hands a URL to
// the desktop's opener.
using System;
using System.Diagnostics;

namespace ValteMex.BrowserLib
{
    public class Browser
    {
        private static readonly Browser mCurrent = new Browser();

        public static Browser Current
        {
            get { return mCurrent; }
        }

        /// <summary>
        /// Mono never reaches a URL handler through Process.Start(url), so on Unix the URL goes to
        /// xdg-open, with the backslashes of a local file's path turned into slashes.
        /// </summary>
        public void Browse(string url)
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix)
            {
                Process.Start(url);
                return;
            }
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                url = url.Replace('\\', '/');
            }
            Process.Start(new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false });
        }
    }
}
