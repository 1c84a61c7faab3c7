/*
 * Lets the user build a polyline vertex by vertex. The first press and drag creates a two-point
 * path. Releasing the mouse appends a vertex, and each later press appends another. The last point
 * in the path always follows the pointer. Ctrl+click or a double click abandons the current
 * polyline, so the next press starts a new one.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ThreatModeling.CustomSVG.svg;

namespace ThreatModeling.CustomSVG
{
	///<summary>Tool for drawing polylines.</summary>
	public class PolyLineTool : Tool
	{
		PolyLine polyline;
		PointF start;
		/// <summary>
		/// Index of the live vertex that follows the pointer; the points before it are fixed.
		/// </summary>
		int pos;
		bool mouseDown;
		bool dragging;
		public PolyLineTool(SvgPanel g) : base(g, ToolType.PolyLine) 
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
				this.polyline = null;
				this.pos = 0;
				this.dragging = false;
				this.mouseDown = false;
				return;
			}

			//If the current item exists and you hit a second time, add a new point.
			if (polyline != null && this.pos == polyline.path.PointCount - 1)
			{
				// The press fixes the live vertex where it is and adds a new one at the click
				// point.
				this.AddPoint(start);
				return;
			}

			//The item doesn't exist, so it's stll in the initial state.
			if (polyline == null)
			{
				this.dragging = true;
			}
		}

		protected override void OnDoubleClick(object sender, EventArgs e)
		{
			polyline = null;
			this.pos = 0;
			this.dragging = false;
			this.mouseDown = false;
		}

		/// <summary>
		/// Rebuilds the path with one more point. It copies every existing point and appends p as
		/// the new live vertex. For example, with pos 1 the path has 2 points; pos becomes 2, both
		/// are copied and p is added, giving 3.
		/// </summary>
		void AddPoint(PointF p)
		{
			this.pos++;

			PointF[] newpoints = new PointF[this.pos + 1];
			Array.Copy(polyline.path.PathPoints, 0, newpoints, 0, this.pos);
			newpoints[pos] = p;
			polyline.path = new GraphicsPath();
			polyline.path.AddLines(newpoints);
			panel.Invalidate();
		}

		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{	
			ContainerPresenter parent = panel.CurrentContainer;
			PointF pt = parent.GlobalToLocal(e.X, e.Y);

			if (this.mouseDown && this.polyline == null)
			{
				//Once the mouse has moved, start drawing the polyline.
				if (pt != start)
				{
					this.polyline = new PolyLine((Container)null);
					
					this.polyline.path = new GraphicsPath();
					this.polyline.path.AddLine(start.X, start.Y, pt.X, pt.Y);
					PolyLinePresenter plp = new PolyLinePresenter(null, polyline);
					parent.AddChild(plp);
					panel.SelectShape(plp,false);
					panel.Invalidate();
					// The end of the first segment becomes the live vertex.
					this.pos++;
				}
			}
			else if (polyline != null)
			{
				PointF[] newpoints = polyline.path.PathData.Points;
				// Only the live vertex moves; all earlier vertices keep their positions.
				newpoints[this.pos] = pt;
				polyline.path = new GraphicsPath(newpoints, polyline.path.PathTypes);
				panel.Invalidate();
			}
		}
		
		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			this.mouseDown = false;

			if (this.dragging && this.polyline != null)
			{
				this.dragging = false;
				ContainerPresenter parent = panel.CurrentContainer;
				PointF pt = parent.GlobalToLocal(e.X, e.Y);
				// Releasing after the first drag fixes that segment and starts a new live vertex
				// at the release point.
				AddPoint(pt);
			}	
		}
	}
}
