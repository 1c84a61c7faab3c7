namespace AxSHDocVw
{
    /// <summary>
    /// Carries the address the browser has finished navigating to.
    /// </summary>
    public class DWebBrowserEvents_NavigateCompleteEvent
    {
        public string uRL;

        public DWebBrowserEvents_NavigateCompleteEvent(string uRL)
        {
            this.uRL = uRL;
        }
    }
}
