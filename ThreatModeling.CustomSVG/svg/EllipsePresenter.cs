/*
 * Builds the ellipse's outline from its centre and radii, and writes a new box back by shifting
 * the centre and resizing the radii by pixel deltas in their own units.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ThreatModeling.CustomSVG.svg
{
	// <ellipse> element
	public class EllipsePresenter : ShapePresenter
	{
		// Constructor
		public EllipsePresenter(ContainerPresenter parent,Ellipse e) :
			base(parent,e)
		{
		}

		protected override GraphicsPath GetPath(Graphics g)
		{
			Ellipse e=(Ellipse)this.shape;
			// rx uses the horizontal scale and ry the vertical one, so percentages follow the
			// panel's width and height.
			float rx=CalcX(e.RX,g);
			float ry=CalcY(e.RY,g);
			GraphicsPath p=new GraphicsPath();
			p.AddEllipse(CalcX(e.CX,g)-rx,CalcY(e.CY,g)-ry,2*rx,2*ry);
			return p;
		}

		protected override void SetBox(RectangleF b,Graphics g)
		{
			Ellipse e=(Ellipse)this.shape;
			RectangleF a=this.bounds;
			// The centre follows the box centre.
			e.CX=AddPixelX(e.CX,b.Left+b.Width/2-(a.Left+a.Width/2),g);
			e.CY=AddPixelY(e.CY,b.Top+b.Height/2-(a.Top+a.Height/2),g);
			// Each radius changes by half the size change. For example, bounds 0,0,20,10 to
			// 0,0,30,10 add 5 pixels to both CX and RX.
			e.RX=AddPixelX(e.RX,(b.Width-a.Width)/2,g);
			e.RY=AddPixelY(e.RY,(b.Height-a.Height)/2,g);
		}
	}
}
