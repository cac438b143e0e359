// Stand-in for the Unity engine (WWW), written from the game's callers: a real HTTP GET, or a file read for a path or file:// URL, in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly Task task;
        private byte[] data = new byte[0];
        private string failure;

        public WWW(string url)
        {
            task = Task.Run(() => Fetch(url));
        }

        private async Task Fetch(string url)
        {
            try
            {
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (var response = await client.GetAsync(url))
                    {
                        data = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode)
                            failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                else
                {
                    var path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
                    data = File.ReadAllBytes(path);
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
        }

        // A coroutine yielding this resumes once it is done.
        internal void Wait()
        {
            try
            {
                task.Wait();
            }
            catch (Exception)
            {
            }
        }

        public bool isDone => task.IsCompleted;
        public byte[] bytes => isDone ? data : new byte[0];
        public string error => isDone ? failure : null;
        public string text => Encoding.UTF8.GetString(bytes);

        // Unity releases the request's native buffers here; the stand-in holds none.
        public void Dispose()
        {
        }
    }
}
