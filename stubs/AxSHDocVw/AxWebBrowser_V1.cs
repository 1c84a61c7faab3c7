// Stand-in for the web browser ActiveX control (AxSHDocVw.AxWebBrowser_V1), which is not on this
// machine and which Mono's AxHost could not show anyway. A plain Control: navigating to a file shows
// that file's text, read-only. The browser's events are raised through the RaiseOn... members that
// AxWebBrowser_V1EventMulticaster calls.
namespace AxSHDocVw
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;

    public class AxWebBrowser_V1 : Control, ISupportInitialize
    {
        private TextBox page = new TextBox();
        private AxHost.State ocxState;

        public AxWebBrowser_V1()
        {
            this.page.Multiline = true;
            this.page.ReadOnly = true;
            this.page.WordWrap = false;
            this.page.ScrollBars = ScrollBars.Both;
            this.page.Dock = DockStyle.Fill;
            this.Controls.Add(this.page);
        }

        /// <summary>
        /// URL is a file path or a file: address; the file's text is shown as it is.
        /// </summary>
        public virtual void Navigate(string URL)
        {
            string path = URL;
            if (URL.StartsWith("file:"))
                path = new Uri(URL).LocalPath;
            // A non-file URL such as an http address reaches File.ReadAllText as a path and
            // throws, where the real control loads the page. This stub also raises neither
            // BeforeNavigate nor NavigateComplete while navigating, unlike the real control.
            this.page.Text = File.ReadAllText(path);
            // Mono gives the text box a one-line height when its window is made; dock it again.
            this.PerformLayout();
        }

        /// <summary>
        /// Kept and handed back; the stand-in has no saved control state to restore.
        /// </summary>
        public AxHost.State OcxState
        {
            get { return this.ocxState; }
            set { this.ocxState = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public event DWebBrowserEvents_PropertyChangeEventHandler PropertyChange;
        public event EventHandler WindowActivate;
        public event EventHandler WindowResize;
        public event EventHandler WindowMove;
        public event DWebBrowserEvents_QuitEventHandler Quit;
        public event DWebBrowserEvents_FrameNewWindowEventHandler FrameNewWindow;
        public event DWebBrowserEvents_FrameNavigateCompleteEventHandler FrameNavigateComplete;
        public event DWebBrowserEvents_FrameBeforeNavigateEventHandler FrameBeforeNavigate;
        public event DWebBrowserEvents_TitleChangeEventHandler TitleChange;
        public event DWebBrowserEvents_NewWindowEventHandler NewWindow;
        public event EventHandler DownloadBegin;
        public event DWebBrowserEvents_CommandStateChangeEventHandler CommandStateChange;
        public event EventHandler DownloadComplete;
        public event DWebBrowserEvents_ProgressChangeEventHandler ProgressChange;
        public event DWebBrowserEvents_StatusTextChangeEventHandler StatusTextChange;
        public event DWebBrowserEvents_NavigateCompleteEventHandler NavigateComplete;
        public event DWebBrowserEvents_BeforeNavigateEventHandler BeforeNavigate;

        /// <summary>
        /// Called by AxWebBrowser_V1EventMulticaster: each runs the handlers of its event with the
        /// sender and arguments given.
        /// </summary>
        internal void RaiseOnPropertyChange(object sender, DWebBrowserEvents_PropertyChangeEvent e)
        {
            if (this.PropertyChange != null)
            {
                this.PropertyChange(sender, e);
            }
        }

        internal void RaiseOnWindowActivate(object sender, EventArgs e)
        {
            if (this.WindowActivate != null)
            {
                this.WindowActivate(sender, e);
            }
        }

        internal void RaiseOnWindowResize(object sender, EventArgs e)
        {
            if (this.WindowResize != null)
            {
                this.WindowResize(sender, e);
            }
        }

        internal void RaiseOnWindowMove(object sender, EventArgs e)
        {
            if (this.WindowMove != null)
            {
                this.WindowMove(sender, e);
            }
        }

        internal void RaiseOnQuit(object sender, DWebBrowserEvents_QuitEvent e)
        {
            if (this.Quit != null)
            {
                this.Quit(sender, e);
            }
        }

        internal void RaiseOnFrameNewWindow(object sender, DWebBrowserEvents_FrameNewWindowEvent e)
        {
            if (this.FrameNewWindow != null)
            {
                this.FrameNewWindow(sender, e);
            }
        }

        internal void RaiseOnFrameNavigateComplete(object sender, DWebBrowserEvents_FrameNavigateCompleteEvent e)
        {
            if (this.FrameNavigateComplete != null)
            {
                this.FrameNavigateComplete(sender, e);
            }
        }

        internal void RaiseOnFrameBeforeNavigate(object sender, DWebBrowserEvents_FrameBeforeNavigateEvent e)
        {
            if (this.FrameBeforeNavigate != null)
            {
                this.FrameBeforeNavigate(sender, e);
            }
        }

        internal void RaiseOnTitleChange(object sender, DWebBrowserEvents_TitleChangeEvent e)
        {
            if (this.TitleChange != null)
            {
                this.TitleChange(sender, e);
            }
        }

        internal void RaiseOnNewWindow(object sender, DWebBrowserEvents_NewWindowEvent e)
        {
            if (this.NewWindow != null)
            {
                this.NewWindow(sender, e);
            }
        }

        internal void RaiseOnDownloadBegin(object sender, EventArgs e)
        {
            if (this.DownloadBegin != null)
            {
                this.DownloadBegin(sender, e);
            }
        }

        internal void RaiseOnCommandStateChange(object sender, DWebBrowserEvents_CommandStateChangeEvent e)
        {
            if (this.CommandStateChange != null)
            {
                this.CommandStateChange(sender, e);
            }
        }

        internal void RaiseOnDownloadComplete(object sender, EventArgs e)
        {
            if (this.DownloadComplete != null)
            {
                this.DownloadComplete(sender, e);
            }
        }

        internal void RaiseOnProgressChange(object sender, DWebBrowserEvents_ProgressChangeEvent e)
        {
            if (this.ProgressChange != null)
            {
                this.ProgressChange(sender, e);
            }
        }

        internal void RaiseOnStatusTextChange(object sender, DWebBrowserEvents_StatusTextChangeEvent e)
        {
            if (this.StatusTextChange != null)
            {
                this.StatusTextChange(sender, e);
            }
        }

        internal void RaiseOnNavigateComplete(object sender, DWebBrowserEvents_NavigateCompleteEvent e)
        {
            if (this.NavigateComplete != null)
            {
                this.NavigateComplete(sender, e);
            }
        }

        internal void RaiseOnBeforeNavigate(object sender, DWebBrowserEvents_BeforeNavigateEvent e)
        {
            if (this.BeforeNavigate != null)
            {
                this.BeforeNavigate(sender, e);
            }
        }
    }
}
