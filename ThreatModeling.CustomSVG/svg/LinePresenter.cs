/*
 * Draws a line between its two endpoints. When its box changes, each endpoint is mapped from the
 * old bounds to the new ones, and the pixel difference is added to the coordinates in their own
 * units.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ThreatModeling.CustomSVG.svg
{
	// <line> element
	public class LinePresenter : ShapePresenter
	{
		// Constructor
		public LinePresenter(ContainerPresenter parent,Line l) :
			base(parent,l)
		{
		}

		protected override GraphicsPath GetPath(Graphics g)
		{
			Line l=(Line)this.shape;
			GraphicsPath p=new GraphicsPath();
			p.AddLine(CalcX(l.X1,g),CalcY(l.Y1,g),CalcX(l.X2,g),CalcY(l.Y2,g));
			return p;
		}

		// Both ends are mapped from the old box to the new one
		protected override void SetBox(RectangleF b,Graphics g)
		{
			Line l=(Line)this.shape;
			// The endpoints in pixels, before the change.
			PointF[] p={new PointF(CalcX(l.X1,g),CalcY(l.Y1,g)),new PointF(CalcX(l.X2,g),CalcY(l.Y2,g))};
			// The clone keeps p as the old positions while q is moved.
			PointF[] q=(PointF[])p.Clone();
			// BoxMatrix uses a scale of 1 along an axis where the old bounds have zero size, such
			// as the height of a horizontal line, so that axis is only shifted.
			BoxMatrix(this.bounds,b).TransformPoints(q);
			l.X1=AddPixelX(l.X1,q[0].X-p[0].X,g);
			l.Y1=AddPixelY(l.Y1,q[0].Y-p[0].Y,g);
			l.X2=AddPixelX(l.X2,q[1].X-p[1].X,g);
			l.Y2=AddPixelY(l.Y2,q[1].Y-p[1].Y,g);
		}
	}
}
