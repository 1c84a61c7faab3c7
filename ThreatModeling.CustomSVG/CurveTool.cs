/*
 * Lets the user build a chain of Bezier segments by clicking. The first press and drag creates a
 * Path with a single segment. Each later press fixes one more control point, and every point from
 * pos onward follows the pointer. Once every point is fixed, the next press appends a new segment.
 * Ctrl+click or a double click closes the figure and resets the tool for a new curve.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ThreatModeling.CustomSVG.svg;

namespace ThreatModeling.CustomSVG
{
	///
	/// <summary>Tool for drawing curves.</summary>
	public class CurveTool : Tool
	{
		Path path;
		PointF start;
		/// <summary>
		/// Index of the first point still following the pointer; the points before it are fixed.
		/// </summary>
		int pos;
		bool mouseDown;
		/// <summary>
		/// Set by the press that begins a new curve, so the matching release fixes one more point.
		/// </summary>
		bool dragging;
		public CurveTool(SvgPanel g) : base(g, ToolType.Curve) 
		{
		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			this.mouseDown = true;

			ContainerPresenter parent = this.panel.CurrentContainer;
			PointF pt = parent.GlobalToLocal(e.X, e.Y);
			start = pt;
			
			//If CTRL key down, reset the item.
			if (this.CtrlKey == true)
			{
				if (path != null)
					path.path.CloseFigure();
				path = null;
				pos = 0;
				mouseDown = false;
				return;
			}

			// Each press fixes one more point. For example, after the first drag pos is 2 of 4;
			// the next two presses bring it to 3 and then 4.
			pos++;
			//If the current item exists and you hit a second time, add a new point.
			if (path != null && this.pos == path.path.PointCount)
			{
				// Every point is fixed (pos equals the count), so a segment is appended.
				// AddBeziers takes a start point plus three per segment, so 4 points become 7, and
				// the three new points start at the click.
				PointF[] newpoints = new PointF[pos + 3];
				Array.Copy(path.path.PathPoints, 0, newpoints, 0, pos);
				newpoints[pos] = start;
				newpoints[pos+1] = start;
				newpoints[pos+2] = start;
				path.path = new GraphicsPath();
				path.path.AddBeziers(newpoints);
				panel.Invalidate();
				return;
			}

			//The item doesn't exist, so it's stll in the initial state.
			if (path == null)
			{
				this.dragging = true;
			}
		}

		protected override void OnDoubleClick(object sender, EventArgs e)
		{
			if (path != null)
				path.path.CloseFigure();
			path = null;
			pos = 0;
			this.mouseDown = false;
		}

		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			ContainerPresenter parent = panel.CurrentContainer;
			PointF pt = parent.GlobalToLocal(e.X, e.Y);

			if (this.mouseDown && this.path == null)
			{
				//Once the mouse has moved, start drawing
				if (pt != start)
				{
					path = new Path((Container)null);
					
					path.path = new GraphicsPath();
					// The first segment runs from the press point, and its other three points
					// begin at the pointer.
					path.path.AddBezier(start.X, start.Y, pt.X, pt.Y, pt.X, pt.Y, pt.X, pt.Y);
					PathPresenter pp = new PathPresenter(null,path);
					parent.AddChild(pp);
					panel.SelectShape(pp,false);
					panel.Invalidate();
				}
			}
			else if (this.path != null)
			{
				PointF[] newpoints = path.path.PathData.Points;
				// Moves every unfixed point to the pointer so the live part of the curve tracks
				// the mouse.
				for (int i = this.pos; i < path.path.PointCount; i++)
				{newpoints[i] = pt;}
				path.path = new GraphicsPath(newpoints, path.path.PathTypes);
				panel.Invalidate();
			}
		}
		
		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			this.mouseDown = false;
			if (this.dragging)
			{
				this.dragging = false;
				if (this.path == null)
					this.pos = 0;
				else
					this.pos++;
			}
		}
	}
}
