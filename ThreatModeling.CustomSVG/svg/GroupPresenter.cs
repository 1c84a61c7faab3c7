/*
 * Lays out a group's children under the group's own transform and keeps the resulting bounds for
 * hit testing and for drawing handles. Children are always searched first, and the group answers
 * only for points or handles they do not claim. When the group itself is selected, dragging a
 * corner handle or moving the selection does not touch the children. Instead each change is
 * appended to the Group's transform list as a translate or scale entry.
 */
using System;
using System.Collections;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace ThreatModeling.CustomSVG.svg
{
	// <g> element
	public class GroupPresenter : ContainerPresenter
	{
		// Constructor
		public GroupPresenter(ContainerPresenter parent,Group g) :
			base(parent,g)
		{
		}

		public override ShapePresenter FindShape(float x,float y,Graphics g)
		{
			ShapePresenter result=null;

			result=base.FindShape(x,y,g);
			// Children take priority; the group claims the point only when no child was hit and
			// the point lies inside the bounds from the last Layout.
			if(result==null && bounds.Contains(x,y))
			{
				result=this;
			}
			return result;
		}

		public override void FindShapesIn(Graphics g,RectangleF rect,ArrayList result)
		{
			base.FindShapesIn(g,rect,result);
		}

		public override int FindHandle(float x,float y,Graphics g,out ShapePresenter s)
		{
			s=null;
			int result=-1;

			// A selected group tests only its own corner handles, so handles of its children
			// cannot be grabbed while it is selected.
			if(Selected)
			{
				RectangleF[] handles;
				int i;

				handles=this.GetHandles(g);
				for(i=0;i<handles.Length;i++)
				{
					if(handles[i].Contains(x,y))
					{
						result=i;
						s=this;
						break;
					}
				}
			}
			else
			{
				result=base.FindHandle(x,y,g,out s);
			}
			return result;
		}

		public override void DrawHandles(Graphics g)
		{
			if(Selected)
			{
				Brush b1;
				Pen p1;
				RectangleF[] rect;
				int i;

				b1=System.Drawing.Brushes.White;
				p1=new Pen(Color.Black,1.0f);

				rect=this.GetHandles(g);
				g.DrawRectangle(p1,bounds.Left,bounds.Top,bounds.Width,bounds.Height);
				for(i=0;i<rect.Length;i++)
				{
					g.FillEllipse(b1,rect[i]);
					g.DrawEllipse(p1,rect[i]);
				}
			}
			// Child handles are drawn whether or not the group is selected.
			base.DrawHandles(g);
		}		

		public override void MoveHandle(ShapePresenter s,int handle,float dx,float dy,Graphics g)
		{
			if(s!=this)
			{
				base.MoveHandle(s,handle,dx,dy,g);
				return ;
			}

			float left=this.bounds.Left;
			float top=this.bounds.Top;
			float width=this.bounds.Width;
			float height=this.bounds.Height;

			// Each case moves the two edges of one corner: 0 top-left, 1 top-right, 2 bottom-left,
			// 3 bottom-right. For example, with bounds (10,10,100,50), dragging handle 3 by
			// (20,-10) gives width 120 and height 40.
			switch(handle)
			{
				case 0:
				{
					left=left+dx;
					width=width-dx;

					top=top+dy;
					height=height-dy;

					break;
				}
				case 1:
				{
					width=width+dx;

					top=top+dy;
					height=height-dy;
					break;
				}
				case 2:
				{
					left=left+dx;
					width=width-dx;

					height=height+dy;
					break;
				}
				case 3:
				{
					width=width+dx;
					height=height+dy;

					break;
				}
			}
			if(this.transform==null)
				this.transform=new Matrix();

			// The translate entry is appended before the scale entry. Dragging handle 0 by (10,5)
			// on bounds (10,10,100,50) adds Translate(10,5), then Scale(0.9,0.9).
			if(left!=this.bounds.Left || top!=this.bounds.Top)
			{
				Group g1=(Group)this.shape;
				g1.list=g1.list.Add(
					TransformType.Translate,
					left-this.bounds.Left,
					top-this.bounds.Top,
					0
					);
			}

			if(width!=this.bounds.Width
				|| height!=this.bounds.Height)
			{
				// The scale factors are ratios of the new size to the old, such as 120/100 = 1.2.
				float sx=width/this.bounds.Width;
				float sy=height/this.bounds.Height;
				Group g1=(Group)this.shape;
				g1.list=g1.list.Add(TransformType.Scale,sx,sy,0);
			}
		}
		
		public override void MoveSelection(float dx,float dy,Graphics g)
		{
			if(!Selected)
			{
				base.MoveSelection(dx,dy,g);
				return;
			}
			Group g1=(Group)this.shape;
			g1.list=g1.list.Add(TransformType.Translate,dx,dy,0);
		}


		// Get the transform and bounds
		public override RectangleF Layout(Graphics g)
		{
			Matrix save=null;
			// The graphics transform is changed only while the children lay out, and it is
			// restored afterwards.
			this.transform=this.GetTransform(g);

			if(this.transform!=null)
			{
				save=g.Transform;
				Matrix m=g.Transform.Clone();
				// The combined matrix is installed only when its M11 and M22 entries are nonzero.
				// Otherwise the children are laid out under the unchanged transform.
				m.Multiply(this.transform);
				if(m.Elements[0]!=0 && m.Elements[3]!=0)
					g.Transform=m;
			}

			this.bounds=base.Layout(g);

			if(this.transform!=null)
				g.Transform=save;
			
			return this.bounds;
		}
	}	
}
