using System.IO;
using ValteMex.BrowserLib;

namespace TFTPServer.GUI
{
    public static class Help
    {
        /// <summary>
        /// Opens the local help page beside the program at the given topic.
        /// </summary>
        public static void DisplayTopic(string topic)
        {
            string helpPage = Path.Combine(Path.GetDirectoryName(typeof(Help).Assembly.Location), "help", "TFTPServer-en.htm");
            Browser.Current.Browse(new System.Uri(helpPage).AbsoluteUri + "#" + topic);
        }
    }
}
