/*
 * Handler signature for layer changes, taking the sender and the layer event object.
 */
namespace AxPelnotorViewer
{
  public delegate void _IViewerEvents_OnLayerChangedEventHandler(object sender, _IViewerEvents_OnLayerChangedEvent e);
}
