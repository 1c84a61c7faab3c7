/*
 * Receives the browser's DWebBrowserEvents callbacks and forwards each one to the owning
 * AxWebBrowser_V1 through its matching Raise method, with the parent as sender. Each callback
 * packs its arguments into an event-argument object, and callbacks with no arguments use a new
 * EventArgs. For callbacks with ref parameters, the argument object is read back after the Raise
 * call returns. This lets handlers veto or change cancel, processed or postData before control
 * goes back to the event source.
 */
namespace AxSHDocVw
{
	using System;
	using SHDocVw;

	public class AxWebBrowser_V1EventMulticaster : DWebBrowserEvents
	{
		/// <summary>
		/// The control that every callback reports to, both as the target of the Raise call and as
		/// its sender; it is set only in the constructor.
		/// </summary>
		private AxWebBrowser_V1 parent;
		public AxWebBrowser_V1EventMulticaster(AxWebBrowser_V1 parent)
		{
			this.parent = parent;
		}
		public virtual void PropertyChange(string property)
		{
			DWebBrowserEvents_PropertyChangeEvent e = new DWebBrowserEvents_PropertyChangeEvent(property);
			parent.RaiseOnPropertyChange(parent, e);
		}
		public virtual void WindowActivate()
		{
			EventArgs e =  new EventArgs();
			parent.RaiseOnWindowActivate(parent, e);
		}
		public virtual void WindowResize()
		{
			EventArgs e =  new EventArgs();
			parent.RaiseOnWindowResize(parent, e);
		}
		public virtual void WindowMove()
		{
			EventArgs e =  new EventArgs();
			parent.RaiseOnWindowMove(parent, e);
		}
		public virtual void Quit(ref bool cancel)
		{
			// The incoming cancel value is passed in, so handlers see the current flag and may
			// overwrite it.
			DWebBrowserEvents_QuitEvent e = new DWebBrowserEvents_QuitEvent(cancel);
			parent.RaiseOnQuit(parent, e);
			// Reading e.cancel back after the handlers run is what lets a handler's veto reach the
			// event source; without this line a change made by a handler would be lost.
			cancel = e.cancel;
		}
		public virtual void FrameNewWindow(string uRL, int flags, string targetFrameName, ref object postData, string headers, ref bool processed)
		{
			DWebBrowserEvents_FrameNewWindowEvent e = new DWebBrowserEvents_FrameNewWindowEvent(uRL, flags, targetFrameName, postData, headers, processed);
			parent.RaiseOnFrameNewWindow(parent, e);
			// Handlers may replace postData or mark the new window as processed on e, so both
			// values are copied back into the ref parameters.
			postData = e.postData;
			processed = e.processed;
		}
		public virtual void FrameNavigateComplete(string uRL)
		{
			DWebBrowserEvents_FrameNavigateCompleteEvent e = new DWebBrowserEvents_FrameNavigateCompleteEvent(uRL);
			parent.RaiseOnFrameNavigateComplete(parent, e);
		}
		public virtual void FrameBeforeNavigate(string uRL, int flags, string targetFrameName, ref object postData, string headers, ref bool cancel)
		{
			DWebBrowserEvents_FrameBeforeNavigateEvent e = new DWebBrowserEvents_FrameBeforeNavigateEvent(uRL, flags, targetFrameName, postData, headers, cancel);
			parent.RaiseOnFrameBeforeNavigate(parent, e);
			// As with Quit, any postData replacement and cancel decision made by a handler are
			// written back after the Raise call returns.
			postData = e.postData;
			cancel = e.cancel;
		}
		public virtual void TitleChange(string text)
		{
			DWebBrowserEvents_TitleChangeEvent e = new DWebBrowserEvents_TitleChangeEvent(text);
			parent.RaiseOnTitleChange(parent, e);
		}
		public virtual void NewWindow(string uRL, int flags, string targetFrameName, ref object postData, string headers, ref bool processed)
		{
			DWebBrowserEvents_NewWindowEvent e = new DWebBrowserEvents_NewWindowEvent(uRL, flags, targetFrameName, postData, headers, processed);
			parent.RaiseOnNewWindow(parent, e);
			// Copies a handler's changes to postData and processed back into the ref parameters.
			postData = e.postData;
			processed = e.processed;
		}
		public virtual void DownloadBegin()
		{
			EventArgs e =  new EventArgs();
			parent.RaiseOnDownloadBegin(parent, e);
		}
		public virtual void CommandStateChange(int command, bool enable)
		{
			DWebBrowserEvents_CommandStateChangeEvent e = new DWebBrowserEvents_CommandStateChangeEvent(command, enable);
			parent.RaiseOnCommandStateChange(parent, e);
		}
		public virtual void DownloadComplete()
		{
			EventArgs e =  new EventArgs();
			parent.RaiseOnDownloadComplete(parent, e);
		}
		public virtual void ProgressChange(int progress, int progressMax)
		{
			DWebBrowserEvents_ProgressChangeEvent e = new DWebBrowserEvents_ProgressChangeEvent(progress, progressMax);
			parent.RaiseOnProgressChange(parent, e);
		}
		public virtual void StatusTextChange(string text)
		{
			DWebBrowserEvents_StatusTextChangeEvent e = new DWebBrowserEvents_StatusTextChangeEvent(text);
			parent.RaiseOnStatusTextChange(parent, e);
		}
		public virtual void NavigateComplete(string uRL)
		{
			DWebBrowserEvents_NavigateCompleteEvent e = new DWebBrowserEvents_NavigateCompleteEvent(uRL);
			parent.RaiseOnNavigateComplete(parent, e);
		}
		public virtual void BeforeNavigate(string uRL, int flags, string targetFrameName, ref object postData, string headers, ref bool cancel)
		{
			DWebBrowserEvents_BeforeNavigateEvent e = new DWebBrowserEvents_BeforeNavigateEvent(uRL, flags, targetFrameName, postData, headers, cancel);
			parent.RaiseOnBeforeNavigate(parent, e);
			// Passes a handler's postData change and cancel flag back to the event source.
			postData = e.postData;
			cancel = e.cancel;
		}
	}
}
