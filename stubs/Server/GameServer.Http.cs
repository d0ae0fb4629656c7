// The server stand-in: a plain replacement of the app's access/logic server, run off-device.
// Area: the HTTP side on HttpPort: the forced-update package (GET /update.apk) and the WeChat payment page
// (/pay, GameServer.Money.cs).
using System;
using System.Net;
using System.Threading;

namespace ServerStandIn
{
    public partial class GameServer
    {
        /// <summary>
        /// Serves HTTP on a background thread: each request is logged and answered with
        /// UpdatePackage for GET /update.apk when it is set, handed to PayPage for paths starting
        /// /pay, or given a 404; StopHttp stops the listener and waits up to two seconds for the
        /// thread.
        /// </summary>
        private HttpListener _http;
        private Thread _httpThread;

        private void StartHttp()
        {
            _http = new HttpListener();
            _http.Prefixes.Add("http://" + Host + ":" + HttpPort + "/");
            _http.Start();
            HttpListener http = _http;
            _httpThread = new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = http.GetContext();
                    }
                    catch (Exception)
                    {
                        return; // Stop
                    }
                    try
                    {
                        HandleHttp(context);
                    }
                    catch (Exception e)
                    {
                        Print("!! http: " + e.Message);
                    }
                    finally
                    {
                        try { context.Response.Close(); } catch (Exception) { }
                    }
                }
            });
            _httpThread.IsBackground = true;
            _httpThread.Name = "http";
            _httpThread.Start();
        }

        private void StopHttp()
        {
            if (_http != null)
            {
                try { _http.Stop(); _http.Close(); } catch (Exception) { }
                _http = null;
            }
            if (_httpThread != null)
            {
                _httpThread.Join(2000);
                _httpThread = null;
            }
        }

        private void HandleHttp(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            Print("<- HTTP " + request.HttpMethod + " " + path);
            if (request.HttpMethod == "GET" && path == "/update.apk" && UpdatePackage != null)
            {
                Reply(context, 200, "application/vnd.android.package-archive", UpdatePackage);
                return;
            }
            if (path.StartsWith("/pay"))
            {
                PayPage(context, path);
                return;
            }
            Reply(context, 404, "text/plain; charset=utf-8", System.Text.Encoding.UTF8.GetBytes("not found: " + path + "\n"));
        }

        private static void Reply(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
