/*
 * Lays out, draws and hit-tests an SVG text element together with its child spans. Layout turns
 * the baseline point into a box using the font's ascent and the text-anchor, then joins that box
 * with the children's boxes. Draw computes the same box again to place the string, and hit tests
 * read the bounds from the last Layout.
 */
using System.Collections;
using System.Drawing;

namespace ThreatModeling.CustomSVG.svg
{
	// <text> element: x,y is the baseline, text-anchor aligns each line at x
	public class TextPresenter : ContainerPresenter
	{
		// Constructor
		public TextPresenter(ContainerPresenter parent,Text t) :
			base(parent,t)
		{
		}

		private Font GetFont(Graphics g)
		{
			string family=GetProperty("font-family") as string;
			// Quotes and blanks around font-family are trimmed; without one, Arial is used, sized
			// in pixels.
			return new Font(family==null ? "Arial" : family.Trim('\'','"',' '),FontSize(g),GraphicsUnit.Pixel);
		}

		// The box of the own text; a tspan without x or y takes its text's
		private RectangleF TextBox(Graphics g,Font f,StringFormat sf)
		{
			Text t=(Text)this.shape;
			Text pt=this.parent==null ? null : this.parent.shape as Text;
			float x=CalcX(t.X!=null || pt==null ? t.X : pt.X,g)+CalcX(t.dX,g);
			float y=CalcY(t.Y!=null || pt==null ? t.Y : pt.Y,g)+CalcY(t.dY,g);
			// Lifts the baseline to the top of the box by the ascent in pixels: a 16 px font with
			// cell ascent 1800 of em height 2000 lifts y by 14.4.
			y-=f.Size*f.FontFamily.GetCellAscent(f.Style)/f.FontFamily.GetEmHeight(f.Style);
			SizeF size=g.MeasureString(t.Value==null ? "" : t.Value,f,new PointF(0,0),sf);
			string anchor=GetProperty("text-anchor") as string;
			if(anchor=="middle")
			{
				// A 40 px wide string anchored middle at x 100 starts at 80; the alignment set on
				// sf is what Draw passes to DrawString.
				x-=size.Width/2;
				sf.Alignment=StringAlignment.Center;
			}
			else if(anchor=="end")
			{
				x-=size.Width;
				sf.Alignment=StringAlignment.Far;
			}
			return new RectangleF(x,y,size.Width,size.Height);
		}

		public override RectangleF Layout(Graphics g)
		{
			RectangleF r=base.Layout(g);
			using(Font f=GetFont(g))
			{
				RectangleF own=TextBox(g,f,new StringFormat(StringFormatFlags.NoWrap));
				this.bounds=this.children.Count==0 ? own : RectangleF.Union(own,r);
			}
			return this.bounds;
		}

		public override void Draw(Graphics g)
		{
			Text t=(Text)this.shape;
			Color c=GetPaint("fill","black","fill-opacity");
			if(t.Value!=null && !c.IsEmpty)
			{
				using(Font f=GetFont(g))
				using(Brush b=new SolidBrush(c))
				{
					StringFormat sf=new StringFormat(StringFormatFlags.NoWrap);
					g.DrawString(t.Value,f,b,TextBox(g,f,sf),sf);
				}
			}
			base.Draw(g);
		}

		// The text is picked and moved as a whole, tspans included
		public override ShapePresenter FindShape(float x,float y,Graphics g)
		{
			return this.bounds.Contains(x,y) ? this : null;
		}

		public override void FindShapesIn(Graphics g,RectangleF rect,ArrayList result)
		{
			// Only a text whose whole box lies inside the band is taken.
			if(rect.Contains(this.bounds))
				result.Add(this);
		}

		// Text is moved, not sized
		protected override void SetBox(RectangleF r,Graphics g)
		{
			Text t=(Text)this.shape;
			t.X=AddPixelX(t.X,r.Left-this.bounds.Left,g);
			t.Y=AddPixelY(t.Y,r.Top-this.bounds.Top,g);
		}
	}
}
