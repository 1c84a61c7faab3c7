/*
 * Declares one delegate for each browser event that carries details, each pairing an object sender
 * with its matching DWebBrowserEvents_*Event class. A handler reads the event's data from that
 * class's public fields and answers by writing cancel or processed on the same object.
 */
namespace AxSHDocVw
{
    /// <summary>
    /// Handlers of the browser events that carry details: the browser control as sender and the
    /// event's argument object. Events without details use System.EventHandler.
    /// </summary>
    public delegate void DWebBrowserEvents_PropertyChangeEventHandler(object sender, DWebBrowserEvents_PropertyChangeEvent e);

    public delegate void DWebBrowserEvents_QuitEventHandler(object sender, DWebBrowserEvents_QuitEvent e);

    /// <summary>
    /// The argument has the same six fields as NewWindow's; processed starts with whatever value
    /// its constructor was given.
    /// </summary>
    public delegate void DWebBrowserEvents_FrameNewWindowEventHandler(object sender, DWebBrowserEvents_FrameNewWindowEvent e);

    public delegate void DWebBrowserEvents_FrameNavigateCompleteEventHandler(object sender, DWebBrowserEvents_FrameNavigateCompleteEvent e);

    public delegate void DWebBrowserEvents_FrameBeforeNavigateEventHandler(object sender, DWebBrowserEvents_FrameBeforeNavigateEvent e);

    public delegate void DWebBrowserEvents_TitleChangeEventHandler(object sender, DWebBrowserEvents_TitleChangeEvent e);

    public delegate void DWebBrowserEvents_NewWindowEventHandler(object sender, DWebBrowserEvents_NewWindowEvent e);

    public delegate void DWebBrowserEvents_CommandStateChangeEventHandler(object sender, DWebBrowserEvents_CommandStateChangeEvent e);

    /// <summary>
    /// Nothing bounds progress or progressMax, so a handler computing a percentage must guard
    /// progressMax itself; 50 of 200 gives 25.
    /// </summary>
    public delegate void DWebBrowserEvents_ProgressChangeEventHandler(object sender, DWebBrowserEvents_ProgressChangeEvent e);

    public delegate void DWebBrowserEvents_StatusTextChangeEventHandler(object sender, DWebBrowserEvents_StatusTextChangeEvent e);

    public delegate void DWebBrowserEvents_NavigateCompleteEventHandler(object sender, DWebBrowserEvents_NavigateCompleteEvent e);

    /// <summary>
    /// postData arrives typed as object, so a handler must cast it before use.
    /// </summary>
    public delegate void DWebBrowserEvents_BeforeNavigateEventHandler(object sender, DWebBrowserEvents_BeforeNavigateEvent e);
}
