/*
 * Builds the circle's outline in pixels from its centre and radius, and writes a new box back into
 * that centre and radius. The changes are stored as pixel deltas in each value's own unit. SetBox
 * depends on bounds from the latest Layout.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ThreatModeling.CustomSVG.svg
{
	// <circle> element
	public class CirclePresenter : ShapePresenter
	{
		// Constructor
		public CirclePresenter(ContainerPresenter parent,Circle c) :
			base(parent,c)
		{
		}

		protected override GraphicsPath GetPath(Graphics g)
		{
			Circle c=(Circle)this.shape;
			// Both axes use the horizontal scale, so the path stays round and a percentage radius
			// is taken of the panel's width.
			float r=CalcX(c.R,g);
			GraphicsPath p=new GraphicsPath();
			// For example, cx 50 and r 10 give the square 40,40,20,20.
			p.AddEllipse(CalcX(c.CX,g)-r,CalcY(c.CY,g)-r,2*r,2*r);
			return p;
		}

		// The circle fits the box's smaller side, anchored at its top-left corner
		protected override void SetBox(RectangleF b,Graphics g)
		{
			Circle c=(Circle)this.shape;
			// For a circle's path the bounds width is twice the old radius.
			float r0=this.bounds.Width/2;
			float r1=Math.Min(b.Width,b.Height)/2;
			// Example: with old bounds 40,40,20,20 and b = 30,40,40,30, r1 is 15 and the new
			// centre is (45,55), so CX changes by -5, CY by +5 and R by +5.
			c.CX=AddPixelX(c.CX,b.Left+r1-(this.bounds.Left+r0),g);
			c.CY=AddPixelY(c.CY,b.Top+r1-(this.bounds.Top+r0),g);
			c.R=AddPixelX(c.R,r1-r0,g);
		}
	}
}
