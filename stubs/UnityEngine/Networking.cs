// Plain stand-in for Unity's WWW and UnityEngine.Networking.UnityWebRequest (engine not present): real HTTP through
// .NET's HttpClient on a background task, started at construction (WWW) or Send (UnityWebRequest); "file://" URLs read
// the local file. The result is published at once when the transfer ends; isDone/progress can be polled from the loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal sealed class WebJob
    {
        static readonly HttpClient client = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        public volatile bool done;
        public byte[] data;
        public string error;
        public long received, total = -1;
        readonly Action<byte[]> finished;

        public WebJob(string url, string method, byte[] body, Dictionary<string, string> headers, Action<byte[]> finished = null)
        {
            this.finished = finished;
            Task.Run(() => Run(url, method, body, headers));
        }

        public float progress
        {
            get { return done ? 1f : total > 0 ? (float)Interlocked.Read(ref received) / total : 0f; }
        }

        async Task Run(string url, string method, byte[] body, Dictionary<string, string> headers)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    data = File.ReadAllBytes(uri.LocalPath);
                    total = received = data.Length;
                    return;
                }
                HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(method), uri);
                if (body != null)
                {
                    req.Content = new ByteArrayContent(body);
                }
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                        {
                            req.Content.Headers.Remove(h.Key);
                            req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                }
                using (HttpResponseMessage res = await client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                {
                    total = res.Content.Headers.ContentLength ?? -1;
                    MemoryStream ms = new MemoryStream();
                    using (Stream s = await res.Content.ReadAsStreamAsync(cancel.Token))
                    {
                        byte[] buf = new byte[81920];
                        int n;
                        while ((n = await s.ReadAsync(buf, 0, buf.Length, cancel.Token)) > 0)
                        {
                            ms.Write(buf, 0, n);
                            Interlocked.Add(ref received, n);
                        }
                    }
                    data = ms.ToArray();
                    if (!res.IsSuccessStatusCode)
                    {
                        error = (int)res.StatusCode + " " + res.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e is OperationCanceledException ? "Request aborted" : e.Message;
            }
            finally
            {
                if (finished != null)
                {
                    finished(data);
                }
                done = true;
            }
        }

        public void Abort()
        {
            cancel.Cancel();
        }
    }

    // An AsyncOperation whose isDone asks a condition (a transfer running on another thread).
    internal sealed class PolledOperation : AsyncOperation
    {
        readonly Func<bool> done;

        public PolledOperation(Func<bool> done)
        {
            this.done = done;
        }

        public override bool isDone
        {
            get { return done(); }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly WebJob job;

        public WWW(string url)
        {
            job = new WebJob(url, "GET", null, null);
        }

        public override bool keepWaiting
        {
            get { return !job.done; }
        }

        public bool isDone
        {
            get { return job.done; }
        }

        public float progress
        {
            get { return job.progress; }
        }

        public string error
        {
            get { return job.done ? job.error : null; }
        }

        public byte[] bytes
        {
            get { return job.done ? job.data ?? new byte[0] : null; }
        }

        public string text
        {
            get { return job.done ? Encoding.UTF8.GetString(bytes) : null; }
        }

        public void Dispose()
        {
            job.Abort();
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data;

        public string text
        {
            get { return data == null ? null : Encoding.UTF8.GetString(data); }
        }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UploadHandler
    {
        internal byte[] data;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    /// <summary>
    /// Unlike Unity's UnityWebRequest, this stub has no error, responseCode, isDone or
    /// downloadProgress members. A caller can learn the outcome only by polling the operation that
    /// Send returns and then reading the download handler. The handler's data holds the response
    /// body, or an empty array when nothing arrived.
    /// </summary>
    public class UnityWebRequest
    {
        readonly string url, method;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }

        public void SetRequestHeader(string name, string value)
        {
            headers[name] = value;
        }

        /// <summary>
        /// Each call starts a new transfer. Unity allows one Send per request and throws on a
        /// second.
        /// </summary>
        public AsyncOperation Send()
        {
            DownloadHandler handler = downloadHandler;
            WebJob job = new WebJob(url, method, uploadHandler == null ? null : uploadHandler.data, new Dictionary<string, string>(headers), d =>
            {
                if (handler != null)
                {
                    handler.data = d ?? new byte[0];
                }
            });
            return new PolledOperation(() => job.done);
        }
    }
}
