// Stand-in for the vendor's cloud platform, which can't be had: a small HTTP server on
// 127.0.0.1 serving what the cloud dialog and the version check call, from a folder:
//   <folder>/<device code>/<project>/<file>   the device's projects and files
//   <folder>/ver_analyse.json                  the version file
// POST /file/checkMacId, /file/projectList, /file/fileList, /file/delete (form bodies, JSON
// replies with a "code"), GET or HEAD /dl/<id> (the file's bytes) and GET /ver_analyse.json.
// Start: mono CloudServer.exe <folder> [port]   (port 9526 by default)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace CloudServer
{
    public class Server : IDisposable
    {
        private readonly string _root;
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        private readonly Thread _thread;

        public int Port { get; }
        public string BaseUrl => $"http://127.0.0.1:{Port}/";

        public Server(string root, int port)
        {
            _root = Path.GetFullPath(root);
            Port = port;
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public static void Main(string[] args)
        {
            using (var server = new Server(args[0], args.Length > 1 ? int.Parse(args[1]) : 9526))
            {
                Console.WriteLine("serving " + server._root + " at " + server.BaseUrl);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Handle(ctx);
                }
                catch (Exception e)
                {
                    Reply(ctx, new { code = "1", msg = e.Message });
                }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            var path = ctx.Request.Url.AbsolutePath.Trim('/');
            if (path == "ver_analyse.json")
            {
                SendFile(ctx, Path.Combine(_root, "ver_analyse.json"));
                return;
            }
            if (path.StartsWith("dl/"))
            {
                var file = _ids.Where(kv => kv.Value.ToString() == path.Substring(3)).Select(kv => kv.Key).FirstOrDefault();
                SendFile(ctx, file);
                return;
            }
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            var form = body.Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => WebUtility.UrlDecode(p[1]));
            var device = form.ContainsKey("macId") ? Path.Combine(_root, form["macId"]) : null;
            switch (path)
            {
                case "file/checkMacId":
                    Reply(ctx, Directory.Exists(device) ? (object)new { code = "0" } : new { code = "-1", msg = "设备码不存在" });
                    break;
                case "file/projectList":
                    Reply(ctx, new { code = "0", data = Directory.GetDirectories(device).OrderBy(d => d).Select(d => new { project = Path.GetFileName(d) }) });
                    break;
                case "file/fileList":
                    var files = Directory.GetFiles(Path.Combine(device, form["project"])).OrderBy(f => f);
                    Reply(ctx, new
                    {
                        code = "0",
                        data = new
                        {
                            list = files.Select(f => new
                            {
                                id = IdOf(f),
                                name = Path.GetFileName(f),
                                updateTime = File.GetLastWriteTime(f).ToString("yyyy-MM-dd HH:mm:ss"),
                                url = BaseUrl + "dl/" + IdOf(f)
                            })
                        }
                    });
                    break;
                case "file/delete":
                    var victim = _ids.Where(kv => kv.Value.ToString() == form["id"]).Select(kv => kv.Key).FirstOrDefault();
                    if (victim == null || !File.Exists(victim))
                        Reply(ctx, new { code = "1", msg = "文件不存在" });
                    else
                    {
                        File.Delete(victim);
                        Reply(ctx, new { code = "0" });
                    }
                    break;
                default:
                    ctx.Response.StatusCode = 404;
                    ctx.Response.Close();
                    break;
            }
        }

        private int IdOf(string file)
        {
            lock (_ids)
            {
                if (!_ids.TryGetValue(file, out var id))
                    _ids[file] = id = _ids.Count + 1;
                return id;
            }
        }

        private static void SendFile(HttpListenerContext ctx, string file)
        {
            if (file == null || !File.Exists(file))
            {
                ctx.Response.StatusCode = 404;
                ctx.Response.Close();
                return;
            }
            var bytes = File.ReadAllBytes(file);
            ctx.Response.ContentLength64 = bytes.Length;
            if (ctx.Request.HttpMethod != "HEAD")
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private static void Reply(HttpListenerContext ctx, object json)
        {
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(json));
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
