/*
 * Carries one layer change: the layer index, its visibility, whether a color override is on, the
 * color value and colorTrans. The constructor copies all of them unchanged into public writable
 * fields.
 */
namespace AxPelnotorViewer
{
  public class _IViewerEvents_OnLayerChangedEvent
  {
    public int layerIndex;
    public bool visible;
    public bool colorOverride;
    public uint color;
    public double colorTrans;

    public _IViewerEvents_OnLayerChangedEvent(int layerIndex, bool visible, bool colorOverride, uint color, double colorTrans)
    {
      this.layerIndex = layerIndex;
      this.visible = visible;
      this.colorOverride = colorOverride;
      this.color = color;
      this.colorTrans = colorTrans;
    }
  }
}
