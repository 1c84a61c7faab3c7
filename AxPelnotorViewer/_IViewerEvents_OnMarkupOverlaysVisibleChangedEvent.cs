/*
 * Carries the new markup overlay visibility flag, which the constructor stores in a public
 * writable field.
 */
namespace AxPelnotorViewer
{
  public class _IViewerEvents_OnMarkupOverlaysVisibleChangedEvent
  {
    public bool markupOverlaysVisible;

    public _IViewerEvents_OnMarkupOverlaysVisibleChangedEvent(bool markupOverlaysVisible)
    {
      this.markupOverlaysVisible = markupOverlaysVisible;
    }
  }
}
