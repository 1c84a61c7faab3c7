/*
 * Handler signature for markup overlay visibility changes, taking the sender and the event object.
 */
namespace AxPelnotorViewer
{
  public delegate void _IViewerEvents_OnMarkupOverlaysVisibleChangedEventHandler(object sender, _IViewerEvents_OnMarkupOverlaysVisibleChangedEvent e);
}
