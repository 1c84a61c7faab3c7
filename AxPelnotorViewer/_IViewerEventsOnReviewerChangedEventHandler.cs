/*
 * Handler signature for reviewer changes, taking the sender and the reviewer event object.
 */
namespace AxPelnotorViewer
{
  public delegate void _IViewerEvents_OnReviewerChangedEventHandler(object sender, _IViewerEvents_OnReviewerChangedEvent e);
}
