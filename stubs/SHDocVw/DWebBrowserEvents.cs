// Stand-in for the web browser's event interface (SHDocVw.DWebBrowserEvents), which is not on this
// machine: the calls the browser makes on an event sink, as AxWebBrowser_V1EventMulticaster
// implements them.
namespace SHDocVw
{
    public interface DWebBrowserEvents
    {
        void PropertyChange(string property);
        void WindowActivate();
        void WindowResize();
        void WindowMove();
        void Quit(ref bool cancel);
        void FrameNewWindow(string uRL, int flags, string targetFrameName, ref object postData, string headers, ref bool processed);
        void FrameNavigateComplete(string uRL);
        void FrameBeforeNavigate(string uRL, int flags, string targetFrameName, ref object postData, string headers, ref bool cancel);
        void TitleChange(string text);
        void NewWindow(string uRL, int flags, string targetFrameName, ref object postData, string headers, ref bool processed);
        void DownloadBegin();
        void CommandStateChange(int command, bool enable);
        void DownloadComplete();
        void ProgressChange(int progress, int progressMax);
        void StatusTextChange(string text);
        void NavigateComplete(string uRL);
        void BeforeNavigate(string uRL, int flags, string targetFrameName, ref object postData, string headers, ref bool cancel);
    }
}
