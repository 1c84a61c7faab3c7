/*
 * Loads an external bitmap and draws it into a rectangle, or draws the load error in red text in
 * its place. ResolveLinks has to run before Draw, or there is no bitmap to draw. Handles sit on
 * the rectangle's corners. Dragging a handle or the selection edits the shape's X, Y, Width and
 * Height through AddPixelX and AddPixelY.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;


namespace ThreatModeling.CustomSVG.svg
{
	// <image> element
	public class ImagePresenter : ShapePresenter
	{
		// Image data
		Bitmap _bitmap;
		RectangleF _bounds;

		// Errors
		string _error;

		// Constructors
		public ImagePresenter(ContainerPresenter parent,Image s) :
			base(parent,s)
		{
		}
		

		// Resolve external resources
		public override void ResolveLinks(Uri baseUri,XmlResolver r)
		{
			try
			{
				Uri u=r.ResolveUri(baseUri,((Image)this.shape).href);
				// Any failure, whether in resolving, fetching or the Bitmap cast, leaves _bitmap
				// null and keeps only the exception message, which Draw then shows.
				this._bitmap=(Bitmap)r.GetEntity(u,"",typeof(Bitmap));
			}
			catch(Exception ex)
			{
				this._error=ex.Message;
			}
		}
	
		
		// Draw to a graphics surface
		public override void Draw(Graphics g)
		{
			if(this._bitmap!=null)
			{
				object o=GetProperty("opacity");
				// Opacity is applied only when the property is a float. Any other value draws the
				// bitmap unmodified.
				if(o is float)
				{
					ColorMatrix cm=new ColorMatrix();
					// Matrix33 scales each pixel's alpha, so an opacity of 0.5 halves it.
					cm.Matrix33=(float)o;
					ImageAttributes ia=new ImageAttributes();
					ia.SetColorMatrix(
						cm,
						ColorMatrixFlag.Default,
						ColorAdjustType.Bitmap
						);
					// The whole bitmap is the source in pixels, and the destination corners are
					// truncated to integers, so a left edge of 10.7 becomes 10.
					g.DrawImage(
						this._bitmap,
						new Rectangle(
						(int)_bounds.Left,
						(int)_bounds.Top,
						(int)_bounds.Width,
						(int)_bounds.Height),
						0,
						0,
						this._bitmap.Width,
						this._bitmap.Height,
						GraphicsUnit.Pixel,
						ia);
					
				}
				else
					g.DrawImage( this._bitmap, _bounds );
			}
			else
			{
				g.DrawString(this._error,new Font("Verdana",10,FontStyle.Bold),Brushes.Red,this._bounds);
			}
		}

		public override void DrawHandles(Graphics g)
		{
			Brush b1=System.Drawing.Brushes.White;
			Pen p1=new System.Drawing.Pen(Color.Black,1);

			float r=LocalToGlobalDistance(5,g);

			RectangleF[] rects=this.GetRectHandles(g,_bounds);
			for(int i=0;i<rects.Length;i++)
			{
				g.FillEllipse(b1,rects[i]);
				g.DrawEllipse(p1,rects[i]);
			}
		}

		public override void MoveHandle(
			ShapePresenter s,int handle,float dx,float dy,Graphics g)
		{
			base.MoveHandle(s,handle,dx,dy,g);

			Rect r=(Rect)this.shape;

			switch(handle)
			{
				// When X moves, Width changes by the opposite amount so the far edge stays put.
				// For example, handle 0 dragged by dx=5 adds 5 to X and removes 5 from Width.
				case 0:
				{
					r.X=this.AddPixelX(r.X,dx,g);
					r.Width=this.AddPixelX(r.Width,-dx,g);

					r.Y=this.AddPixelY(r.Y,dy,g);
					r.Height=this.AddPixelY(r.Height,-dy,g);
					break;
				}
				case 1:
				{
					r.Width=this.AddPixelX(r.Width,dx,g);
					r.Y=this.AddPixelY(r.Y,dy,g);
					r.Height=this.AddPixelY(r.Height,-dy,g);
					break;
				}
				case 2:
				{
					r.X=this.AddPixelX(r.X,dx,g);
					r.Width=this.AddPixelX(r.Width,-dx,g);

					r.Height=this.AddPixelY(r.Height,dy,g);
					break;
				}
				case 3:
				{
					r.Width=this.AddPixelX(r.Width,dx,g);
					r.Height=this.AddPixelY(r.Height,dy,g);
					break;
				}
			}
		}

		public override void MoveSelection(float dx,float dy,Graphics g)
		{
			Rect r=(Rect)this.shape;

			r.X=this.AddPixelX(r.X,dx,g);
			r.Y=this.AddPixelY(r.Y,dy,g);
		}
	}
}
