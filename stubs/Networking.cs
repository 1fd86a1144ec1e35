// Stand-in for Unity's UnityWebRequest, UnityEngine.Networking (not Unity itself): a real HTTP GET
// with HttpClient on a background task, timing out after 10 seconds. The result is handed to the
// main thread at the start of a frame (Host.BeforeUpdate), where the operation turns isDone, so a
// coroutine that yields it reads isError, error and downloadHandler.text only when they are set.
// As in Unity, isError means the request failed (no answer); an HTTP error status still has a body.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        UnityWebRequestAsyncOperation operation;

        string url;
        public bool isError { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string url) { return new UnityWebRequest { url = url }; }

        /// <summary>Unity frees the request's native buffers here; the stand-in holds none, so nothing is left to free.</summary>
        public void Dispose() { }

        /// <summary>Starts the request (once); the operation is done when the answer has reached the main thread.</summary>
        public UnityWebRequestAsyncOperation Send()
        {
            if (operation != null) return operation;
            operation = new UnityWebRequestAsyncOperation();
            Task<Result> task = Task.Run(() => Fetch(url));
            Action handOver = null;
            handOver = () =>
            {
                if (!task.IsCompleted) return;
                Host.BeforeUpdate -= handOver;
                Result r = task.Result;
                isError = r.error != null;
                error = r.error;
                downloadHandler.text = r.text;
                operation.isDone = true;
            };
            Host.BeforeUpdate += handOver;
            return operation;
        }

        class Result
        {
            public string error, text;
        }

        static async Task<Result> Fetch(string url)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync();
                    return new Result { text = Encoding.UTF8.GetString(body) };
                }
            }
            catch (TaskCanceledException)
            {
                return new Result { error = "Request timeout" };
            }
            catch (Exception e)
            {
                return new Result { error = e.InnerException != null ? e.InnerException.Message : e.Message };
            }
        }
    }
}
