using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ThreatModeling.CustomSVG.svg;

namespace ThreatModeling.CustomSVG
{
	///
	/// <summary>Tool for drawing polygons.</summary>
	public class PolygonTool : Tool
	{
		Polygon polygon;
		PointF start;
		/// <summary>
		/// Index of the vertex that follows the pointer; it is always the last point of the path.
		/// </summary>
		int pos;
		bool mouseDown;
		bool dragging;
		public PolygonTool(SvgPanel g) : base(g, ToolType.Polygon) 
		{
		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			this.mouseDown = true;

			ContainerPresenter parent = panel.CurrentContainer;
			PointF pt = parent.GlobalToLocal(e.X, e.Y);
			start = pt;
			
			//If CTRL key down, reset the item.
			if (this.CtrlKey == true)
			{
				polygon = null;
				this.pos = 0;
				this.dragging = false;
				return;
			}

			//If the current item exists and you hit a second time, add a new point.
			if (this.polygon != null && this.pos == polygon.path.PointCount - 1)
			{
				this.AddPoint(pt);
				return;
			}

			//The item doesn't exist, so it's stll in the initial state.
			if (this.polygon == null)
			{
				this.dragging = true;
			}
		}

		protected override void OnDoubleClick(object sender, EventArgs e)
		{
			this.polygon = null;
			this.pos = 0;
			this.dragging = false;
		}

		/// <summary>
		/// CloseFigure closes the figure, so the outline always returns to the first point. (Mono's
		/// AddPolygon would repeat the first point at the end, and the live vertex would not be last.)
		/// </summary>
		private void AddPoint(PointF p)
		{
			this.pos++;
			PointF[] newpoints = new PointF[this.pos + 1];
			Array.Copy(polygon.path.PathPoints, 0, newpoints, 0, this.pos);
			newpoints[pos] = p;
			polygon.path = new GraphicsPath();
			polygon.path.AddLines(newpoints);
			polygon.path.CloseFigure();
			panel.Invalidate();
		}

		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			ContainerPresenter parent = panel.CurrentContainer;
			PointF pt = parent.GlobalToLocal(e.X, e.Y);

			if (mouseDown && this.polygon == null)
			{
				//Once the mouse has moved, start drawing the polygon.
				if (pt != start)
				{
					polygon = new Polygon((Container)null);
					polygon.path = new GraphicsPath();
					this.polygon.path.AddLine(start.X, start.Y, pt.X, pt.Y);
					PolygonPresenter pp = new PolygonPresenter(null,polygon);
					parent.AddChild(pp);
					panel.SelectShape(pp,false);
					panel.Invalidate();
					this.pos++;
				}
			}
			else if (this.polygon != null)
			{
				// Move only the live vertex and keep the point types so the figure stays closed.
				PointF[] newpoints = polygon.path.PathData.Points;
				newpoints[this.pos] = pt;
				polygon.path = new GraphicsPath(newpoints, polygon.path.PathTypes);
				panel.Invalidate();
			}
		}

		
		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			this.mouseDown = false;

			// The release after the first drag fixes the second vertex and adds a live one.
			if (this.dragging  && this.polygon != null)
			{
				this.dragging = false;
				ContainerPresenter parent = panel.CurrentContainer;
				PointF pt = parent.GlobalToLocal(e.X, e.Y);
				AddPoint(pt);
			}	
		}
	}
}
