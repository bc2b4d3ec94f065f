// Stands in for the Codebeamer server: an HTTP listener on 127.0.0.1 serving the REST routes (v3) the client calls,
// over the in-memory data of Store, seeded from a JSON file. Usage: CodebeamerServer.exe <port> [data.json]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CodebeamerServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: CodebeamerServer <port> [data.json]");
                Environment.Exit(2);
                return;
            }
            var dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
            using var server = new Server(port, Store.Load(dataFile));
            server.Start();
            Console.WriteLine($"Codebeamer stand-in listening on {server.ApiUrl}");
            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            done.Wait();
        }
    }

    /// <summary>
    /// An error answered with its status and the body shape of the REST API: {"message", "resourceUri"}.
    /// </summary>
    public class HttpError : Exception
    {
        public int Status { get; }
        public JObject Extra { get; }

        public HttpError(int status, string message, JObject extra = null) : base(message)
        {
            Status = status;
            Extra = extra;
        }
    }

    /// <summary>
    /// One request as the routes see it.
    /// </summary>
    public class Request
    {
        public string Method;
        public string[] Segments;
        public Dictionary<string, string> Query;
        public byte[] Body;
        public string ContentType;
        public JObject User;

        public JToken Json => Body == null || Body.Length == 0 ? null : JToken.Parse(Encoding.UTF8.GetString(Body));

        public int? QueryInt(string name) => Query.TryGetValue(name, out var v) && int.TryParse(v, out var i) ? i : (int?)null;
    }

    /// <summary>
    /// The HTTP side: listens on http://127.0.0.1:{port}/cb/api/, checks credentials and the request rate of the user,
    /// hands the request to the store and writes its JSON answer.
    /// </summary>
    public class Server : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Store _store;
        private readonly Dictionary<int, Queue<DateTime>> _requestTimes = new Dictionary<int, Queue<DateTime>>();

        public Server(int port, Store store)
        {
            _store = store;
            ApiUrl = $"http://127.0.0.1:{port}/cb/api";
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public string ApiUrl { get; }

        public void Start()
        {
            _listener.Start();
            Task.Run(AcceptLoopAsync);
        }

        private async Task AcceptLoopAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            int status = 200;
            JToken answer;
            try
            {
                const string prefix = "/cb/api/";
                if (!path.StartsWith(prefix, StringComparison.Ordinal))
                    throw new HttpError(404, "Not found");
                var request = new Request
                {
                    Method = context.Request.HttpMethod,
                    Segments = path.Substring(prefix.Length).Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray(),
                    Query = context.Request.QueryString.AllKeys.Where(k => k != null).ToDictionary(k => k, k => context.Request.QueryString[k], StringComparer.OrdinalIgnoreCase),
                    ContentType = context.Request.ContentType,
                };
                using (var ms = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(ms);
                    request.Body = ms.ToArray();
                }
                request.User = Authenticate(context.Request.Headers["Authorization"]);
                Throttle(request.User, context.Response);
                answer = _store.Dispatch(request);
            }
            catch (HttpError e)
            {
                status = e.Status;
                var body = new JObject { ["message"] = e.Message, ["resourceUri"] = path };
                if (e.Extra != null) body.Merge(e.Extra);
                answer = body;
            }
            catch (JsonException e)
            {
                status = 400;
                answer = new JObject { ["message"] = "Invalid request body: " + e.Message, ["resourceUri"] = path };
            }
            catch (Exception e)
            {
                status = 500;
                answer = new JObject { ["message"] = e.Message, ["resourceUri"] = path };
            }

            try
            {
                context.Response.StatusCode = status;
                var bytes = answer == null ? new byte[0] : Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
                if (answer != null) context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // the client went away
            }
        }

        /// <summary>
        /// Basic credentials or a bearer token of a seeded user, else 401.
        /// </summary>
        private JObject Authenticate(string header)
        {
            JObject user = null;
            if (header != null && header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                string decoded;
                try
                {
                    decoded = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
                }
                catch (FormatException)
                {
                    decoded = "";
                }
                var colon = decoded.IndexOf(':');
                if (colon > 0)
                    user = _store.FindUser(decoded.Substring(0, colon), decoded.Substring(colon + 1));
            }
            else if (header != null && header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                user = _store.FindUserByToken(header.Substring(7).Trim());
            }
            return user ?? throw new HttpError(401, "Unauthorized: bad or missing credentials");
        }

        /// <summary>
        /// A user with "requestsPerSecond" gets 429 past that many requests within one second, with the time to wait in
        /// the body ("retryAfterSecond") and in the Retry-After header.
        /// </summary>
        private void Throttle(JObject user, HttpListenerResponse response)
        {
            var limit = (int?)user["requestsPerSecond"];
            if (limit == null) return;
            lock (_requestTimes)
            {
                var id = (int)user["id"];
                if (!_requestTimes.TryGetValue(id, out var times))
                    _requestTimes[id] = times = new Queue<DateTime>();
                var now = DateTime.UtcNow;
                while (times.Count > 0 && now - times.Peek() >= TimeSpan.FromSeconds(1))
                    times.Dequeue();
                if (times.Count >= limit)
                {
                    response.Headers["Retry-After"] = "1";
                    throw new HttpError(429, "Too many requests", new JObject { ["retryAfterSecond"] = "1" });
                }
                times.Enqueue(now);
            }
        }

        public void Dispose()
        {
            if (_listener.IsListening) _listener.Stop();
            _listener.Close();
        }
    }
}
