/*
 * Carries one reviewer change: the reviewer's index and whether that reviewer is now visible, both
 * stored in public writable fields.
 */
namespace AxPelnotorViewer
{
  public class _IViewerEvents_OnReviewerChangedEvent
  {
    public int reviewerIndex;
    public bool reviewerVisible;

    public _IViewerEvents_OnReviewerChangedEvent(int reviewerIndex, bool reviewerVisible)
    {
      this.reviewerIndex = reviewerIndex;
      this.reviewerVisible = reviewerVisible;
    }
  }
}
