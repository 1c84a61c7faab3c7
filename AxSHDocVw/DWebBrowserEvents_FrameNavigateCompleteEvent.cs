namespace AxSHDocVw
{
    /// <summary>
    /// Carries the address a frame has finished navigating to.
    /// </summary>
    public class DWebBrowserEvents_FrameNavigateCompleteEvent
    {
        public string uRL;

        public DWebBrowserEvents_FrameNavigateCompleteEvent(string uRL)
        {
            this.uRL = uRL;
        }
    }
}
