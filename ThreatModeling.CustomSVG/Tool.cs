/*
 * Gives the drawing tools a shared base: the constructor hooks seven of the panel's mouse and key
 * events to virtual handlers, subclasses override those they need, and Dispose unhooks the same
 * seven. The key handlers keep CtrlKey in step with the Ctrl modifier for overrides that call the
 * base.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ThreatModeling.CustomSVG.svg;

namespace ThreatModeling.CustomSVG
{
	///
	/// <summary>Base of the drawing tools: listens to the panel's mouse and key events until
	/// disposed.</summary>
	public abstract class Tool
	{
		/// <summary>The panel drawn on.</summary>
		protected SvgPanel panel;
		/// <summary>True while the Ctrl key is down.</summary>
		protected bool CtrlKey;
		ToolType type;

		public Tool(SvgPanel g, ToolType type)
		{
			this.panel = g;
			this.type = type;
			g.MouseDown += new MouseEventHandler(OnMouseDown);
			g.MouseMove += new MouseEventHandler(OnMouseMove);
			g.MouseUp += new MouseEventHandler(OnMouseUp);
			g.DoubleClick += new EventHandler(OnDoubleClick);
			g.KeyDown += new KeyEventHandler(OnKeyDown);
			g.KeyUp += new KeyEventHandler(OnKeyUp);
			g.KeyPress += new KeyPressEventHandler(OnKeyPress);
		}

		public ToolType Type
		{
			get { return type; }
		}

		/// <summary>The box spanned by two corners, with positive width and height.</summary>
		protected RectangleF NormalizedBounds(PointF a, PointF b)
		{
			// Corners (5,8) and (2,3) give the box from (2,3) to (5,8), width 3 and height 5,
			// whichever corner comes first.
			return RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
		}

		protected virtual void OnMouseDown(object sender, MouseEventArgs e)
		{
		}

		protected virtual void OnMouseMove(object sender, MouseEventArgs e)
		{
		}

		protected virtual void OnMouseUp(object sender, MouseEventArgs e)
		{
		}

		protected virtual void OnDoubleClick(object sender, EventArgs e)
		{
		}

		protected virtual void OnKeyDown(object sender, KeyEventArgs e)
		{
			this.CtrlKey = e.Control;
		}

		protected virtual void OnKeyUp(object sender, KeyEventArgs e)
		{
			this.CtrlKey = e.Control;
		}

		protected virtual void OnKeyPress(object sender, KeyPressEventArgs e)
		{
		}

		public virtual void Dispose()
		{
			// A new delegate for the same instance method equals the one added in the constructor,
			// so it is removed; without Dispose the panel keeps calling this tool.
			panel.MouseDown -= new MouseEventHandler(OnMouseDown);
			panel.MouseMove -= new MouseEventHandler(OnMouseMove);
			panel.MouseUp -= new MouseEventHandler(OnMouseUp);
			panel.DoubleClick -= new EventHandler(OnDoubleClick);
			panel.KeyDown -= new KeyEventHandler(OnKeyDown);
			panel.KeyUp -= new KeyEventHandler(OnKeyUp);
			panel.KeyPress -= new KeyPressEventHandler(OnKeyPress);
		}
	}
}
