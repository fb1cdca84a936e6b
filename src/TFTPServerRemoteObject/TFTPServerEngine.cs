/*
 * Serves TFTP read and write requests. A background thread receives requests on the port 69 socket
 * and checks the opcode, mode and path. It then opens the file and hands the transfer to a new
 * thread that has its own socket on a port the system picks. SendFile and ReceiveFile run
 * lock-step, with one block in flight, through Exchange, which resends after a timeout. Close sets
 * mClosed and closes every socket, which makes blocked Receive calls throw so the threads end.
 * mClosed keeps those shutdown errors out of the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DataStorage;

namespace TFTPServerRemoteObject
{
    /// <summary>
    /// A TFTP server after RFC 1350. Requests arrive on port 69; each transfer runs on its own
    /// thread and port. Bytes go as they are stored, in octet and netascii mode alike.
    /// </summary>
    internal class TFTPServerEngine
    {
        /// <summary>
        /// Instance also reads this value for its log texts.
        /// </summary>
        public const int TFTP_PORT = 69;

        /// <summary>
        /// A DATA packet carries up to this many bytes after its 4-byte header.
        /// </summary>
        private const int BLOCK_SIZE = 512;
        /// <summary>
        /// How long each Receive on a transfer socket waits, in milliseconds.
        /// </summary>
        private const int TIMEOUT_MS = 1000;
        /// <summary>
        /// Counts resends after the first send, so a packet goes out at most six times before the
        /// transfer is dropped.
        /// </summary>
        private const int MAX_RESENDS = 5;

        /// <summary>
        /// Opcodes, sent big-endian in the first two bytes of each packet.
        /// </summary>
        private const int OP_RRQ = 1;
        private const int OP_WRQ = 2;
        private const int OP_DATA = 3;
        private const int OP_ACK = 4;
        private const int OP_ERROR = 5;

        /// <summary>
        /// Error codes, carried in bytes 2 and 3 of an ERROR packet.
        /// </summary>
        private const int ERR_FILE_NOT_FOUND = 1;
        private const int ERR_ACCESS_VIOLATION = 2;
        private const int ERR_ILLEGAL_OPERATION = 4;
        private const int ERR_UNKNOWN_TID = 5;

        /// <summary>
        /// Transfer sockets bind to this same address, on a port the system picks.
        /// </summary>
        private readonly IPAddress mAddress;
        private readonly UdpClient mListener;
        /// <summary>
        /// Open transfer sockets, so that Close can reach them; every access locks the list itself.
        /// </summary>
        private readonly List<UdpClient> mTransfers = new List<UdpClient>();
        /// <summary>
        /// Volatile so that the listener and transfer threads see the flag Close sets without
        /// taking a lock.
        /// </summary>
        private volatile bool mClosed;

        public TFTPServerEngine(IPAddress address)
        {
            mAddress = address;
            // The bind throws SocketException when the port is taken, and Instance.Start catches
            // it; the thread starts only after a successful bind.
            mListener = new UdpClient(new IPEndPoint(address, TFTP_PORT));
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Close()
        {
            // Set before the sockets close, so that the exceptions this causes in blocked Receive
            // calls are treated as shutdown and not logged.
            mClosed = true;
            mListener.Close();
            lock (mTransfers)
            {
                // Closing each socket ends its thread, whose finally block then removes it from
                // this list.
                mTransfers.ForEach(transfer => transfer.Close());
            }
        }

        private void Listen()
        {
            while (!mClosed)
            {
                var peer = new IPEndPoint(IPAddress.Any, 0);
                try
                {
                    // Any failure of a single request, such as a path with invalid characters, is
                    // logged here and the loop goes on; only Close ends it.
                    HandleRequest(mListener.Receive(ref peer), peer);
                }
                catch (Exception ex)
                {
                    if (!mClosed)
                    {
                        Instance.AddLogItem("Request from " + peer + " failed: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The root folder is read from the saved settings for each request, so a folder saved
        /// while the service runs is used for the next transfer.
        /// </summary>
        private void HandleRequest(byte[] packet, IPEndPoint peer)
        {
            // A packet shorter than two bytes gets opcode 0, which is refused below. Bytes 00 01
            // mean a read request.
            int opcode = packet.Length >= 2 ? ReadUInt16(packet, 0) : 0;
            // The body is the file name, a zero byte, the mode and another zero byte.
            // "a.bin\0octet\0" splits into "a.bin", "octet" and "", three fields.
            string[] fields = Encoding.ASCII.GetString(packet, 2, Math.Max(packet.Length - 2, 0)).Split('\0');
            // A request without the final zero byte has only two fields, so its mode is empty and
            // it is refused. The mode compares case-insensitively.
            string mode = fields.Length > 2 ? fields[1].ToLowerInvariant() : string.Empty;
            if ((opcode != OP_RRQ && opcode != OP_WRQ) || (mode != "octet" && mode != "netascii"))
            {
                Instance.AddLogItem(string.Format("Illegal TFTP operation {0} from {1}", opcode, peer));
                // Error replies to a refused request go out from the port 69 socket, because no
                // transfer socket exists yet.
                SendError(mListener, peer, ERR_ILLEGAL_OPERATION, "Illegal TFTP operation");
                return;
            }
            bool read = opcode == OP_RRQ;
            string fileName = fields[0];
            Instance.AddLogItem(string.Format("{0} request for '{1}' from {2} ({3})", read ? "Read" : "Write", fileName, peer, mode));

            var settings = new TFTPSettings();
            settings.LoadSettings();
            // The root is made to end with exactly one separator. Without that, the prefix test
            // would accept a sibling: root /srv/tftp would accept /srv/tftp-old/x.
            string root = Path.GetFullPath(settings.RootDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Combine returns fileName alone when it is rooted, and GetFullPath resolves "..".
            // With root /srv/tftp/, "a/../../etc/x" becomes /etc/x and fails the prefix test.
            string path = Path.GetFullPath(Path.Combine(root, fileName));
            if (!path.StartsWith(root, StringComparison.Ordinal))
            {
                Instance.AddLogItem(string.Format("Access violation: '{0}' from {1} is outside the root folder", fileName, peer));
                SendError(mListener, peer, ERR_ACCESS_VIOLATION, "Access violation");
                return;
            }
            // A write request to a missing file goes on, and File.Create makes the file.
            if (read && !File.Exists(path))
            {
                Instance.AddLogItem(string.Format("File not found: '{0}' requested by {1}", fileName, peer));
                SendError(mListener, peer, ERR_FILE_NOT_FOUND, "File not found");
                return;
            }
            FileStream stream;
            try
            {
                // A write request creates the file or empties an existing one before any data
                // arrives.
                stream = read ? File.OpenRead(path) : File.Create(path);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // Only I/O and permission failures get an access-violation reply; other exceptions
                // reach Listen's handler, which only logs them.
                Instance.AddLogItem(string.Format("Cannot open '{0}' for {1}: {2}", fileName, peer, ex.Message));
                SendError(mListener, peer, ERR_ACCESS_VIOLATION, "Access violation");
                return;
            }

            // The new port becomes this transfer's ID for the client, and the port 69 socket stays
            // free for new requests.
            var transfer = new UdpClient(new IPEndPoint(mAddress, 0));
            // When no packet arrives in time, Receive throws SocketException, which Exchange takes
            // as its cue to resend.
            transfer.Client.ReceiveTimeout = TIMEOUT_MS;
            // Registered before the thread starts, so a Close that comes in between still closes
            // this socket.
            lock (mTransfers)
            {
                mTransfers.Add(transfer);
            }
            // The thread owns the stream and the socket, and its finally block releases both
            // whatever happens.
            new Thread(() =>
            {
                try
                {
                    if (read)
                    {
                        SendFile(transfer, peer, stream, fileName);
                    }
                    else
                    {
                        ReceiveFile(transfer, peer, stream, fileName);
                    }
                }
                catch (Exception ex)
                {
                    if (!mClosed)
                    {
                        Instance.AddLogItem(string.Format("Transfer of '{0}' with {1} failed: {2}", fileName, peer, ex.Message));
                    }
                }
                finally
                {
                    // The stream closes first so the file is complete, and the socket leaves the
                    // list before it closes.
                    stream.Close();
                    lock (mTransfers)
                    {
                        mTransfers.Remove(transfer);
                    }
                    transfer.Close();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Sends 512-byte blocks until a shorter one, which is empty when the size is an exact
        /// multiple of 512.
        /// </summary>
        private void SendFile(UdpClient transfer, IPEndPoint peer, FileStream stream, string fileName)
        {
            // One buffer is reused for every block: a 4-byte header followed by up to 512 data
            // bytes.
            var packet = new byte[4 + BLOCK_SIZE];
            // Incremented before the first send, so data starts at block 1; as a ushort it wraps
            // to 0 after 65535.
            ushort block = 0;
            long total = 0;
            int count;
            do
            {
                block++;
                count = 0;
                int read;
                // Read may return fewer bytes than asked for, so this loops until the block is
                // full or the file ends; count drops below 512 only at the end of the file.
                while (count < BLOCK_SIZE && (read = stream.Read(packet, 4 + count, BLOCK_SIZE - count)) > 0)
                {
                    count += read;
                }
                WriteHeader(packet, OP_DATA, block);
                // Null means the peer sent an error, the resends ran out or the service stopped;
                // the transfer then ends without its success log.
                if (Exchange(transfer, peer, packet, 4 + count, OP_ACK, block, fileName) == null)
                {
                    return;
                }
                // Counts only bytes whose block was acknowledged.
                total += count;
            }
            while (count == BLOCK_SIZE);
            Instance.AddLogItem(string.Format("Sent '{0}' to {1}: {2} bytes", fileName, peer, total));
        }

        /// <summary>
        /// Acknowledges each block after writing it; a block shorter than 512 bytes ends the file.
        /// </summary>
        private void ReceiveFile(UdpClient transfer, IPEndPoint peer, FileStream stream, string fileName)
        {
            // One 4-byte ACK buffer is reused for every block.
            var ack = new byte[4];
            ushort block = 0;
            long total = 0;
            while (true)
            {
                // The first pass sends ACK 0, which accepts the write request; each later pass
                // acknowledges the block just written and waits for the next one.
                WriteHeader(ack, OP_ACK, block);
                // A repeated DATA packet for an older block does not match, so Exchange ignores it
                // and resends this ACK after the timeout.
                byte[] data = Exchange(transfer, peer, ack, ack.Length, OP_DATA, (ushort)(block + 1), fileName);
                if (data == null)
                {
                    return;
                }
                block++;
                // The 4-byte header is skipped; the data starts at offset 4.
                stream.Write(data, 4, data.Length - 4);
                total += data.Length - 4;
                if (data.Length - 4 < BLOCK_SIZE)
                {
                    break;
                }
            }
            // The last block is acknowledged once, without waiting for an answer, because no
            // further DATA is expected.
            WriteHeader(ack, OP_ACK, block);
            transfer.Send(ack, ack.Length, peer);
            Instance.AddLogItem(string.Format("Received '{0}' from {1}: {2} bytes", fileName, peer, total));
        }

        /// <summary>
        /// Sends the packet and waits for the expected answer, resending it when none comes in
        /// time. Returns null when the peer sends an error, the resends run out or the service
        /// stops. A packet from another port gets an unknown-transfer-ID error.
        /// </summary>
        private byte[] Exchange(UdpClient transfer, IPEndPoint peer, byte[] packet, int length, int opcode, ushort block, string fileName)
        {
            // The loop also stops between sends once Close has set mClosed.
            for (int send = 0; send <= MAX_RESENDS && !mClosed; send++)
            {
                transfer.Send(packet, length, peer);
                while (true)
                {
                    var sender = new IPEndPoint(IPAddress.Any, 0);
                    byte[] answer;
                    try
                    {
                        // A timeout throws SocketException, which leaves the inner loop and leads
                        // to the next send.
                        answer = transfer.Receive(ref sender);
                    }
                    catch (SocketException)
                    {
                        break;
                    }
                    // Both address and port must match. A stray packet gets an error but neither
                    // ends the transfer nor uses up a resend.
                    if (!sender.Equals(peer))
                    {
                        Instance.AddLogItem(string.Format("Unknown transfer ID: packet from {0} during the transfer of '{1}'", sender, fileName));
                        SendError(transfer, sender, ERR_UNKNOWN_TID, "Unknown transfer ID");
                        continue;
                    }
                    // The expected ACK or DATA with the matching block number; other packets from
                    // the peer are ignored and the wait continues.
                    if (answer.Length >= 4 && ReadUInt16(answer, 0) == opcode && ReadUInt16(answer, 2) == block)
                    {
                        return answer;
                    }
                    // An ERROR packet from the peer ends the transfer at once, without a resend.
                    if (answer.Length >= 2 && ReadUInt16(answer, 0) == OP_ERROR)
                    {
                        Instance.AddLogItem(string.Format("Transfer of '{0}' ended by {1} with an error", fileName, peer));
                        return null;
                    }
                }
            }
            if (!mClosed)
            {
                Instance.AddLogItem(string.Format("Transfer of '{0}' with {1} dropped: no answer", fileName, peer));
            }
            return null;
        }

        /// <summary>
        /// The packet has opcode 5, the code, the ASCII message and a trailing zero byte, which is
        /// left zero from the allocation. "File not found" gives 4 + 14 + 1 = 19 bytes.
        /// </summary>
        private static void SendError(UdpClient socket, IPEndPoint peer, int code, string message)
        {
            byte[] text = Encoding.ASCII.GetBytes(message);
            var packet = new byte[4 + text.Length + 1];
            WriteHeader(packet, OP_ERROR, (ushort)code);
            text.CopyTo(packet, 4);
            socket.Send(packet, packet.Length, peer);
        }

        /// <summary>
        /// Both values are written big-endian: block 258 becomes the bytes 01 02.
        /// </summary>
        private static void WriteHeader(byte[] packet, int opcode, ushort number)
        {
            packet[0] = (byte)(opcode >> 8);
            packet[1] = (byte)opcode;
            packet[2] = (byte)(number >> 8);
            packet[3] = (byte)number;
        }

        /// <summary>
        /// Reads two bytes big-endian; the caller must make sure offset + 1 lies inside the array.
        /// </summary>
        private static int ReadUInt16(byte[] packet, int offset)
        {
            return (packet[offset] << 8) | packet[offset + 1];
        }
    }
}
