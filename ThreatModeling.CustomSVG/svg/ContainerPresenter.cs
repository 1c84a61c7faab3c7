using System;
using System.Collections;
using System.Drawing;

namespace ThreatModeling.CustomSVG.svg
{
	/// <summary>
	/// Presenter of a shape with children. Each child gets points, deltas and the Graphics in its
	/// own coordinates: the container maps them through the child's transform.
	/// </summary>
	public class ContainerPresenter : ShapePresenter
	{
		public ArrayList children=new ArrayList();

		// Constructor
		public ContainerPresenter(ContainerPresenter parent,Container c) :
			base(parent,c)
		{
		}

		/// <summary>
		/// Adds a new shape: the presenter joins this presenter and its shape joins this
		/// container, so it is drawn and saved.
		/// </summary>
		public void AddChild(ShapePresenter child)
		{
			children.Add(child);
			child.parent=this;
			((Container)this.shape).AddChild(child.shape);
		}

		// Bounds of the children, in own coordinates
		public override RectangleF Layout(Graphics g)
		{
			this.transform=GetTransform(g);
			RectangleF r=RectangleF.Empty;
			bool first=true;
			foreach(ShapePresenter c in children)
			{
				RectangleF b=MapBox(c.transform,c.Layout(g));
				r=first ? b : RectangleF.Union(r,b);
				first=false;
			}
			this.bounds=r;
			return r;
		}

		public override void Draw(Graphics g)
		{
			foreach(ShapePresenter c in children)
			{
				if(!c.shape.Visible)
					continue;
				c.PushTransform(g);
				c.Draw(g);
				c.PopTransform(g);
			}
		}

		// The last drawn child is on top, so it is tried first
		public override ShapePresenter FindShape(float x,float y,Graphics g)
		{
			for(int i=children.Count-1;i>=0;i--)
			{
				ShapePresenter c=(ShapePresenter)children[i];
				if(!c.shape.Visible)
					continue;
				float x1=x,y1=y;
				c.ParentToLocal(ref x1,ref y1);
				c.PushTransform(g);
				ShapePresenter result=c.FindShape(x1,y1,g);
				c.PopTransform(g);
				if(result!=null)
					return result;
			}
			return null;
		}

		public override void FindShapesIn(Graphics g,RectangleF rect,ArrayList result)
		{
			foreach(ShapePresenter c in children)
			{
				c.PushTransform(g);
				c.FindShapesIn(g,c.ParentToLocal(rect),result);
				c.PopTransform(g);
			}
		}

		public override int FindHandle(float x,float y,Graphics g,out ShapePresenter s)
		{
			int h=base.FindHandle(x,y,g,out s);
			for(int i=children.Count-1;i>=0 && h<0;i--)
			{
				ShapePresenter c=(ShapePresenter)children[i];
				float x1=x,y1=y;
				c.ParentToLocal(ref x1,ref y1);
				c.PushTransform(g);
				h=c.FindHandle(x1,y1,g,out s);
				c.PopTransform(g);
			}
			return h;
		}

		public override void DrawHandles(Graphics g)
		{
			base.DrawHandles(g);
			foreach(ShapePresenter c in children)
			{
				c.PushTransform(g);
				c.DrawHandles(g);
				c.PopTransform(g);
			}
		}

		public override void MoveSelection(float dx,float dy,Graphics g)
		{
			if(Selected)
			{
				base.MoveSelection(dx,dy,g);
				return;
			}
			foreach(ShapePresenter c in children)
			{
				float dx1=dx,dy1=dy;
				c.ParentToLocalVector(ref dx1,ref dy1);
				c.PushTransform(g);
				c.MoveSelection(dx1,dy1,g);
				c.PopTransform(g);
			}
		}

		public override void MoveHandle(ShapePresenter s,int handle,float dx,float dy,Graphics g)
		{
			if(s==this)
			{
				base.MoveHandle(s,handle,dx,dy,g);
				return;
			}
			foreach(ShapePresenter c in children)
			{
				float dx1=dx,dy1=dy;
				c.ParentToLocalVector(ref dx1,ref dy1);
				c.PushTransform(g);
				c.MoveHandle(s,handle,dx1,dy1,g);
				c.PopTransform(g);
			}
		}
	}
}
