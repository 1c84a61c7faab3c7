namespace AxSHDocVw
{
    /// <summary>
    /// Carries the download progress and its maximum, as the browser reports them.
    /// </summary>
    public class DWebBrowserEvents_ProgressChangeEvent
    {
        public int progress;
        public int progressMax;

        public DWebBrowserEvents_ProgressChangeEvent(int progress, int progressMax)
        {
            this.progress = progress;
            this.progressMax = progressMax;
        }
    }
}
