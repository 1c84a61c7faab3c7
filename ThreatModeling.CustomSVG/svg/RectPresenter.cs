/*
 * Builds the rectangle's outline from its position and size, and turns a new box into pixel deltas
 * that are added to X, Y, Width and Height in their own units.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ThreatModeling.CustomSVG.svg
{
	// <rect> element
	public class RectPresenter : ShapePresenter
	{
		// Constructor
		public RectPresenter(ContainerPresenter parent,Rect r) :
			base(parent,r)
		{
		}

		protected override GraphicsPath GetPath(Graphics g)
		{
			Rect r=(Rect)this.shape;
			GraphicsPath p=new GraphicsPath();
			p.AddRectangle(new RectangleF(CalcX(r.X,g),CalcY(r.Y,g),CalcX(r.Width,g),CalcY(r.Height,g)));
			return p;
		}

		protected override void SetBox(RectangleF b,Graphics g)
		{
			Rect r=(Rect)this.shape;
			// Example: dragging handle 0 right by 5 on bounds 10,10,40,20 gives b = 15,10,35,20,
			// so X gains 5 and Width loses 5.
			r.X=AddPixelX(r.X,b.Left-this.bounds.Left,g);
			r.Y=AddPixelY(r.Y,b.Top-this.bounds.Top,g);
			r.Width=AddPixelX(r.Width,b.Width-this.bounds.Width,g);
			r.Height=AddPixelY(r.Height,b.Height-this.bounds.Height,g);
		}
	}
}
