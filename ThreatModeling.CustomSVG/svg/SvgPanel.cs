using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ThreatModeling.CustomSVG.svg
{
	/// <summary>
	/// Canvas that shows an SVG drawing and edits it with the current tool. In Arrow mode the
	/// panel itself selects (click or rubber band), moves the selection and resizes a shape by a
	/// corner handle; a double click on a shape with a label opens the label editor.
	/// </summary>
	public class SvgPanel : System.Windows.Forms.Panel
	{
		private SvgPresenter root;
		private Tool tool;
		private ArrayList selection=new ArrayList();

		// Arrow mode: the last mouse point, and what the drag does
		private Point last;
		private Point bandStart;
		private Rectangle band;
		private bool banding;
		private bool moving;
		private int handle=-1;
		private ShapePresenter handleShape;

		// Layout and hit tests measure on this when no paint is under way
		private static Bitmap scratch=new Bitmap(1,1);

		public event SelectionChangeHandler SelectionChanged;

		public SvgPanel()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint|ControlStyles.OptimizedDoubleBuffer|ControlStyles.UserPaint|ControlStyles.ResizeRedraw|ControlStyles.Selectable,true);
			this.BackColor=Color.White;
			this.Document=new Svg();
		}

		/// <summary>The drawing shown; setting it builds the presenters and clears the selection.</summary>
		public Svg Document
		{
			get { return (Svg)root.shape; }
			set
			{
				root=new SvgPresenter(this,value);
				AddPresenters(root);
				selection.Clear();
				Relayout();
				Invalidate();
			}
		}

		/// <summary>The tool that handles the mouse; Arrow is the panel's own selection mode.</summary>
		public ToolType CurrentTool
		{
			get { return tool==null ? ToolType.Arrow : tool.Type; }
			set
			{
				if(tool!=null)
					tool.Dispose();
				switch(value)
				{
					case ToolType.Text: tool=new TextTool(this); break;
					case ToolType.Circle: tool=new CircleTool(this); break;
					case ToolType.Curve: tool=new CurveTool(this); break;
					case ToolType.Ellipse: tool=new EllipseTool(this); break;
					case ToolType.Line: tool=new LineTool(this); break;
					case ToolType.Rectangle: tool=new RectTool(this); break;
					case ToolType.PolyLine: tool=new PolyLineTool(this); break;
					case ToolType.Polygon: tool=new PolygonTool(this); break;
					default: tool=null; break;
				}
			}
		}

		/// <summary>Where new shapes go.</summary>
		public ContainerPresenter CurrentContainer
		{
			get { return root; }
		}

		/// <summary>The selected presenters.</summary>
		public ArrayList Selection
		{
			get { return selection; }
		}

		/// <summary>Selects s (none when null), after clearing the selection unless add is set.</summary>
		public void SelectShape(ShapePresenter s,bool add)
		{
			if(!add)
			{
				foreach(ShapePresenter p in selection)
					p.Selected=false;
				selection.Clear();
			}
			if(s!=null && !s.Selected)
			{
				s.Selected=true;
				selection.Add(s);
			}
			Invalidate();
			if(SelectionChanged!=null)
				SelectionChanged(this);
		}

		private static void AddPresenters(ContainerPresenter cp)
		{
			Container c=(Container)cp.shape;
			if(c.children==null)
				return;
			foreach(Shape s in c.children)
			{
				ShapePresenter p;
				if(s is Svg) p=new SvgPresenter(cp,(Svg)s);
				else if(s is Group) p=new GroupPresenter(cp,(Group)s);
				else if(s is Anchor) p=new AnchorPresenter(cp,(Anchor)s);
				else if(s is TSpan) p=new TSpanPresenter(cp,(TSpan)s);
				else if(s is Text) p=new TextPresenter(cp,(Text)s);
				else if(s is Image) p=new ImagePresenter(cp,(Image)s);
				else if(s is Rect) p=new RectPresenter(cp,(Rect)s);
				else if(s is Circle) p=new CirclePresenter(cp,(Circle)s);
				else if(s is Ellipse) p=new EllipsePresenter(cp,(Ellipse)s);
				else if(s is Line) p=new LinePresenter(cp,(Line)s);
				else if(s is Path) p=new PathPresenter(cp,(Path)s);
				else if(s is PolyLine) p=new PolyLinePresenter(cp,(PolyLine)s);
				else if(s is Polygon) p=new PolygonPresenter(cp,(Polygon)s);
				else continue;
				if(p is ContainerPresenter)
					AddPresenters((ContainerPresenter)p);
			}
		}

		private void Relayout()
		{
			using(Graphics g=Graphics.FromImage(scratch))
				root.Layout(g);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g=e.Graphics;
			using(Brush b=new SolidBrush(this.BackColor))
				g.FillRectangle(b,e.ClipRectangle);
			g.SmoothingMode=SmoothingMode.AntiAlias;
			root.Layout(g);
			root.Draw(g);
			root.DrawHandles(g);
			if(banding)
			{
				using(Pen p=new Pen(Color.Gray))
				{
					p.DashStyle=DashStyle.Dash;
					g.DrawRectangle(p,band);
				}
			}
			base.OnPaint(e);
		}

		// The tools listen to the events; in Arrow mode the panel handles them here
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			Relayout();
			base.OnMouseDown(e);
			if(tool!=null)
				return;
			last=new Point(e.X,e.Y);
			using(Graphics g=Graphics.FromImage(scratch))
			{
				ShapePresenter s;
				handle=root.FindHandle(e.X,e.Y,g,out s);
				handleShape=s;
				if(handle>=0)
					return;
				s=root.FindShape(e.X,e.Y,g);
				if(s!=null && s!=root)
				{
					if(!s.Selected)
						SelectShape(s,false);
					moving=true;
				}
				else
				{
					SelectShape(null,false);
					banding=true;
					bandStart=last;
					band=new Rectangle(last,Size.Empty);
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if(tool!=null || (handle<0 && !moving && !banding))
				return;
			float dx=e.X-last.X;
			float dy=e.Y-last.Y;
			last=new Point(e.X,e.Y);
			using(Graphics g=Graphics.FromImage(scratch))
			{
				if(handle>=0)
					root.MoveHandle(handleShape,handle,dx,dy,g);
				else if(moving)
					root.MoveSelection(dx,dy,g);
				root.Layout(g);
			}
			band=Rectangle.FromLTRB(Math.Min(bandStart.X,e.X),Math.Min(bandStart.Y,e.Y),Math.Max(bandStart.X,e.X),Math.Max(bandStart.Y,e.Y));
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if(tool!=null)
				return;
			if(banding)
			{
				ArrayList found=new ArrayList();
				using(Graphics g=Graphics.FromImage(scratch))
					root.FindShapesIn(g,band,found);
				foreach(ShapePresenter s in found)
					SelectShape(s,true);
			}
			banding=false;
			moving=false;
			handle=-1;
			Invalidate();
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			moving=false;
			if(tool!=null)
				return;
			ShapePresenter s;
			using(Graphics g=Graphics.FromImage(scratch))
				s=root.FindShape(last.X,last.Y,g);
			if(s!=null && s.shape is DfdTextEditableShape)
				EditText(s);
		}

		/// <summary>
		/// Edits the text of a label, or of the label lying on a shape (a new one at the shape's
		/// centre when there is none), in a DfdTextEditor. Only OK keeps the edit.
		/// </summary>
		private void EditText(ShapePresenter s)
		{
			DfdTextEditableShape es=(DfdTextEditableShape)s.shape;
			Text label=s.shape as Text;
			if(label==null)
			{
				foreach(ShapePresenter p in s.parent.children)
				{
					if(p.shape is DfdText && s.bounds.Contains(p.bounds.X+p.bounds.Width/2,p.bounds.Y+p.bounds.Height/2))
						label=(Text)p.shape;
				}
			}
			es.Editing=true;
			DfdTextEditor ed=new DfdTextEditor();
			ed.BoxText=label==null ? "" : label.Value;
			if(ed.ShowDialog()==DialogResult.OK)
			{
				if(label==null)
				{
					label=new DfdText((Container)null);
					label.X=new UnitOfMeasure(s.bounds.X+s.bounds.Width/2,UnitType.px);
					label.Y=new UnitOfMeasure(s.bounds.Y+s.bounds.Height/2,UnitType.px);
					label.TextAnchor="middle";
					s.parent.AddChild(new TextPresenter(null,label));
				}
				label.Value=ed.BoxText;
			}
			es.Editing=false;
			ed.Dispose();
			Relayout();
			Invalidate();
		}
	}
}
