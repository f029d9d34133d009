// Stand-in for UnityEngine.Networking: real HTTP requests, form-encoded, run by Host. A reply is
// read in the frame after the request is sent.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class DownloadHandler
    {
        internal Task<string> task;

        /// <summary>The reply body, or "" when the server can't be reached.</summary>
        public string text => task != null && task.IsCompleted ? task.Result : "";
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        private readonly string url;
        private readonly WWWForm form;
        private int status;

        private UnityWebRequest(string url, WWWForm form)
        {
            this.url = url;
            this.form = form;
        }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        /// <summary>ConnectionError when the server can't be reached, ProtocolError for an HTTP error status.</summary>
        public Result result => downloadHandler.task == null || !downloadHandler.task.IsCompleted ? Result.InProgress
            : status == 0 ? Result.ConnectionError : status >= 400 ? Result.ProtocolError : Result.Success;

        public static UnityWebRequest Post(string uri, WWWForm form) => new UnityWebRequest(uri, form ?? new WWWForm());

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, null);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            downloadHandler.task = Host.Send(url, form?.fields, code => status = code);
            return new UnityWebRequestAsyncOperation(downloadHandler.task);
        }

        /// <summary>Nothing native to release here.</summary>
        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private readonly Task task;
        private readonly int frame = Host.frameCount;

        internal UnityWebRequestAsyncOperation(Task task) => this.task = task;

        public override bool isDone => task.IsCompleted && Host.frameCount > frame;
    }
}
