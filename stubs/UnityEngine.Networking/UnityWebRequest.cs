// Stand-in for UnityEngine.Networking (UnityEngine.UnityWebRequestModule): UnityWebRequest doing real HTTP through System.Net.Http.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }

        public string text
        {
            get { return data == null ? null : System.Text.Encoding.UTF8.GetString(data); }
        }
    }

    /// <summary>
    /// The sending of a request; a coroutine that yields it resumes once the response (or the failure) is in.
    /// </summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal void Complete()
        {
            isDone = true;
        }
    }

    public class UnityWebRequest
    {
        private static readonly HttpClient _client = new HttpClient();
        private readonly string _url;
        private readonly HttpMethod _method;
        private readonly WWWForm _form;

        private UnityWebRequest(string url, HttpMethod method, WWWForm form)
        {
            _url = url;
            _method = method;
            _form = form;
            downloadHandler = new DownloadHandler();
        }

        public DownloadHandler downloadHandler { get; }
        public bool chunkedTransfer { get; set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, HttpMethod.Get, null);
        }

        /// <summary>Posts the form's fields url-encoded.</summary>
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, HttpMethod.Post, formData);
        }

        /// <summary>
        /// Calling this a second time sends the request again here, whereas Unity throws
        /// InvalidOperationException when a request that was already sent is sent again.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation();
            Task.Run(async () =>
            {
                try
                {
                    using (var request = new HttpRequestMessage(_method, _url))
                    {
                        if (_form != null)
                        {
                            request.Content = new ByteArrayContent(_form.data);
                            request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(_form.headers["Content-Type"]);
                            request.Headers.TransferEncodingChunked = chunkedTransfer;
                        }
                        using (var response = await _client.SendAsync(request))
                        {
                            downloadHandler.data = await response.Content.ReadAsByteArrayAsync();
                            if ((int)response.StatusCode >= 400)
                            {
                                isHttpError = true;
                                error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    isNetworkError = true;
                    error = e.GetBaseException().Message;
                }
                // isDone turns true on a thread-pool thread as soon as the response or failure is
                // in, not during the main-thread player loop as in Unity.
                operation.Complete();
            });
            return operation;
        }
    }
}
