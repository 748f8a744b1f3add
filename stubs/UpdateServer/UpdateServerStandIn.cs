// Stand-in for the firmware update server, which is the maker's and cannot be had: a small HTTP
// server on 127.0.0.1 that serves the two firmware endpoints from the firmware files (.bin) in a
// folder. When it starts it reads each file's header (target and version) and MD5; it answers
// with the newest file of each target: its version, MD5, download address and a description,
// and serves the file itself with its Content-Length. Point the program at it with the setting
// QUADEREX_UPDATE_SERVER (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace QuadeRex.Stubs
{
    public class UpdateServerStandIn : IDisposable
    {
        public const string DONGLE_PATH = "/api/Ota/getDongleOta";
        public const string HEADSET_PATH = "/api/Ota/getProOta";

        private class Firmware
        {
            public string Name;
            public byte Target;
            public byte[] Version;
            public string MD5;
        }

        private readonly string folder;
        private readonly HttpListener listener = new HttpListener();
        private readonly List<Firmware> firmwares = new List<Firmware>();

        public string BaseUrl { get; }

        public UpdateServerStandIn(string folder, int port)
        {
            this.folder = folder;
            foreach (string path in Directory.GetFiles(folder, "*.bin"))
            {
                byte[] file = File.ReadAllBytes(path);
                // header: "QRFW", target (1 dongle, 2 headset), 4-byte version
                if (file.Length > 9 && Encoding.ASCII.GetString(file, 0, 4) == "QRFW")
                {
                    firmwares.Add(new Firmware
                    {
                        Name = Path.GetFileName(path),
                        Target = file[4],
                        Version = file[5..9],
                        MD5 = Convert.ToHexString(MD5.HashData(file)),
                    });
                }
            }

            BaseUrl = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e) when (e is HttpListenerException || e is IOException)
                {
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            byte[] body;
            if (path == DONGLE_PATH || path == HEADSET_PATH)
            {
                byte target = (byte)(path == DONGLE_PATH ? 1 : 2);
                Firmware newest = firmwares.Where(f => f.Target == target)
                    .OrderByDescending(f => new Version(string.Join(".", f.Version))).FirstOrDefault();
                if (newest == null)
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                string versionName = string.Join(".", newest.Version);
                body = JsonSerializer.SerializeToUtf8Bytes(new Dictionary<string, string>
                {
                    ["versionName"] = versionName,
                    ["content"] = "Firmware " + versionName,
                    ["url"] = BaseUrl + "/files/" + Uri.EscapeDataString(newest.Name),
                    ["md5"] = newest.MD5,
                });
                context.Response.ContentType = "application/json";
            }
            else if (path.StartsWith("/files/") && firmwares.Any(f => f.Name == Uri.UnescapeDataString(path.Substring(7))))
            {
                body = File.ReadAllBytes(Path.Combine(folder, Uri.UnescapeDataString(path.Substring(7))));
                context.Response.ContentType = "application/octet-stream";
            }
            else
            {
                context.Response.StatusCode = 404;
                return;
            }
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
