/*
 * Checks that the running service refuses a missing file with TFTP error 1, and a relative path
 * climbing above the root or an absolute path with error 2. It then checks that a valid file is
 * still served afterwards and that the first two refusals reach the log.
 */
using System.IO;
using System.Linq;
using TFTPServerRemoteObject;
using Xunit;

namespace TFTPServer.Tests
{
    public class ServiceTests : TestBase
    {
        [Fact]
        public void MissingFileAndNameOutsideTheRootGetErrorsAndServingGoesOn()
        {
            File.WriteAllText(Path.Combine(Root, "ok.txt"), "still serving");
            Assert.True(Instance.Start());
            int error;

            // Each refused read returns null and leaves the ERROR packet's code in error.
            Assert.Null(TftpClient.Get("missing.bin", out error));
            Assert.Equal(1, error);
            Assert.Null(TftpClient.Get("../outside.txt", out error));
            Assert.Equal(2, error);
            Assert.Null(TftpClient.Get("/etc/hostname", out error));
            Assert.Equal(2, error);
            Assert.Equal("still serving", System.Text.Encoding.ASCII.GetString(TftpClient.Get("ok.txt", out error)));

            string[] log = Instance.GetLogItems(true).Select(item => item.ToString()).ToArray();
            Assert.Contains(log, line => line.Contains("File not found: 'missing.bin'"));
            Assert.Contains(log, line => line.Contains("Access violation: '../outside.txt'"));
        }
    }
}
