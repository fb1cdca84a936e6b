/*
 * Holds one timestamped line of the service log; both values are set once in the constructor.
 */
using System;

namespace TFTPServerRemoteObject
{
    /// <summary>
    /// One line of the service's log.
    /// </summary>
    public class LogInfo
    {
        public LogInfo(DateTime time, string text)
        {
            Time = time;
            Text = text;
        }

        public DateTime Time { get; private set; }

        public string Text { get; private set; }

        /// <summary>
        /// Local 24-hour time to the second, then two spaces, then the text.
        /// </summary>
        public override string ToString()
        {
            return Time.ToString("yyyy-MM-dd HH:mm:ss") + "  " + Text;
        }
    }
}
