/*
 * Carries one view change: the page coordinates at the center of the view and the zoom factor. The
 * constructor copies these unchanged into public writable fields.
 */
namespace AxPelnotorViewer
{
  public class _IViewerEvents_OnViewChangedEvent
  {
    public double pageXAtViewCenter;
    public double pageYAtViewCenter;
    public double zoomFactor;

    public _IViewerEvents_OnViewChangedEvent(double pageXAtViewCenter, double pageYAtViewCenter, double zoomFactor)
    {
      this.pageXAtViewCenter = pageXAtViewCenter;
      this.pageYAtViewCenter = pageYAtViewCenter;
      this.zoomFactor = zoomFactor;
    }
  }
}
