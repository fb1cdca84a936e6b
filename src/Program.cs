/*
 * Entry point: turns on visual styles, then runs the main form's message loop until that form
 * closes.
 */
using System;
using System.Windows.Forms;

namespace TFTPServer.GUI
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on its UI thread for dialogs and the
        /// clipboard.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new TFTPServerForm());
        }
    }
}
