/*
 * Forwards viewer event callbacks to an AxViewer. Each _IViewerEvents method packs its arguments
 * into the matching event object, or into a plain EventArgs when there are none. It then passes
 * that object to the parent's RaiseOnOn method for the same event, with the parent itself as the
 * sender. The parent is the only state and is set once in the constructor. The methods keep
 * nothing between calls, so the callbacks may arrive in any order.
 */
using System;
using PelnotorViewer;
namespace AxPelnotorViewer
{
  public class AxViewerEventMulticaster : PelnotorViewer._IViewerEvents
  {
    /// <summary>
    /// Every callback dereferences this, so it must be non-null before any event arrives.
    /// </summary>
    private AxViewer parent;

    public AxViewerEventMulticaster(AxViewer parent)
    {
      this.parent = parent;
    }

    public virtual void OnReviewerChanged(int reviewerIndex, bool reviewerVisible)
    {
      _IViewerEvents_OnReviewerChangedEvent e = new _IViewerEvents_OnReviewerChangedEvent(reviewerIndex, reviewerVisible);
      parent.RaiseOnOnReviewerChanged(parent, e);
    }

    public virtual void OnMarkupOverlaysVisibleChanged(bool markupOverlaysVisible)
    {
      _IViewerEvents_OnMarkupOverlaysVisibleChangedEvent e = new _IViewerEvents_OnMarkupOverlaysVisibleChangedEvent(markupOverlaysVisible);
      parent.RaiseOnOnMarkupOverlaysVisibleChanged(parent, e);
    }

    /// <summary>
    /// All five layer values are passed through unchanged, and no range checks are made here.
    /// </summary>
    public virtual void OnLayerChanged(int layerIndex, bool visible, bool colorOverride, uint color, double colorTrans)
    {
      _IViewerEvents_OnLayerChangedEvent e = new _IViewerEvents_OnLayerChangedEvent(layerIndex, visible, colorOverride, color, colorTrans);
      parent.RaiseOnOnLayerChanged(parent, e);
    }

    /// <summary>
    /// Toolbar customization, document unload and document load carry no data, so these three pass
    /// an empty EventArgs.
    /// </summary>
    public virtual void OnToolbarCustomized()
    {
      System.EventArgs e = new System.EventArgs();
      parent.RaiseOnOnToolbarCustomized(parent, e);
    }

    public virtual void OnViewChanged(double pageXAtViewCenter, double pageYAtViewCenter, double zoomFactor)
    {
      _IViewerEvents_OnViewChangedEvent e = new _IViewerEvents_OnViewChangedEvent(pageXAtViewCenter, pageYAtViewCenter, zoomFactor);
      parent.RaiseOnOnViewChanged(parent, e);
    }

    public virtual void OnDocumentUnloaded()
    {
      System.EventArgs e = new System.EventArgs();
      parent.RaiseOnOnDocumentUnloaded(parent, e);
    }

    public virtual void OnSelectionChanged(int shapeIndex)
    {
      _IViewerEvents_OnSelectionChangedEvent e = new _IViewerEvents_OnSelectionChangedEvent(shapeIndex);
      parent.RaiseOnOnSelectionChanged(parent, e);
    }

    public virtual void OnPageChanged(int pageIndex)
    {
      _IViewerEvents_OnPageChangedEvent e = new _IViewerEvents_OnPageChangedEvent(pageIndex);
      parent.RaiseOnOnPageChanged(parent, e);
    }

    public virtual void OnDocumentLoaded()
    {
      System.EventArgs e = new System.EventArgs();
      parent.RaiseOnOnDocumentLoaded(parent, e);
    }
  }
}
