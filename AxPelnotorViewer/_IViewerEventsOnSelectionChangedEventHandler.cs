/*
 * Handler signature for selection changes, taking the sender and the selection event object.
 */
namespace AxPelnotorViewer
{
  public delegate void _IViewerEvents_OnSelectionChangedEventHandler(object sender, _IViewerEvents_OnSelectionChangedEvent e);
}
