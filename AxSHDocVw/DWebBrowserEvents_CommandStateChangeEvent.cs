namespace AxSHDocVw
{
    /// <summary>
    /// Carries which command changed and whether it is now enabled.
    /// </summary>
    public class DWebBrowserEvents_CommandStateChangeEvent
    {
        public int command;
        public bool enable;

        public DWebBrowserEvents_CommandStateChangeEvent(int command, bool enable)
        {
            this.command = command;
            this.enable = enable;
        }
    }
}
