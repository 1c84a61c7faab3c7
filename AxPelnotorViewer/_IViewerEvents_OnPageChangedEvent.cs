/*
 * Carries the index of the new page in a public writable field.
 */
namespace AxPelnotorViewer
{
  public class _IViewerEvents_OnPageChangedEvent
  {
    public int pageIndex;

    public _IViewerEvents_OnPageChangedEvent(int pageIndex)
    {
      this.pageIndex = pageIndex;
    }
  }
}
