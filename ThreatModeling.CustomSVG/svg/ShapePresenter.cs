using System;
using System.Collections;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace ThreatModeling.CustomSVG.svg
{
	/// <summary>
	/// Draws one shape and hit-tests it. The container above a presenter applies the presenter's
	/// transform, so the points, deltas and Graphics that a presenter gets are in its own
	/// coordinates, and so is its bounds. Only the root SvgPresenter gets panel coordinates and
	/// applies its own transform. Layout gets the parent's Graphics and returns bounds.
	/// </summary>
	public class ShapePresenter
	{
		public Shape shape;
		public ContainerPresenter parent;
		public Matrix transform;
		public RectangleF bounds;
		public bool Selected;

		private Stack saved=new Stack();

		// Constructor: a given parent shows this presenter; its shape is already in the model
		public ShapePresenter(ContainerPresenter parent,Shape s)
		{
			this.shape=s;
			this.parent=parent;
			if(parent!=null)
				parent.children.Add(this);
		}

		public SvgPresenter Root
		{
			get
			{
				ShapePresenter p=this;
				while(p.parent!=null)
					p=p.parent;
				return p as SvgPresenter;
			}
		}

		// The outline in own coordinates, null when there is none
		protected virtual GraphicsPath GetPath(Graphics g)
		{
			return shape.path;
		}

		// Moves and sizes the shape so that its bounds become r
		protected virtual void SetBox(RectangleF r,Graphics g)
		{
			if(shape.path!=null)
				shape.path.Transform(BoxMatrix(bounds,r));
		}

		public virtual Matrix GetTransform(Graphics g)
		{
			return shape.list.ToMatrix();
		}

		public virtual RectangleF Layout(Graphics g)
		{
			this.transform=GetTransform(g);
			GraphicsPath p=GetPath(g);
			this.bounds=p==null ? RectangleF.Empty : p.GetBounds();
			return this.bounds;
		}

		public virtual void Draw(Graphics g)
		{
			GraphicsPath p=GetPath(g);
			if(p==null)
				return;
			Color c=GetPaint("fill","black","fill-opacity");
			if(!c.IsEmpty)
			{
				using(Brush b=new SolidBrush(c))
					g.FillPath(b,p);
			}
			Pen pen=GetPen(g);
			if(pen!=null)
			{
				g.DrawPath(pen,p);
				pen.Dispose();
			}
		}

		public virtual void ResolveLinks(Uri baseUri,XmlResolver r)
		{
		}

		public object GetProperty(string name)
		{
			return shape.GetProperty(name);
		}

		/// <summary>
		/// The colour of a paint property ("#rgb", "#rrggbb", "rgb(r,g,b)" or a name) with the
		/// shape's opacity; Color.Empty for "none".
		/// </summary>
		protected Color GetPaint(string name,string def,string opacity)
		{
			object o=GetProperty(name);
			string s=o==null ? def : o.ToString().Trim();
			if(s=="none")
				return Color.Empty;
			Color c;
			if(s.StartsWith("#"))
			{
				if(s.Length==4)
					s="#"+s[1]+s[1]+s[2]+s[2]+s[3]+s[3];
				c=Color.FromArgb(255,Color.FromArgb(int.Parse(s.Substring(1),NumberStyles.HexNumber)));
			}
			else if(s.StartsWith("rgb("))
			{
				string[] v=s.Substring(4).TrimEnd(')').Split(',');
				c=Color.FromArgb(int.Parse(v[0].Trim()),int.Parse(v[1].Trim()),int.Parse(v[2].Trim()));
			}
			else
				c=Color.FromName(s);
			float a=shape.GetOpacity("opacity")*shape.GetOpacity(opacity);
			return Color.FromArgb((int)(c.A*a),c);
		}

		// The stroke pen, null for no stroke
		protected Pen GetPen(Graphics g)
		{
			Color c=GetPaint("stroke","none","stroke-opacity");
			if(c.IsEmpty)
				return null;
			object w=GetProperty("stroke-width");
			return new Pen(c,w==null ? 1 : CalcX(UnitOfMeasure.Parse(w.ToString()),g));
		}

		public float CalcX(UnitOfMeasure u,Graphics g)
		{
			return Calc(u,g,g.DpiX,true);
		}

		public float CalcY(UnitOfMeasure u,Graphics g)
		{
			return Calc(u,g,g.DpiY,false);
		}

		private float Calc(UnitOfMeasure u,Graphics g,float dpi,bool horizontal)
		{
			if(u==null)
				return 0;
			switch(u.UnitType)
			{
				case UnitType.pt: return u.Measure*dpi/72;
				case UnitType.pc: return u.Measure*dpi/6;
				case UnitType.@in: return u.Measure*dpi;
				case UnitType.cm: return u.Measure*dpi/2.54f;
				case UnitType.mm: return u.Measure*dpi/25.4f;
				case UnitType.em: return u.Measure*FontSize(g);
				case UnitType.ex: return u.Measure*FontSize(g)/2;
				case UnitType.percent:
				{
					// Percentages are of the panel's size
					SvgPresenter r=Root;
					if(r==null || r.panel==null)
						return 0;
					return u.Measure/100*(horizontal ? r.panel.ClientRectangle.Width : r.panel.ClientRectangle.Height);
				}
			}
			return u.Measure;
		}

		// font-size in pixels, 12 when unset or relative
		protected float FontSize(Graphics g)
		{
			UnitOfMeasure u=UnitOfMeasure.Parse(GetProperty("font-size") as string);
			if(u==null || u.UnitType==UnitType.em || u.UnitType==UnitType.ex || u.UnitType==UnitType.percent)
				return 12;
			return CalcY(u,g);
		}

		// Adds dx pixels to u, keeping u's unit
		public UnitOfMeasure AddPixelX(UnitOfMeasure u,float dx,Graphics g)
		{
			if(u==null)
				return new UnitOfMeasure(dx,UnitType.px);
			return new UnitOfMeasure(u.Measure+dx/CalcX(new UnitOfMeasure(1,u.UnitType),g),u.UnitType);
		}

		public UnitOfMeasure AddPixelY(UnitOfMeasure u,float dy,Graphics g)
		{
			if(u==null)
				return new UnitOfMeasure(dy,UnitType.px);
			return new UnitOfMeasure(u.Measure+dy/CalcY(new UnitOfMeasure(1,u.UnitType),g),u.UnitType);
		}

		public void PushTransform(Graphics g)
		{
			saved.Push(g.Transform);
			if(this.transform!=null)
				g.MultiplyTransform(this.transform);
		}

		public void PopTransform(Graphics g)
		{
			g.Transform=(Matrix)saved.Pop();
		}

		private Matrix Inverse()
		{
			Matrix m=this.transform==null ? new Matrix() : this.transform.Clone();
			m.Invert();
			return m;
		}

		public void ParentToLocal(ref float x,ref float y)
		{
			PointF[] p={new PointF(x,y)};
			Inverse().TransformPoints(p);
			x=p[0].X;
			y=p[0].Y;
		}

		public RectangleF ParentToLocal(RectangleF r)
		{
			return MapBox(Inverse(),r);
		}

		public void ParentToLocalVector(ref float x,ref float y)
		{
			PointF[] p={new PointF(x,y)};
			Inverse().TransformVectors(p);
			x=p[0].X;
			y=p[0].Y;
		}

		// Panel coordinates to this presenter's own coordinates
		public PointF GlobalToLocal(float x,float y)
		{
			Matrix m=new Matrix();
			for(ShapePresenter p=this;p!=null;p=p.parent)
			{
				if(p.transform!=null)
					m.Multiply(p.transform,MatrixOrder.Append);
			}
			m.Invert();
			PointF[] pt={new PointF(x,y)};
			m.TransformPoints(pt);
			return pt[0];
		}

		public PointF GlobalToLocal(PointF p)
		{
			return GlobalToLocal(p.X,p.Y);
		}

		public float LocalToGlobalDistance(float d,Graphics g)
		{
			PointF[] v={new PointF(d,0)};
			g.Transform.TransformVectors(v);
			return (float)Math.Sqrt(v[0].X*v[0].X+v[0].Y*v[0].Y);
		}

		// The bounding box of r mapped through m
		protected static RectangleF MapBox(Matrix m,RectangleF r)
		{
			if(m==null)
				return r;
			PointF[] p={new PointF(r.Left,r.Top),new PointF(r.Right,r.Top),new PointF(r.Left,r.Bottom),new PointF(r.Right,r.Bottom)};
			m.TransformPoints(p);
			float x0=p[0].X,y0=p[0].Y,x1=p[0].X,y1=p[0].Y;
			foreach(PointF q in p)
			{
				x0=Math.Min(x0,q.X);
				y0=Math.Min(y0,q.Y);
				x1=Math.Max(x1,q.X);
				y1=Math.Max(y1,q.Y);
			}
			return RectangleF.FromLTRB(x0,y0,x1,y1);
		}

		// The matrix that maps the box from onto the box to
		protected static Matrix BoxMatrix(RectangleF from,RectangleF to)
		{
			Matrix m=new Matrix();
			m.Translate(to.Left,to.Top);
			m.Scale(from.Width==0 ? 1 : to.Width/from.Width,from.Height==0 ? 1 : to.Height/from.Height);
			m.Translate(-from.Left,-from.Top);
			return m;
		}

		public RectangleF[] GetHandles(Graphics g)
		{
			return GetRectHandles(g,this.bounds);
		}

		// Handles 0 to 3 at the top-left, top-right, bottom-left and bottom-right corners, 8 pixels wide
		public RectangleF[] GetRectHandles(Graphics g,RectangleF r)
		{
			float h=4/LocalToGlobalDistance(1,g);
			return new RectangleF[] {
				new RectangleF(r.Left-h,r.Top-h,2*h,2*h),
				new RectangleF(r.Right-h,r.Top-h,2*h,2*h),
				new RectangleF(r.Left-h,r.Bottom-h,2*h,2*h),
				new RectangleF(r.Right-h,r.Bottom-h,2*h,2*h)};
		}

		/// <summary>A filled shape is hit inside, any shape within 4 pixels of its outline.</summary>
		public virtual ShapePresenter FindShape(float x,float y,Graphics g)
		{
			GraphicsPath p=GetPath(g);
			if(p==null)
				return null;
			if(!GetPaint("fill","black","fill-opacity").IsEmpty && p.IsVisible(x,y))
				return this;
			Pen pen=GetPen(g);
			float w=(pen==null ? 0 : pen.Width)+8/LocalToGlobalDistance(1,g);
			using(Pen hit=new Pen(Color.Black,w))
			{
				if(p.IsOutlineVisible(x,y,hit))
					return this;
			}
			return null;
		}

		public virtual void FindShapesIn(Graphics g,RectangleF rect,ArrayList result)
		{
			if(rect.Contains(this.bounds))
				result.Add(this);
		}

		public virtual int FindHandle(float x,float y,Graphics g,out ShapePresenter s)
		{
			s=null;
			if(!Selected)
				return -1;
			RectangleF[] handles=GetHandles(g);
			for(int i=0;i<handles.Length;i++)
			{
				if(handles[i].Contains(x,y))
				{
					s=this;
					return i;
				}
			}
			return -1;
		}

		public virtual void DrawHandles(Graphics g)
		{
			if(!Selected)
				return;
			using(Pen p1=new Pen(Color.Black,0))
			{
				foreach(RectangleF r in GetHandles(g))
				{
					g.FillEllipse(Brushes.White,r);
					g.DrawEllipse(p1,r);
				}
			}
		}

		public virtual void MoveSelection(float dx,float dy,Graphics g)
		{
			if(Selected)
				SetBox(new RectangleF(bounds.X+dx,bounds.Y+dy,bounds.Width,bounds.Height),g);
		}

		// Handles 0 to 3 move the top-left, top-right, bottom-left and bottom-right corner
		public virtual void MoveHandle(ShapePresenter s,int handle,float dx,float dy,Graphics g)
		{
			if(s!=this)
				return;
			float left=bounds.Left,top=bounds.Top,right=bounds.Right,bottom=bounds.Bottom;
			if(handle==0 || handle==2)
				left+=dx;
			else
				right+=dx;
			if(handle==0 || handle==1)
				top+=dy;
			else
				bottom+=dy;
			SetBox(RectangleF.FromLTRB(left,top,right,bottom),g);
		}
	}
}
