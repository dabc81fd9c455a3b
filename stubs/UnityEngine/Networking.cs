// Plain stand-in for the Unity engine's web requests: real HTTP through System.Net.Http, which
// honours the http_proxy setting.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        internal UnityWebRequest(string url, DownloadHandler downloadHandler)
        {
            this.url = url;
            this.downloadHandler = downloadHandler;
        }

        public string url { get; private set; }
        public DownloadHandler downloadHandler { get; private set; }
        public string error { get; private set; }

        /// <summary>True only when no HTTP answer came.</summary>
        public bool isNetworkError { get; private set; }

        /// <summary>True when the answer is an HTTP error status.</summary>
        public bool isHttpError { get; private set; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, new DownloadHandler()); }

        /// <summary>Sends the request; the operation is done when the answer has come.</summary>
        public AsyncOperation Send() { return new AsyncOperation(Receive()); }

        async Task Receive()
        {
            try
            {
                using (var client = new HttpClient())
                using (var response = await client.GetAsync(url))
                {
                    downloadHandler.data = await response.Content.ReadAsByteArrayAsync();
                    isHttpError = !response.IsSuccessStatusCode;
                    if (isHttpError)
                        error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }

        /// <summary>Releases the answer, as the engine frees the request's native memory.</summary>
        public void Dispose() { downloadHandler = null; }
    }

    public class DownloadHandler
    {
        internal byte[] data = new byte[0];

        public string text { get { return Encoding.UTF8.GetString(data); } }
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        /// <summary>A texture with the PNG's width and height, or null when the body is no PNG.</summary>
        public Texture2D texture
        {
            get
            {
                if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
                    return null;
                return new Texture2D(BigEndian(16), BigEndian(20));
            }
        }

        int BigEndian(int offset) { return data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3]; }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) { return new UnityWebRequest(uri, new DownloadHandlerTexture()); }
    }
}
