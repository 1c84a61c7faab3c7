/*
 * Carries the index of the newly selected shape in a public writable field.
 */
namespace AxPelnotorViewer
{
  public class _IViewerEvents_OnSelectionChangedEvent
  {
    public int shapeIndex;

    public _IViewerEvents_OnSelectionChangedEvent(int shapeIndex)
    {
      this.shapeIndex = shapeIndex;
    }
  }
}
