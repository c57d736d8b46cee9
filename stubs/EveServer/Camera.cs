// Stands in for the IP camera of the Eve scene: serves numbered JPEG frames over HTTP on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace EveServer
{
    public static class Camera
    {
        // Serves, at the port of the camera url, a new numbered frame for each request, on any path. While another
        // program holds the port, it tries again every half second.
        public static void Serve(string url)
        {
            HttpListener http = null;
            while (http == null) {
                try {
                    http = new HttpListener();
                    http.Prefixes.Add("http://127.0.0.1:" + new Uri(url).Port + "/");
                    http.Start();
                }
                catch (HttpListenerException) {
                    http = null;
                    Thread.Sleep(500);
                }
            }
            Program.Log("camera frames on " + url);
            for (int n = 1; ; n++) {
                HttpListenerContext context = http.GetContext();
                byte[] frame = Frame(n);
                context.Response.ContentType = "image/jpeg";
                context.Response.ContentLength64 = frame.Length;
                try {
                    context.Response.OutputStream.Write(frame, 0, frame.Length);
                    context.Response.Close();
                }
                catch (Exception) {
                    // The client went away.
                }
            }
        }

        // A grey 320x240 baseline JPEG whose comment is "frame <n>": every 8x8 block is the DC difference 0 (code 0)
        // then the end of block (code 0), so the scan is 1200 blocks of two 0 bits.
        private static byte[] Frame(int n)
        {
            byte[] text = Encoding.ASCII.GetBytes("frame " + n);
            List<byte> jpeg = new List<byte> { 0xFF, 0xD8, 0xFF, 0xFE, 0, (byte)(text.Length + 2) };
            jpeg.AddRange(text);
            jpeg.AddRange(new byte[] { 0xFF, 0xDB, 0, 67, 0 });
            for (int i = 0; i < 64; i++) {
                jpeg.Add(1);
            }
            jpeg.AddRange(new byte[] { 0xFF, 0xC0, 0, 11, 8, 0, 240, 1, 64, 1, 1, 0x11, 0 });
            for (int table = 0; table < 2; table++) {
                jpeg.AddRange(new byte[] { 0xFF, 0xC4, 0, 20, (byte)(table << 4), 1 });
                jpeg.AddRange(new byte[16]);
            }
            jpeg.AddRange(new byte[] { 0xFF, 0xDA, 0, 8, 1, 1, 0, 0, 63, 0 });
            jpeg.AddRange(new byte[300]);
            jpeg.AddRange(new byte[] { 0xFF, 0xD9 });
            return jpeg.ToArray();
        }
    }
}
