namespace AxSHDocVw
{
    /// <summary>
    /// Carries a request for a new window to NewWindow listeners; a listener that opens the window
    /// itself sets processed.
    /// </summary>
    public class DWebBrowserEvents_NewWindowEvent
    {
        public string uRL;
        public int flags;
        public string targetFrameName;
        public object postData;
        public string headers;
        public bool processed;

        public DWebBrowserEvents_NewWindowEvent(string uRL, int flags, string targetFrameName, object postData, string headers, bool processed)
        {
            this.uRL = uRL;
            this.flags = flags;
            this.targetFrameName = targetFrameName;
            this.postData = postData;
            this.headers = headers;
            this.processed = processed;
        }
    }
}
