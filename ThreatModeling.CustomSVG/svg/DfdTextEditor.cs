/*
 * A fixed tool window that edits one string in a docked rich text box. The caller sets BoxText
 * before showing it; loading puts that text in the box fully selected, each edit copies the box
 * back into BoxText, and Escape closes the window with an OK result.
 */
namespace ThreatModeling.CustomSVG.svg
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;

	public class DfdTextEditor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox LabelTextBox;
		/// <summary>
		/// Kept in step with the box by TextChanged, so it holds the edited text after closing.
		/// </summary>
		private string _BoxText = "none" ;
		private System.ComponentModel.Container components = null;

		public DfdTextEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.LabelTextBox = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// LabelTextBox
			// 
			this.LabelTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabelTextBox.HideSelection = false;
			this.LabelTextBox.Location = new System.Drawing.Point(0, 0);
			this.LabelTextBox.Multiline = true;
			this.LabelTextBox.Name = "LabelTextBox";
			this.LabelTextBox.Size = new System.Drawing.Size(210, 138);
			this.LabelTextBox.TabIndex = 0;
			this.LabelTextBox.Text = "none";
			this.LabelTextBox.WordWrap = false;
			this.LabelTextBox.TextChanged += new EventHandler(LabelTextBox_TextChanged);
			this.LabelTextBox.KeyDown += new KeyEventHandler(LabelTextBox_KeyDown);
			
			this.LabelTextBox.ScrollBars = RichTextBoxScrollBars.Both;
			// 
			// DfdTextEditor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(210, 138);
			this.Controls.Add(this.LabelTextBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "DfdTextEditor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DfdTextEditor";
			this.Load += new System.EventHandler(this.DfdTextEditor_Load);
			this.ResumeLayout(false);

		}
		#endregion	
		
		private void DfdTextEditor_Load(object sender, System.EventArgs e)
		{
			LabelTextBox.Text = _BoxText ;
			LabelTextBox.SelectAll() ;
		}

		public string BoxText
		{
			set{ _BoxText = value ; }   
			get{ return _BoxText ; }
		}

		private EventHandler endEditHandler;
		public event EventHandler EndEdit
		{
			// Synchronized locks the instance, so concurrent subscriptions don't lose handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				endEditHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				endEditHandler -= value;
			}
		}
		private void OnEditEnd(EventArgs e)
		{
			if(endEditHandler != null) {
				endEditHandler(this, e);
			}
		}

		public void SelectAll() {
			LabelTextBox.SelectAll() ;
		}

		private void LabelTextBox_TextChanged(object sender, EventArgs e)
		{
			_BoxText = LabelTextBox.Text ;
		}

		private void LabelTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				// Escape accepts rather than cancels: the result is OK and the typed text stays in
				// BoxText.
				DialogResult = DialogResult.OK ;
				Close() ;
			}
		}
	}
}
