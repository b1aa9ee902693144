// Stand-in for the game's cloud-save server: answers on 127.0.0.1 the timestamp, download and upload requests
// that FootbalTycoon.Network.Commands send, keeping each user's last upload in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace CloudSave
{
    /// <summary>
    /// GET /timestamp?token=T gives {"STATUS","TIMESTAMP"} ("ERR" when T has no save); GET /download?token=T gives
    /// {"MSG": Base64 of the save, "TIMESTAMP"} (404 when T has no save); POST /upload?timestamp=S&amp;token=T with
    /// form field "data" stores the save under a new timestamp and answers it as {"MSG","TIMESTAMP"}.
    /// </summary>
    public sealed class CloudSaveServer : IDisposable
    {
        private sealed class Save
        {
            public string Data;
            public long TimeStamp;
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, Save> _saves = new Dictionary<string, Save>();
        private long _lastTimeStamp;

        /// <summary>
        /// Port 0 takes a free port.
        /// </summary>
        public CloudSaveServer(int port)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint) probe.LocalEndpoint).Port;
                probe.Stop();
            }

            Port = port;
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public int Port { get; private set; }

        public string Address
        {
            get { return "http://127.0.0.1:" + Port; }
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(Listen);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                lock (_saves)
                {
                    Answer(context.Request, context.Response);
                }
            }
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string token = request.QueryString["token"] ?? string.Empty;
            Save save;
            _saves.TryGetValue(token, out save);
            string body = null;

            switch (request.Url.AbsolutePath.Trim('/'))
            {
                case "timestamp":
                    body = save == null
                        ? "{\"STATUS\":\"ERR\",\"TIMESTAMP\":0}"
                        : "{\"STATUS\":\"OK\",\"TIMESTAMP\":" + save.TimeStamp + "}";
                    break;

                case "download":
                    if (save != null)
                    {
                        body = "{\"MSG\":\"" + Convert.ToBase64String(Encoding.UTF8.GetBytes(save.Data)) + "\",\"TIMESTAMP\":" + save.TimeStamp + "}";
                    }
                    break;

                case "upload":
                    string form;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    {
                        form = reader.ReadToEnd();
                    }

                    string data = HttpUtility.ParseQueryString(form)["data"];
                    if (data != null)
                    {
                        _lastTimeStamp = Math.Max(DateTimeOffset.UtcNow.ToUnixTimeSeconds(), _lastTimeStamp + 1);
                        _saves[token] = new Save { Data = data, TimeStamp = _lastTimeStamp };
                        body = "{\"MSG\":\"OK\",\"TIMESTAMP\":" + _lastTimeStamp + "}";
                    }
                    break;
            }

            response.StatusCode = body == null ? 404 : 200;
            byte[] bytes = Encoding.UTF8.GetBytes(body ?? "{\"STATUS\":\"ERR\"}");
            response.ContentType = "application/json";
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
