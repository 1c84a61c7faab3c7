namespace AxSHDocVw
{
    /// <summary>
    /// Carries a frame's coming navigation to FrameBeforeNavigate listeners; a listener may set
    /// cancel to stop it.
    /// </summary>
    public class DWebBrowserEvents_FrameBeforeNavigateEvent
    {
        public string uRL;
        public int flags;
        public string targetFrameName;
        public object postData;
        public string headers;
        public bool cancel;

        public DWebBrowserEvents_FrameBeforeNavigateEvent(string uRL, int flags, string targetFrameName, object postData, string headers, bool cancel)
        {
            this.uRL = uRL;
            this.flags = flags;
            this.targetFrameName = targetFrameName;
            this.postData = postData;
            this.headers = headers;
            this.cancel = cancel;
        }
    }
}
