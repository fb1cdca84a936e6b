using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;

namespace TFTPServer.GUI.Utility
{
    public static class NetWorkUtility
    {
        private const int TFTP_PORT = 69;

        [DllImport("libc")]
        private static extern int readlink(string path, byte[] buffer, int size);

        /// <summary>
        /// Returns null when no socket listens on UDP port 69, else the name of the process that
        /// holds it, found through the socket's inode in /proc; an empty string when the owner
        /// cannot be read.
        /// </summary>
        public static string GetTFTPProcessName()
        {
            if (!IPGlobalProperties.GetIPGlobalProperties().GetActiveUdpListeners().Any(endPoint => endPoint.Port == TFTP_PORT))
            {
                return null;
            }
            var sockets = new HashSet<string>();
            foreach (string table in new[] { "/proc/net/udp", "/proc/net/udp6" }.Where(File.Exists))
            {
                // Each line after the header: sl local_address(hex address:hex port) ... inode (the tenth field).
                foreach (string line in File.ReadAllLines(table).Skip(1))
                {
                    string[] fields = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length > 9 && Convert.ToInt32(fields[1].Split(':')[1], 16) == TFTP_PORT)
                    {
                        sockets.Add("socket:[" + fields[9] + "]");
                    }
                }
            }
            if (!Directory.Exists("/proc"))
            {
                return string.Empty;
            }
            foreach (string processFolder in Directory.GetDirectories("/proc"))
            {
                int pid;
                if (!int.TryParse(Path.GetFileName(processFolder), out pid))
                {
                    continue;
                }
                try
                {
                    foreach (string descriptor in Directory.GetFiles(Path.Combine(processFolder, "fd")))
                    {
                        var target = new byte[256];
                        int length = readlink(descriptor, target, target.Length);
                        if (length > 0 && sockets.Contains(Encoding.ASCII.GetString(target, 0, length)))
                        {
                            return Process.GetProcessById(pid).ProcessName;
                        }
                    }
                }
                catch (Exception)
                {
                    // The process has ended, or its descriptors may not be read.
                }
            }
            return string.Empty;
        }
    }
}
