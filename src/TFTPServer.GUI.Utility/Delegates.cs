/*
 * Delegate shapes for a single log message, a batch of LogInfo lines, and a call without
 * arguments.
 */
using TFTPServerRemoteObject;

namespace TFTPServer.GUI.Utility
{
    public delegate void AddLogItemHandler(string message);

    public delegate void VoidMethodDelegate();

    public delegate void AddLogItemsDelegate(LogInfo[] messages);
}
