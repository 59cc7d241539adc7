// STAND-IN: the web sites and APIs the product calls (bandcamp.com, dailymotion.com,
// api.spotify.com, the driver package download, ...) cannot be reached from here. LocalWebServer
// is a small HTTP server on 127.0.0.1 (a free port picked at run time) that answers with the
// responses a test or run registers for absolute URLs and records the requests it got. Intercept
// registers a WebRequest prefix creator, so that requests made by WebClient/HttpWebRequest to an
// intercepted host, http or https, reach this server as plain HTTP through a real HttpWebRequest.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LocalWeb
{
    /// <summary>One request the server received, with the original absolute URL.</summary>
    public sealed class LocalRequest
    {
        public string Url { get; internal set; }
        public string Method { get; internal set; }
        public NameValueCollection Headers { get; internal set; }
        public string Body { get; internal set; }
    }

    /// <summary>HTTP server on 127.0.0.1 answering registered responses for absolute URLs.</summary>
    public sealed class LocalWebServer : IDisposable
    {
        private sealed class Response
        {
            public byte[] Body;
            public string ContentType;
            public int Status;
            public int BytesPerSecond;
        }

        private static readonly ConcurrentDictionary<string, LocalWebServer> _prefixes = new ConcurrentDictionary<string, LocalWebServer>(StringComparer.OrdinalIgnoreCase);
        private readonly ConcurrentDictionary<string, Response> _responses = new ConcurrentDictionary<string, Response>();
        private readonly List<LocalRequest> _requests = new List<LocalRequest>();
        private readonly HttpListener _listener = new HttpListener();

        /// <summary>Starts the server on a free loopback port.</summary>
        public LocalWebServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add(BaseAddress);
            _listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "LocalWeb" }.Start();
        }

        public int Port { get; }

        /// <summary>http://127.0.0.1:port/</summary>
        public string BaseAddress => "http://127.0.0.1:" + Port + "/";

        /// <summary>The requests received so far, in order.</summary>
        public IList<LocalRequest> Requests
        {
            get { lock (_requests) return _requests.ToList(); }
        }

        /// <summary>Sends every WebRequest whose address starts with prefix (for instance
        /// "https://www.dailymotion.com/") to this server.</summary>
        public void Intercept(string prefix)
        {
            _prefixes[prefix] = this;
            WebRequest.RegisterPrefix(prefix, Creator.Instance);
        }

        /// <summary>Answers url with a text body (UTF-8).</summary>
        public void Register(string url, string body, string contentType = "text/html; charset=utf-8", int status = 200)
        {
            Register(url, Encoding.UTF8.GetBytes(body), contentType, status);
        }

        /// <summary>Answers url with bytes; ranges are honoured. bytesPerSecond above zero
        /// sends the body slowly, so that a transfer can be cancelled while it runs.</summary>
        public void Register(string url, byte[] body, string contentType = "application/octet-stream", int status = 200, int bytesPerSecond = 0)
        {
            _responses[Normalize(url)] = new Response { Body = body, ContentType = contentType, Status = status, BytesPerSecond = bytesPerSecond };
            Intercept(new Uri(url).GetLeftPart(UriPartial.Authority) + "/");
        }

        /// <summary>The local address that stands for an absolute URL.</summary>
        public string LocalAddress(Uri url)
        {
            return BaseAddress + url.Scheme + "/" + url.Authority + url.PathAndQuery;
        }

        private static string Normalize(string url)
        {
            return new Uri(url).AbsoluteUri;
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                // The path is /scheme/authority/rest: the original absolute URL.
                var raw = request.RawUrl.TrimStart('/');
                var slash = raw.IndexOf('/');
                var url = slash < 0 ? raw : raw.Substring(0, slash) + "://" + raw.Substring(slash + 1);
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                lock (_requests)
                    _requests.Add(new LocalRequest { Url = url, Method = request.HttpMethod, Headers = new NameValueCollection(request.Headers), Body = body });

                Response registered = null;
                if (Uri.IsWellFormedUriString(url, UriKind.Absolute))
                    _responses.TryGetValue(Normalize(url), out registered);
                if (registered == null)
                {
                    response.StatusCode = 404;
                    response.Close();
                    return;
                }

                long from = 0, to = registered.Body.Length - 1;
                var range = request.Headers["Range"];
                response.AddHeader("Accept-Ranges", "bytes");
                if (range != null && range.StartsWith("bytes=") && registered.Status == 200)
                {
                    var parts = range.Substring(6).Split('-');
                    from = long.Parse(parts[0]);
                    if (parts.Length > 1 && parts[1].Length > 0)
                        to = Math.Min(to, long.Parse(parts[1]));
                    response.StatusCode = 206;
                    response.AddHeader("Content-Range", "bytes " + from + "-" + to + "/" + registered.Body.Length);
                }
                else
                {
                    response.StatusCode = registered.Status;
                }
                response.ContentType = registered.ContentType;
                var length = (int)Math.Max(0, to - from + 1);
                response.ContentLength64 = length;
                var chunk = registered.BytesPerSecond > 0 ? Math.Max(1, registered.BytesPerSecond / 10) : Math.Max(1, length);
                for (var offset = 0; offset < length; offset += chunk)
                {
                    response.OutputStream.Write(registered.Body, (int)from + offset, Math.Min(chunk, length - offset));
                    if (registered.BytesPerSecond > 0)
                        Thread.Sleep(100);
                }
                response.Close();
            }
            catch (Exception)
            {
                try { response.Abort(); } catch (Exception) { }
            }
        }

        public void Dispose()
        {
            foreach (var pair in _prefixes.Where(p => p.Value == this).ToList())
                _prefixes.TryRemove(pair.Key, out _);
            try { _listener.Close(); } catch (Exception) { }
        }

        /// <summary>Turns a request for an intercepted address into a plain HTTP request to the
        /// server that intercepts it.</summary>
        private sealed class Creator : IWebRequestCreate
        {
            public static readonly Creator Instance = new Creator();

            public WebRequest Create(Uri uri)
            {
                var match = _prefixes.Where(p => uri.AbsoluteUri.StartsWith(p.Key, StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(p => p.Key.Length).Select(p => p.Value).FirstOrDefault();
                if (match == null)
                    throw new WebException("LocalWeb: no server intercepts " + uri, WebExceptionStatus.NameResolutionFailure);
                return WebRequest.CreateDefault(new Uri(match.LocalAddress(uri)));
            }
        }
    }
}
