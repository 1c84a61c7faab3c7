/*
 * Lets the user draw a circle by dragging. Mouse down records the start point in the current
 * container's local coordinates. Mouse move creates the Circle and its presenter once the pointer
 * leaves that point, then resizes it to fit the drag rectangle. Mouse up ends the drag, so the
 * next press starts a new circle.
 */
using System.Drawing;

using System.Windows.Forms;
using System.Xml.Serialization;
using ThreatModeling.CustomSVG.svg;

namespace ThreatModeling.CustomSVG
{
	///
	/// <summary>Tool for drawing circles.</summary>
	/// 
	public class CircleTool : Tool
	{
		/// <summary>
		/// True between press and release; moves made without a press are ignored.
		/// </summary>
		bool mouseDown;
		Circle circle;
		RectangleF bounds;
		PointF start;

		public CircleTool(SvgPanel g) : base(g, ToolType.Circle) 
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

				if (circle == null)
				{
					//Once the mouse has moved, start drawing the circle.
					if (pt != start)
					{
						circle = new Circle((Container)null);
						CirclePresenter cp = new CirclePresenter(null, circle);
						parent.AddChild(cp);
						panel.SelectShape(cp, false);
					}
				}
				if (circle != null)
				{
					// The radius is half the shorter side of the drag rectangle, so the circle
					// fits inside it against the top-left corner. For example, a 40 by 20
					// rectangle gives r = 10, with the centre at (Left+10, Top+10).
					float r = this.bounds.Width / 2;
					float ry = this.bounds.Height / 2;
					if (r > ry)
					{ r = ry; }
					else
					{ ry = r; }

					circle.CX = new UnitOfMeasure(this.bounds.Left + r, UnitType.px);
					circle.CY = new UnitOfMeasure(this.bounds.Top + ry, UnitType.px);
					circle.R = new UnitOfMeasure(r, UnitType.px);

					panel.Invalidate();
				}
			}
		}

		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			this.mouseDown = false;
			// Forgetting the circle means the next drag creates a new one; the finished circle
			// stays in the container.
			circle = null;
		}
	}
}
