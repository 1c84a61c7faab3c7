/*
 * Lets the user draw an ellipse by dragging. The press stores the start point in local
 * coordinates. The first move away from it creates the Ellipse and its presenter and selects it.
 * Each later move refits the ellipse to the normalized drag rectangle. Release drops the
 * reference, so the next drag makes a new shape.
 */
using System.Drawing;

using System.Windows.Forms;
using System.Xml.Serialization;
using ThreatModeling.CustomSVG.svg;

namespace ThreatModeling.CustomSVG
{
	///
	/// <summary>Tool for drawing ellipses.</summary>
	public class EllipseTool : Tool
	{
		bool mouseDown;
		Ellipse ellipse;
		RectangleF bounds;
		PointF start;

		public EllipseTool(SvgPanel g) : base(g, ToolType.Ellipse) 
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

				this.bounds = this.NormalizedBounds(start, pt);

				if (this.ellipse == null)
				{
					//Once the mouse has moved, start drawing the ellipse.
					if (pt != start)
					{
						ellipse = new Ellipse((Container)null);
						EllipsePresenter ep = new EllipsePresenter(null, ellipse);
						parent.AddChild(ep);
						panel.SelectShape(ep, false);
						panel.Invalidate();
					}
				}
				if (this.ellipse != null)
				{
					// The radii are half the rectangle's width and height, so the ellipse fills
					// it. For example, bounds at (10,20) of size 40 by 20 give centre (30,30), rx
					// 20 and ry 10.
					float rx = this.bounds.Width / 2;
					float ry = this.bounds.Height / 2;

					ellipse.CX = new UnitOfMeasure(this.bounds.Left + rx, UnitType.px);
					ellipse.CY = new UnitOfMeasure(this.bounds.Top + ry, UnitType.px);
					ellipse.RX = new UnitOfMeasure(rx, UnitType.px);
					ellipse.RY = new UnitOfMeasure(ry, UnitType.px);

					panel.Invalidate();
				}
			}
		}

		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			this.mouseDown = false;
			// Clearing the field stops later moves from resizing the finished ellipse.
			ellipse = null;
		}
	}
}
