/*
 * Presents an svg element. The root presenter holds the panel, and nested presenters reach that
 * panel through Root. GetTransform centres the drawing inside the panel when it is smaller in both
 * dimensions. For "xMinYMin meet" it also scales the viewBox uniformly. Every drawing, hit-test
 * and editing override brackets its base call with PushTransform and PopTransform, and these must
 * stay paired. Incoming points are converted to local space first, and drawing is clipped to the
 * element's size.
 */
using System.Windows.Forms;
using System.Collections;

using System.Drawing;
using System.Drawing.Drawing2D;


namespace ThreatModeling.CustomSVG.svg
{
	// <svg> element
	public class SvgPresenter :GroupPresenter
	{
		// Keep reference to the Root panel
		public SvgPanel panel;

		// Constructor
		public SvgPresenter(SvgPanel panel,Svg data) :
			base(null,data)
		{
			this.panel=panel;
		}

		// This constructor is for if the SVG is inside another one
		public SvgPresenter(ContainerPresenter parent,Svg data) :
			base(parent,data)
		{}

		// Invalidate the panel
		public void Invalidate()
		{
			// Invalidation always goes to the root presenter's panel, because nested presenters
			// have no panel of their own.
			if(this.panel==null && this!=this.Root)
			{
				this.Root.panel.Invalidate();
				return;
			}
			this.Root.panel.Invalidate();
		}

		// Get the parents ClientRectangle
		public Rectangle ClientRectangle
		{
			get 
			{ 
				// A nested presenter has no panel, so it reports an empty rectangle.
				if(this.panel==null)
					return Rectangle.Empty;
				return this.panel.ClientRectangle;
			}
		}

		public override Matrix GetTransform(Graphics g)
		{
			Svg s=(Svg)this.shape;
			// A new matrix is built on every call, so translations and scales do not build up
			// across layouts.
			this.transform=new Matrix();

			SizeF s1=this.GetSize(g);

			if(this.panel!=null)
			{
				// Centring needs both dimensions to be smaller. For example, a 400x300 drawing in
				// an 800x600 panel is translated by (200,150).
				if(s1.Width<this.panel.ClientRectangle.Width)
				{
					if(s1.Height<this.panel.ClientRectangle.Height)
					{
						this.transform.Translate(
							((float)this.panel.ClientRectangle.Width-s1.Width)/2.0f,
							((float)this.panel.ClientRectangle.Height-s1.Height)/2.0f);
					}
				}
			}

			if(s.HasViewBox)
			{
				SizeF s2=s.ViewBox.Size;
				if(s2.Width!=0 && s2.Height!=0)
				{
					// Only this exact string triggers scaling, and any other value leaves the
					// viewBox unscaled. For example, a 400x300 size with a 200x100 viewBox gives
					// zx=2 and zy=3, and both become 2.
					if(s.preserveAspectRatio=="xMinYMin meet")
					{
						float zx=s1.Width/s2.Width;
						float zy=s1.Height/s2.Height;
						if(zx<zy)
							zy=zx;
						else
							zx=zy;

						this.transform.Scale(zx,zy);
					}
				}
			}

			return this.transform;
		}

		public override void Draw(Graphics g)
		{
			Svg s=(Svg)this.shape;

			PushTransform(g);


			// The clip is intersected with (0,0,size) in local coordinates after PushTransform.
			// The saved clip is then restored after the children draw.
			Region saveClip=g.Clip;
			SizeF s0=GetSize(g);
			Region clip=saveClip.Clone();
			clip.Intersect(new Region(new RectangleF(new PointF(0,0),s0)));
			g.Clip=clip;
			
			
			base.Draw(g);

			g.Clip=saveClip;
			clip.Dispose();
			
			
			PopTransform(g);
		}

		// Find this shape at point x,y
		// This needs to be overriden since we need to
		// apply the transform to the point
		public override ShapePresenter FindShape(float x,float y,Graphics g)
		{
			PushTransform(g);
			float x1=x;
			float y1=y;

			// Move the (x,y) point to this shapes local space
			ParentToLocal(ref x1,ref y1);

			// Find the shape
			ShapePresenter result=base.FindShape(x1,y1,g);

			PopTransform(g);

			return result;
		}


		public override void FindShapesIn(Graphics g,RectangleF rect,ArrayList result)
		{
			this.PushTransform(g);
			base.FindShapesIn(g,ParentToLocal(rect),result);
			PopTransform(g);
		}

		public override int FindHandle(float x,float y,Graphics g,out ShapePresenter s)
		{
			PushTransform(g);
			ParentToLocal(ref x,ref y);

			int h=base.FindHandle(x,y,g,out s);

			PopTransform(g);

			return h;
		}

		public override void DrawHandles(Graphics g)
		{
			PushTransform(g);
			base.DrawHandles(g);
			PopTransform(g);
		}

		public override void MoveSelection(float dx,float dy,Graphics g)
		{
			PushTransform(g);
			base.MoveSelection(dx,dy,g);
			PopTransform(g);
		}

		public override void MoveHandle(ShapePresenter s,int handle,float dx,float dy,Graphics g)
		{
			PushTransform(g);

			if(s!=this)
				base.MoveHandle(s,handle,dx,dy,g);
			else
			{
				// dx and dy are offsets rather than positions, so only the linear part of the
				// transform is applied to them.
				ParentToLocalVector(ref dx,ref dy);

				Svg svg=(Svg)this.shape;

				// The handle numbers follow the same corner scheme as the other presenters: 0
				// top-left, 1 top-right, 2 bottom-left, 3 bottom-right.
				switch(handle)
				{
					case 0:
					{
						svg.X=this.AddPixelX(svg.X,dx,g);
						svg.Y=this.AddPixelY(svg.Y,dy,g);

						svg.Width=AddPixelX(svg.Width,-dx,g);
						svg.Height=AddPixelY(svg.Height,-dy,g);

						break;
					}
					case 1:
					{
						svg.Width=this.AddPixelX(svg.Width,dx,g);
						svg.Y=this.AddPixelY(svg.Y,dy,g);
						svg.Height=AddPixelY(svg.Height,-dy,g);
						break;
					}
					case 2:
					{
						svg.X=this.AddPixelX(svg.X,dx,g);
                                                
						svg.Width=AddPixelX(svg.Width,-dx,g);
						svg.Height=this.AddPixelY(svg.Height,dy,g);
						break;
					}
					case 3:
					{
						svg.Width=this.AddPixelX(svg.Width,dx,g);
						svg.Height=this.AddPixelY(svg.Height,dy,g);
						break;
					}
				}
			}
			PopTransform(g);
		}

		// Get the size of the SVG element
		public SizeF GetSize(Graphics g)
		{
			Svg s=(Svg)this.shape;

			// A missing width or height makes the element fill the panel's client area, or gives
			// an empty size when there is no panel.
			if(s.Width==null || s.Height==null)
			{
				if(this.panel==null) 
					return SizeF.Empty;
				return new SizeF(
					(float)this.panel.ClientRectangle.Width,
					(float)this.panel.ClientRectangle.Height);
			}

			return new SizeF(
				this.CalcX(s.Width,g),
				this.CalcY(s.Height,g));
		}
	}
}
