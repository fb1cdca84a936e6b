/*
 * Fixed English texts for the service status and for the warning shown when another process
 * already holds UDP port 69.
 */
namespace TFTPServer.GUI.Utility
{
    public static class Constants
    {
        public const string TFTP_STATUS_ON = "TFTP Server is ON";
        public const string TFTP_STATUS_OFF = "TFTP Server is OFF";
        public const string TFTP_IS_BUSY_TITLE = "TFTP port is busy";
        /// <summary>
        /// The {0} placeholder takes the name of the process that holds the port.
        /// </summary>
        public const string TFTP_IS_BUSY_BODY = "UDP port 69 is already in use by {0}. Stop that program before you start the TFTP service.";
    }
}
