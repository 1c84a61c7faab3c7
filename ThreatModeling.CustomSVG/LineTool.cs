/*
 * Lets the user draw a straight line by dragging. The press stores the local start point. The
 * first move away from it creates a Line with its presenter and selects it. Later moves update
 * only the second endpoint. Release ends the line, so the next drag makes a new one.
 */
using System.Drawing;
using System.Windows.Forms;

using ThreatModeling.CustomSVG.svg;

namespace ThreatModeling.CustomSVG
{
	///
	/// <summary>Tool for creating lines.</summary>
	public class LineTool : Tool
	{
		bool mouseDown;
		Line line;
		PointF start;

		public LineTool(SvgPanel g) : base(g, ToolType.Line) 
		{
		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			this.mouseDown = true;

			ContainerPresenter parent = panel.CurrentContainer;
			PointF pt = parent.GlobalToLocal(new PointF(e.X, e.Y));

			start = pt;				
		}

		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (this.mouseDown)
			{
				ContainerPresenter parent = panel.CurrentContainer;
				PointF pt = parent.GlobalToLocal(new PointF(e.X, e.Y));

				if (line == null)
				{
					//Once the mouse has moved, start drawing the line.
					if (pt != start)
					{
						// Both endpoints are set to the point where the pointer first leaves the
						// press position; after that, only X2/Y2 change.
						line = new Line((Container)null);
						
						line.X1 = new UnitOfMeasure(pt.X, UnitType.px);
						line.Y1 = new UnitOfMeasure(pt.Y, UnitType.px);
						line.X2 = new UnitOfMeasure(pt.X, UnitType.px);
						line.Y2 = new UnitOfMeasure(pt.Y, UnitType.px);
						LinePresenter lp = new LinePresenter(null, line);
						parent.AddChild(lp);
						panel.SelectShape(lp, false);
						panel.Invalidate();
					}
				}
				else
				{
					line.X2 = new UnitOfMeasure(pt.X, UnitType.px);
					line.Y2 = new UnitOfMeasure(pt.Y, UnitType.px);
					panel.Invalidate();
				}
			}
		}

		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			this.mouseDown = false;
			// Dropping the line means later moves can't change it.
			line = null;
		}
	}
}
