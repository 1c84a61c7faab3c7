/*
 * Handler signature for page changes, taking the sender and the page event object.
 */
namespace AxPelnotorViewer
{
  public delegate void _IViewerEvents_OnPageChangedEventHandler(object sender, _IViewerEvents_OnPageChangedEvent e);
}
