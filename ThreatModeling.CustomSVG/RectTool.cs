/*
 * Lets the user draw a rectangle by dragging. The press records the local start point. The first
 * move away from it creates a Rect and its presenter and selects it. Each later move sets the
 * rectangle's position and size from the drag rectangle. Release ends the shape, so the next drag
 * starts another.
 */
using System.Drawing;
using System.Windows.Forms;
using ThreatModeling.CustomSVG.svg;

namespace ThreatModeling.CustomSVG
{
	///<summary>Tool for drawing rectangles.</summary>
	public class RectTool : Tool
	{
		bool mouseDown;
		Rect rect;
		PointF start;

		public RectTool(SvgPanel g)
			: base(g, ToolType.Rectangle)
		{
		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			this.mouseDown = true;

			ContainerPresenter parent = panel.CurrentContainer;
			PointF pt = parent.GlobalToLocal(e.X, e.Y);

			start = pt;	
		}

		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (this.mouseDown)
			{
				ContainerPresenter parent = panel.CurrentContainer;
				PointF pt = parent.GlobalToLocal(e.X, e.Y);

				// Normalized so the drag works in any direction, with Left/Top the smaller
				// coordinates and a width and height that are not negative.
				RectangleF bounds = this.NormalizedBounds(start, pt);

				if (rect == null)
				{
					if (pt != start)
					{
						rect =new Rect((Container)null);
						RectPresenter rp = new RectPresenter(null, rect);
						parent.AddChild(rp);
						panel.SelectShape(rp,false);
					}
				}
				if (rect != null)
				{
					rect.X = new UnitOfMeasure(bounds.Left, UnitType.px);
					rect.Y = new UnitOfMeasure(bounds.Top, UnitType.px);

					rect.Width = new UnitOfMeasure(bounds.Width, UnitType.px);
					rect.Height = new UnitOfMeasure(bounds.Height, UnitType.px);
					panel.Invalidate();
				}
			}
		}

		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			this.mouseDown = false;
			// Dropping the rect keeps later moves from resizing the finished shape.
			rect = null;
		}
	}
}
