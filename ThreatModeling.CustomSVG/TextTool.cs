/*
 * Places a text element at each click and builds its string from the keyboard. A press creates an
 * empty Text at the local click point, adds its presenter and puts the insertion index at 0.
 * Printable keys are inserted at that index in OnKeyPress. Backspace is handled in OnKeyDown.
 * Every edit repaints the panel.
 */
using System.Drawing;
using System.Windows.Forms;
using ThreatModeling.CustomSVG.svg;

namespace ThreatModeling.CustomSVG
{
	public class TextTool : Tool
	{
		Text text;
		TextPresenter tp;
		/// <summary>
		/// Index in text.Value where the next typed character goes.
		/// </summary>
		int insertPos;
		public TextTool(SvgPanel g) : base(g, ToolType.Text)
		{
		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			ContainerPresenter parent = this.panel.CurrentContainer;
			PointF pt = parent.GlobalToLocal(new PointF(e.X,e.Y));
		
			text = new Text((Container)null);
			// Starts empty so the first key press builds the string from nothing.
			text.Value = "";
			insertPos = 0;
			text.X = new UnitOfMeasure(pt.X, UnitType.px);
			text.Y = new UnitOfMeasure(pt.Y, UnitType.px);
			tp = new TextPresenter(null, text);
			parent.AddChild(tp);
			this.panel.Invalidate();
		}

		protected override void OnKeyDown(object sender, KeyEventArgs e)
		{
			base.OnKeyDown (sender, e);
			switch(e.KeyCode)
			{
				case Keys.Back:
					if (this.insertPos > 0)
					{
						string right = this.insertPos < text.Value.Length ? 
							text.Value.Substring(this.insertPos+1) : "";
						text.Value = text.Value.Substring(0, this.insertPos-1) + right;
						--insertPos;
					}
					// Marked handled even when nothing was removed, so Backspace at position 0 is
					// still consumed.
					e.Handled = true;
					Invalidate();
					break;
				case Keys.Escape:
					break;
			}
		}
		
		private void Invalidate()
		{
			this.panel.Invalidate();

		}
		protected override void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			// Keystrokes before the first click are ignored because text is still null. Control
			// characters such as Backspace are also skipped here.
			if (text != null && !char.IsControl(e.KeyChar))
			{
				string right = this.insertPos < text.Value.Length ? 
					text.Value.Substring(this.insertPos+1) : "";
				text.Value = text.Value.Substring(0, this.insertPos) +
					e.KeyChar + right;
				++insertPos;
				Invalidate();
			}
		}
		public override void Dispose()
		{
			base.Dispose ();
			CleanupTextCursor();
			Invalidate();
		}

		void AddTextCursor() 
		{
		}

		void MoveTextCursor() 
		{
		}

		void CleanupTextCursor()
		{
		}
	}
}
