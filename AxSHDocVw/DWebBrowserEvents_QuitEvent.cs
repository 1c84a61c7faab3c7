namespace AxSHDocVw
{
    /// <summary>
    /// Carries the cancel flag to Quit listeners; a listener may set it to keep the browser open.
    /// </summary>
    public class DWebBrowserEvents_QuitEvent
    {
        public bool cancel;

        public DWebBrowserEvents_QuitEvent(bool cancel)
        {
            this.cancel = cancel;
        }
    }
}
