/*
 * Handler signature for view changes, taking the sender and the view event object.
 */
namespace AxPelnotorViewer
{
  public delegate void _IViewerEvents_OnViewChangedEventHandler(object sender, _IViewerEvents_OnViewChangedEvent e);
}
