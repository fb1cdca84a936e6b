// Stand-in for the ad server that the TFTP Server's banner is fetched from, which is not to be
// had here. A small HTTP server on 127.0.0.1 that the program reaches as its HTTP proxy
// (http_proxy=http://127.0.0.1:PORT): it answers an ad request (a path with /adserve/) with the
// banner JSON and serves the blank placeholder banner image that the JSON points at.
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace AdServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
            string imagePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "banner.png");
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Ad server stand-in listening on http://127.0.0.1:{0}/", port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(state => Serve(client, port, imagePath));
            }
        }

        private static void Serve(TcpClient client, int port, string imagePath)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine() ?? string.Empty;
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                Console.WriteLine(requestLine);
                string target = requestLine.Split(' ').Length > 1 ? requestLine.Split(' ')[1] : string.Empty;
                if (target.Contains("/adserve/"))
                {
                    Size size;
                    using (Image image = Image.FromFile(imagePath))
                    {
                        size = image.Size;
                    }
                    string json = string.Format(
                        "{{\"Status\":\"SUCCESS\",\"placements\":{{\"placement_1\":{{\"image_url\":\"http://127.0.0.1:{0}/banner.png\",\"width\":\"{1}\",\"height\":\"{2}\",\"redirect_url\":\"http://127.0.0.1:{0}/ad-landing\"}}}}}}",
                        port, size.Width, size.Height);
                    Respond(stream, "200 OK", "application/json", Encoding.UTF8.GetBytes(json));
                }
                else if (target.EndsWith("/banner.png"))
                {
                    Respond(stream, "200 OK", "image/png", File.ReadAllBytes(imagePath));
                }
                else
                {
                    Respond(stream, "404 Not Found", "text/plain", Encoding.ASCII.GetBytes("Not found"));
                }
            }
        }

        private static void Respond(Stream stream, string status, string contentType, byte[] body)
        {
            byte[] head = Encoding.ASCII.GetBytes(string.Format(
                "HTTP/1.1 {0}\r\nContent-Type: {1}\r\nContent-Length: {2}\r\nConnection: close\r\n\r\n", status, contentType, body.Length));
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
