// Stand-in for the Unity engine: UnityEngine.Networking.UnityWebRequest for local files.
using System.IO;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : System.IDisposable
    {
        readonly string _url;
        UnityWebRequest(string url) { _url = url; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public AsyncOperation SendWebRequest()
        {
            var path = _url.StartsWith("file://") ? new System.Uri(_url).LocalPath : _url;
            // The read is synchronous, and a missing file gives empty text with no error, whereas
            // Unity's request reports a failed result.
            downloadHandler.text = File.Exists(path) ? File.ReadAllText(path) : "";
            downloadHandler.isDone = true;
            return new AsyncOperation { isDone = true, progress = 1 };
        }

        public void Dispose() { }
    }

    public class DownloadHandler
    {
        public bool isDone { get; internal set; }
        public string text { get; internal set; }
    }
}
