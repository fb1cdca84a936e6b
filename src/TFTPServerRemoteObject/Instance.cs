using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using DataStorage;

namespace TFTPServerRemoteObject
{
    /// <summary>
    /// The TFTP service as the main form drives it. It runs inside the program's process, on
    /// background threads, and gathers its log lines until the form fetches them.
    /// </summary>
    public static class Instance
    {
        private static readonly object mLock = new object();
        private static readonly List<LogInfo> mLogItems = new List<LogInfo>();
        private static TFTPServerEngine mServer;

        public static bool Started
        {
            get { lock (mLock) { return mServer != null; } }
        }

        /// <summary>
        /// Binds UDP port 69 on the saved binding, or on all addresses when it names none. A bind
        /// that fails is logged and returns false.
        /// </summary>
        public static bool Start()
        {
            lock (mLock)
            {
                if (mServer != null)
                {
                    return true;
                }
                var settings = new TFTPSettings();
                settings.LoadSettings();
                IPAddress address = string.IsNullOrEmpty(settings.UsedNIC) ? IPAddress.Any : IPAddress.Parse(settings.UsedNIC);
                try
                {
                    mServer = new TFTPServerEngine(address);
                }
                catch (SocketException ex)
                {
                    AddLogItem(string.Format("Cannot bind UDP port {0} on {1}: {2}", TFTPServerEngine.TFTP_PORT, address, ex.Message));
                    return false;
                }
                AddLogItem(string.Format("Listening on {0}:{1}", address, TFTPServerEngine.TFTP_PORT));
                return true;
            }
        }

        public static bool Stop()
        {
            lock (mLock)
            {
                if (mServer != null)
                {
                    mServer.Close();
                    mServer = null;
                }
                return true;
            }
        }

        /// <summary>
        /// Hands over the lines gathered since the last call that cleared them.
        /// </summary>
        public static LogInfo[] GetLogItems(bool clear)
        {
            lock (mLogItems)
            {
                LogInfo[] items = mLogItems.ToArray();
                if (clear)
                {
                    mLogItems.Clear();
                }
                return items;
            }
        }

        internal static void AddLogItem(string text)
        {
            lock (mLogItems)
            {
                mLogItems.Add(new LogInfo(DateTime.Now, text));
            }
        }
    }
}
