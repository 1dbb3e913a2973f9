// Stand-in for Unity's web request (UnityEngine.Networking; not Unity itself): a real HTTP GET
// through System.Net.Http, whose operation a coroutine waits on.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data = new byte[0];

        public string text => Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(Func<bool> done) : base(done)
        {
        }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly string url;
        Task request;

        UnityWebRequest(string url) => this.url = url;

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public ulong downloadedBytes => (ulong)downloadHandler.data.Length;
        public bool isDone => request != null && request.IsCompleted;
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }

        public static UnityWebRequest Get(string url) => new UnityWebRequest(url);

        /// <summary>Done when the answer or a failure has come; after a failure the body is empty and isNetworkError is set.</summary>
        public UnityWebRequestAsyncOperation Send()
        {
            request = Fetch();
            return new UnityWebRequestAsyncOperation(() => isDone);
        }

        async Task Fetch()
        {
            try
            {
                using (var answer = await client.GetAsync(url))
                {
                    isHttpError = (int)answer.StatusCode >= 400;
                    downloadHandler.data = await answer.Content.ReadAsByteArrayAsync();
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException || e is TaskCanceledException || e is UriFormatException)
            {
                isNetworkError = true;
            }
        }

        public void Dispose()
        {
        }
    }
}
