/*
 * Shared test scaffolding. A base class gives each test a fresh temporary root saved as the
 * settings, and on disposal ends its forms' polling threads, stops the service and deletes the
 * folder. Helpers pump UI messages, answer modal dialogs from a timer, and reach private form
 * members by reflection. A minimal loopback TFTP client reads and writes files. Tests run one at a
 * time because they share the saved settings and port 69.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DataStorage;
using TFTPServer.GUI;
using TFTPServerRemoteObject;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TFTPServer.Tests
{
    /// <summary>
    /// Each test gets its own root folder, saved as the settings, and leaves the service stopped
    /// and its forms closed.
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits without dashes, so no two tests share a folder.
        /// </summary>
        protected readonly string Root = Path.Combine(Path.GetTempPath(), "tftp-test-" + Guid.NewGuid().ToString("N"));
        private readonly List<Form> mForms = new List<Form>();

        protected TestBase()
        {
            Directory.CreateDirectory(Root);
            // The settings are saved before the test starts anything, so whatever it starts later
            // finds this root.
            new TFTPSettings { RootDir = Root, UsedNIC = string.Empty, ShowInTaskTray = true }.SaveSettings();
        }

        public void Dispose()
        {
            // As closing does, the quit event ends each form's polling thread.
            mForms.ForEach(form => { Field<ManualResetEvent>(form, "_quitEvent").Set(); form.Dispose(); });
            Instance.Stop();
            // The recursive delete removes every file the test wrote.
            Directory.Delete(Root, true);
        }

        protected TFTPServerForm OpenForm()
        {
            var form = new TFTPServerForm();
            // Kept so Dispose can signal and dispose the form.
            mForms.Add(form);
            form.Show();
            WaitFor(() => form.Visible);
            return form;
        }

        /// <summary>
        /// Pumps the UI thread's messages until the condition holds or five seconds pass.
        /// </summary>
        protected static bool WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > 5000)
                {
                    return false;
                }
                // DoEvents runs pending handlers and Windows Forms timers on this thread; without
                // it, a condition that changes in a UI event would never become true.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Runs the action and answers, in turn, each modal dialog that opens meanwhile; returns
        /// the dialogs' captions.
        /// </summary>
        protected static List<string> AnswerDialogs(Action action, params Action<Form>[] answers)
        {
            var seen = new List<Form>();
            // A Windows Forms timer ticks on the UI thread only while messages are pumped, such as
            // inside a dialog's ShowDialog loop or WaitFor. The action must therefore pump
            // messages.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // LastOrDefault takes the most recently opened visible modal form.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal && form.Visible);
                // Each dialog is answered once, in order; surplus dialogs stay open. With two
                // answers and three dialogs, the third is never answered.
                if (dialog != null && !seen.Contains(dialog) && seen.Count < answers.Length)
                {
                    seen.Add(dialog);
                    // BeginInvoke runs the answer after this tick returns; setting DialogResult on
                    // a modal form closes it.
                    dialog.BeginInvoke(answers[seen.Count - 1], dialog);
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return seen.Select(dialog => dialog.Text).ToList();
        }

        protected static Action<Form> Answer(DialogResult result)
        {
            return dialog => dialog.DialogResult = result;
        }

        protected static T Field<T>(object target, string name)
        {
            // Looks up a non-public field on the runtime type; a wrong name makes GetField return
            // null, which then throws.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(target);
        }

        protected static object Call(object target, string name, params object[] args)
        {
            // Exceptions from the invoked method arrive wrapped in TargetInvocationException.
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        protected static void Click(Form form, string menuItem)
        {
            Field<ToolStripMenuItem>(form, menuItem).PerformClick();
        }

        protected static void PressKey(Form form, Keys keys)
        {
            // Calls the key handler directly, whatever control has focus.
            Call(form, "TFTPServer_KeyDown", form, new KeyEventArgs(keys));
        }

        protected static string[] StatusBar(Form form)
        {
            return ((StatusStrip)form.Controls["statusBar"]).Items.Cast<ToolStripItem>().Select(item => item.Text).ToArray();
        }

        protected static string[] LogLines(Form form)
        {
            // Cast<string> throws if an item is not a string.
            return ((ListBox)form.Controls["lstLogMsg"]).Items.Cast<string>().ToArray();
        }
    }

    /// <summary>
    /// A plain TFTP client after RFC 1350, in octet mode, against port 69 on this machine.
    /// </summary>
    internal static class TftpClient
    {
        public static byte[] Get(string fileName, out int errorCode)
        {
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // A silent server makes Receive throw a SocketException after five seconds.
                udp.Client.ReceiveTimeout = 5000;
                // Opcode 1 is a read request. The server answers from another port, which Receive
                // stores in server.
                Send(udp, new IPEndPoint(IPAddress.Loopback, 69), Request(1, fileName));
                var content = new MemoryStream();
                while (true)
                {
                    var server = new IPEndPoint(IPAddress.Any, 0);
                    byte[] packet = udp.Receive(ref server);
                    // Byte 1 is the opcode's low byte: 5 means ERROR, whose code's low byte is
                    // byte 3. Otherwise it is DATA, with the block number in bytes 2 and 3.
                    errorCode = packet[1] == 5 ? packet[3] : 0;
                    if (packet[1] == 5)
                    {
                        return null;
                    }
                    content.Write(packet, 4, packet.Length - 4);
                    // Opcode 4 is ACK, echoing the block number back to the port the data came
                    // from.
                    Send(udp, server, new byte[] { 0, 4, packet[2], packet[3] });
                    // 516 is the 4-byte header plus 512 data bytes. A 1024-byte file ends with a
                    // header-only third packet.
                    if (packet.Length < 516)
                    {
                        return content.ToArray();
                    }
                }
            }
        }

        public static void Put(string fileName, byte[] content)
        {
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                udp.Client.ReceiveTimeout = 5000;
                var server = new IPEndPoint(IPAddress.Loopback, 69);
                // Opcode 2 is a write request; the server acknowledges with block 0 from its
                // transfer port.
                Send(udp, server, Request(2, fileName));
                for (int block = 0; ; block++)
                {
                    byte[] ack = udp.Receive(ref server);
                    Assert.Equal(new byte[] { 0, 4, (byte)(block >> 8), (byte)block }, ack);
                    // Ends once the acknowledged block covers the content. For 1000 bytes: block 1
                    // holds 512, block 2 holds 488, and ack 2 gives 1024 > 1000. For 512 bytes, an
                    // empty block 2 is still sent.
                    if (block * 512 > content.Length)
                    {
                        return;
                    }
                    int length = Math.Min(512, content.Length - block * 512);
                    // The block number is written as two bytes, high then low.
                    byte[] data = new byte[] { 0, 3, (byte)((block + 1) >> 8), (byte)(block + 1) }.Concat(content.Skip(block * 512).Take(length)).ToArray();
                    Send(udp, server, data);
                }
            }
        }

        private static byte[] Request(int opcode, string fileName)
        {
            // Opcode, file name, NUL, mode "octet", NUL, in ASCII.
            return new byte[] { 0, (byte)opcode }.Concat(System.Text.Encoding.ASCII.GetBytes(fileName + "\0octet\0")).ToArray();
        }

        private static void Send(UdpClient udp, IPEndPoint peer, byte[] packet)
        {
            udp.Send(packet, packet.Length, peer);
        }
    }
}
