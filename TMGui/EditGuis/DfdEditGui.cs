namespace TMGui.EditGuis
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;

	using ThreatModeling.CustomSVG;
	using ThreatModeling.CustomSVG.svg;
	using ThreatModeling.DataFlowDiagram;

	/// <summary>
	/// Editor panel of a built-in (CustomSvgDfd) DFD: the diagram is drawn on the SVG canvas with
	/// the tool picked in the tool bar, and the DFD's name, description and level are kept in sync
	/// with the form. The canvas's XML is written back into DFD.Dfd on flush and unload.
	/// </summary>
	public class DfdEditGui : System.Windows.Forms.UserControl, IPelnotorControlBase
	{
		private TMGuiMainForm mainForm;
		private DFD dfd;

		/// <summary>
		/// The canvas's XML as last read from or written into the DFD; an unchanged drawing is not
		/// written back, so a DFD that was only looked at stays as it was.
		/// </summary>
		private string xml;

		/// <summary>
		/// Stays false while a DFD is being loaded or unloaded, so the text-changed handlers don't
		/// write half-loaded form values back into the DFD.
		/// </summary>
		private bool ready = false;

		private System.Windows.Forms.ToolBar ToolBar;
		private ThreatModeling.CustomSVG.svg.DfdPanel dfdPanel;
		private System.Windows.Forms.Panel LowerPanel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox LevelComboBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RichTextBox DescriptionTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox NameTextBox;
		private System.Windows.Forms.Label label1;

		public DfdEditGui()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// One toggle button per drawing tool; Arrow selects, moves and resizes.
			foreach (ToolType t in Enum.GetValues(typeof(ToolType)))
			{
				ToolBarButton b = new ToolBarButton(t.ToString());
				b.Style = ToolBarButtonStyle.ToggleButton;
				b.Tag = t;
				b.Pushed = t == ToolType.Arrow;
				this.ToolBar.Buttons.Add(b);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && Parent != null && this.dfd != null)
				UnloadDfd();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ToolBar = new System.Windows.Forms.ToolBar();
			this.dfdPanel = new ThreatModeling.CustomSVG.svg.DfdPanel();
			this.LowerPanel = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.LevelComboBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.DescriptionTextBox = new System.Windows.Forms.RichTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.NameTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.LowerPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ToolBar
			// 
			this.ToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.ToolBar.ButtonSize = new System.Drawing.Size(60, 22);
			this.ToolBar.Name = "ToolBar";
			this.ToolBar.TabIndex = 0;
			this.ToolBar.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.ToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar_ButtonClick);
			// 
			// dfdPanel
			// 
			this.dfdPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dfdPanel.Name = "dfdPanel";
			this.dfdPanel.TabIndex = 1;
			// 
			// LowerPanel
			// 
			this.LowerPanel.Controls.Add(this.groupBox1);
			this.LowerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.LowerPanel.Location = new System.Drawing.Point(0, 312);
			this.LowerPanel.Name = "LowerPanel";
			this.LowerPanel.Size = new System.Drawing.Size(480, 152);
			this.LowerPanel.TabIndex = 2;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.LevelComboBox);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.DescriptionTextBox);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.NameTextBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(376, 136);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "DFD Properties";
			// 
			// LevelComboBox
			// 
			this.LevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.LevelComboBox.Items.AddRange(new object[] {
															   "Context", "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10"});
			this.LevelComboBox.Location = new System.Drawing.Point(80, 104);
			this.LevelComboBox.Name = "LevelComboBox";
			this.LevelComboBox.Size = new System.Drawing.Size(176, 21);
			this.LevelComboBox.TabIndex = 9;
			this.LevelComboBox.SelectedIndexChanged += new System.EventHandler(this.LevelComboBox_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 23);
			this.label3.TabIndex = 8;
			this.label3.Text = "Level:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DescriptionTextBox
			// 
			this.DescriptionTextBox.Location = new System.Drawing.Point(80, 40);
			this.DescriptionTextBox.Name = "DescriptionTextBox";
			this.DescriptionTextBox.Size = new System.Drawing.Size(288, 56);
			this.DescriptionTextBox.TabIndex = 7;
			this.DescriptionTextBox.Text = "";
			this.DescriptionTextBox.TextChanged += new System.EventHandler(this.DescriptionTextBox_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 6;
			this.label2.Text = "Description:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// NameTextBox
			// 
			this.NameTextBox.Location = new System.Drawing.Point(80, 16);
			this.NameTextBox.Name = "NameTextBox";
			this.NameTextBox.Size = new System.Drawing.Size(288, 20);
			this.NameTextBox.TabIndex = 5;
			this.NameTextBox.Text = "";
			this.NameTextBox.TextChanged += new System.EventHandler(this.NameTextBox_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 23);
			this.label1.TabIndex = 4;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DfdEditGui
			// 
			this.Controls.Add(this.dfdPanel);
			this.Controls.Add(this.ToolBar);
			this.Controls.Add(this.LowerPanel);
			this.Name = "DfdEditGui";
			this.Size = new System.Drawing.Size(480, 464);
			this.LowerPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Functions

		public void LoadDfd(TreeNode tn, TMDocumentData tmData, DFD dfd, TMGuiMainForm mainForm)
		{
			this.ready = false;

			this.dfd = dfd;
			this.mainForm = mainForm;

			// A new DFD has no drawing yet and starts as an empty <svg>.
			if (dfd.Dfd != null)
				this.dfdPanel.LoadXml(dfd.Dfd.OuterXml);
			else
				this.dfdPanel.Document = new Svg();
			this.xml = this.dfdPanel.GetXml();

			this.NameTextBox.Text = dfd.Name;
			this.DescriptionTextBox.Text = dfd.Description;
			this.LevelComboBox.Text = dfd.DiagramLevel;

			// Only now may the field handlers write into the DFD.
			this.ready = true;
		}

		public void UnloadDfd()
		{
			this.ready = false;
			this.FlushDfd();
			this.dfd = null;
			this.mainForm = null;
		}

		/// <summary>
		/// Writes the drawing into the DFD, if it changed, and keeps the DFD loaded and editable.
		/// </summary>
		public void FlushDfd()
		{
			string s = this.dfdPanel.GetXml();
			if (s != this.xml)
			{
				XmlDocument d = new XmlDocument();
				d.LoadXml(s);
				this.dfd.Dfd = d;
				this.xml = s;
			}
		}

		public Bitmap GetDrawingAsBitmap()
		{
			return this.dfdPanel.GetAsBitmap();
		}

		#endregion

		void ToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			this.dfdPanel.CurrentTool = (ToolType) e.Button.Tag;
			foreach (ToolBarButton b in this.ToolBar.Buttons)
				b.Pushed = b == e.Button;
		}

		void NameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (this.ready)
			{
				this.dfd.Name = this.NameTextBox.Text;
				this.mainForm.UpdateTreeObject(this.dfd);
			}
		}

		void DescriptionTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (this.ready)
			{
				this.dfd.Description = this.DescriptionTextBox.Text;
			}
		}

		void LevelComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.ready)
			{
				// "Context" is stored as level -1; every other item in the list is a number from 0
				// to 10.
				if (this.LevelComboBox.Text == "Context")
					this.dfd.Level = -1;
				else this.dfd.Level = Int32.Parse(this.LevelComboBox.Text);
			}
		}
	}
}
