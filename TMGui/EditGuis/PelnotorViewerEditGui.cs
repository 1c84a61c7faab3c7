/*
 * Edits one data flow diagram through an embedded ActiveX viewer control and fields for name,
 * description and level. LoadDfd writes the diagram to a temporary file named after its Guid,
 * loads that file into the viewer and fills the fields. The ready flag stays false meanwhile, so
 * the change handlers do not write back. Once ready, field edits go straight into the diagram
 * object, and a name edit also refreshes the main form's tree. UseAlternateDfd picks whether the
 * diagram is held as raw bytes (.vsd) or as an XmlDocument (.vdx), and the load button replaces it
 * from a file the user picks.
 */
namespace TMGui.EditGuis
{
	using System;
	using System.IO;
	using System.Xml;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using ThreatModeling;
	using DataFlowDiagram = ThreatModeling.DataFlowDiagram;
	using Microsoft.Win32;

	/// <summary>
	/// Summary description for PelnotorViewerGui.
	/// </summary>
	public class PelnotorViewerEditGui : System.Windows.Forms.UserControl, IPelnotorControlBase
	{
		private System.Windows.Forms.Panel LowerPanel;
		private System.Windows.Forms.Button ExportFileButton;
		private System.Windows.Forms.Button LoadFileButton;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox LevelComboBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RichTextBox DescriptionTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox NameTextBox;
		private System.Windows.Forms.Label label1;
		private AxPelnotorViewer.AxViewer PelnotorViewerControl;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private TreeNode tn;
		private TMDocumentData tmData;
		private TMGuiMainForm mainForm;
		private DataFlowDiagram.DFD dfd;
		/// <summary>
		/// False while LoadDfd fills the fields and after UnloadDfd. Every change handler does
		/// nothing until it is true.
		/// </summary>
		private bool ready = false;		
		/// <summary>
		/// Temporary path for the current diagram, set by LoadDfd through GetFilename.
		/// </summary>
		private String filename = "";		

		public PelnotorViewerEditGui()
		{
      InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Removes the handler added in the Load handler. A new delegate over the same
				// method matches the one that was added.
				if (tmData != null && tmData.Config != null)
				{
					tmData.Config.ObjectsConfig.FontChanged -= new FontEventHandler(ObjectsConfig_FontChanged);
				}
				// UnloadDfd runs only while the control still has a parent. It also unloads the
				// viewer.
				if (this.Parent != null)
				{
					UnloadDfd();
				}
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PelnotorViewerEditGui));
			this.LowerPanel = new System.Windows.Forms.Panel();
			this.ExportFileButton = new System.Windows.Forms.Button();
			this.LoadFileButton = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.LevelComboBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.DescriptionTextBox = new System.Windows.Forms.RichTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.NameTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.PelnotorViewerControl = new AxPelnotorViewer.AxViewer();
			this.LowerPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PelnotorViewerControl)).BeginInit();
			this.SuspendLayout();
			// 
			// LowerPanel
			// 
			this.LowerPanel.Controls.Add(this.ExportFileButton);
			this.LowerPanel.Controls.Add(this.LoadFileButton);
			this.LowerPanel.Controls.Add(this.groupBox1);
			this.LowerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.LowerPanel.Location = new System.Drawing.Point(0, 344);
			this.LowerPanel.Name = "LowerPanel";
			this.LowerPanel.Size = new System.Drawing.Size(544, 152);
			this.LowerPanel.TabIndex = 1;
			// 
			// ExportFileButton
			// 
			this.ExportFileButton.Location = new System.Drawing.Point(392, 48);
			this.ExportFileButton.Name = "ExportFileButton";
			this.ExportFileButton.TabIndex = 7;
			this.ExportFileButton.Text = "Export File";
			this.ExportFileButton.Visible = false;
			this.ExportFileButton.Click += new System.EventHandler(this.ExportFileButton_Click);
			// 
			// LoadFileButton
			// 
			this.LoadFileButton.Location = new System.Drawing.Point(392, 16);
			this.LoadFileButton.Name = "LoadFileButton";
			this.LoadFileButton.TabIndex = 6;
			this.LoadFileButton.Text = "Load File";
			this.LoadFileButton.Click += new System.EventHandler(this.LoadFileButton_Click);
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
																											 "Context",
																											 "0",
																											 "1",
																											 "2",
																											 "3",
																											 "4",
																											 "5",
																											 "6",
																											 "7",
																											 "8",
																											 "9",
																											 "10"});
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
			// PelnotorViewerControl
			// 
			this.PelnotorViewerControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PelnotorViewerControl.Enabled = true;
			this.PelnotorViewerControl.Location = new System.Drawing.Point(0, 0);
			this.PelnotorViewerControl.Name = "PelnotorViewerControl";
			this.PelnotorViewerControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("PelnotorViewerControl.OcxState")));
			this.PelnotorViewerControl.Size = new System.Drawing.Size(544, 344);
			this.PelnotorViewerControl.TabIndex = 2;
			// 
			// PelnotorViewerEditGui
			// 
			this.Controls.Add(this.PelnotorViewerControl);
			this.Controls.Add(this.LowerPanel);
			this.Name = "PelnotorViewerEditGui";
			this.Size = new System.Drawing.Size(544, 496);
			this.Load += new System.EventHandler(this.PelnotorViewerEditGui_Load);
			this.LowerPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PelnotorViewerControl)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private String GetFilename()
		{
			String separator = "\\";
			// Builds %TEMP%\DFD_<guid>.vsd for a byte diagram or .vdx for an XML one. The same
			// diagram always maps to the same path.
			String result = Environment.GetEnvironmentVariable("TEMP") + separator;
			result = result + "DFD_" + dfd.Guid.ToString() + (((dfd.UseAlternateDfd) ? ".vsd" : ".vdx"));
			return result;
		}

		private bool SaveToFile()
		{
			// FileMode.Create truncates any existing file, so a shorter diagram leaves no old
			// bytes behind.
			using (FileStream fs = new FileStream(filename, FileMode.Create))
			{
				if (dfd.UseAlternateDfd) 
				{
					fs.Write(dfd.AlternateDfd, 0, dfd.AlternateDfd.Length);
				} 
				else 
				{
					dfd.Dfd.Save(fs);
				}
				fs.Flush();
			}
			return true;
		}

		private bool LoadFromFile()
		{
			using (FileStream fs = new FileStream(filename, FileMode.Open))
			{
				if (dfd.UseAlternateDfd) 
				{
					byte[] buffer = new byte[fs.Length];
					fs.Read(buffer, 0, (int) fs.Length);
					dfd.AlternateDfd = buffer;
				} 
				else 
				{
					// Creates the XmlDocument on first use so that Load has a target.
					if (dfd.Dfd == null) 
					{
						dfd.Dfd = new XmlDocument();
					}
					dfd.Dfd.Load(fs);
				}
				fs.Flush();
			}
			return true;
		}

		private bool DeleteFile()
		{
			File.Delete(filename);
			return true;
		}
		
		public void LoadDfd(TreeNode tn, TMDocumentData tmData, DataFlowDiagram.DFD dfd, TMGuiMainForm mainForm)
		{
			this.ready = false; // to make sure we dont update anything

			this.tn = tn;
			this.tmData = tmData;
			this.dfd = dfd;
			this.mainForm = mainForm;

			// The path depends on the diagram's Guid and its UseAlternateDfd choice, so it is
			// computed after dfd is stored.
			this.filename = GetFilename();
			
			// The file is written and loaded into the viewer only when the diagram has content in
			// the form it uses.
			if (dfd.UseAlternateDfd ? this.dfd.AlternateDfd != null : this.dfd.Dfd != null) 
			{
				SaveToFile();
				// The viewer loads the file that was just written.
				PelnotorViewerControl.Load(filename);
			}

			// Setting these raises the change handlers, which skip their work because ready is
			// still false.
			this.NameTextBox.Text = dfd.Name;
			this.DescriptionTextBox.Text = dfd.Description;
			this.LevelComboBox.Text = dfd.DiagramLevel;

			// Only from here on do the field handlers write to dfd.
			this.ready = true;
		}

		public void UnloadDfd()
		{
			this.ready = false; // to make sure we dont update anything

			this.tn = null;
			this.tmData = null;
			this.dfd = null;
			this.mainForm = null;

			// Runs after the references are cleared. Ready is already false, so no handler touches
			// the null dfd.
			PelnotorViewerControl.Unload();
		}

		public void FlushDfd()
		{
		}

		public Bitmap GetDrawingAsBitmap()
		{
			// The bitmap size is fixed at 1000 by 1000 whatever size the viewer has on screen.
			Bitmap bmp = new Bitmap(1000,1000);
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp)) 
			{
				IntPtr hdc = g.GetHdc ();
				try 
				{
					// The viewer paints through a device context taken from the bitmap's Graphics,
					// starting at the origin and covering the full bitmap.
					PelnotorViewer.IViewer viewer	= (PelnotorViewer.IViewer) PelnotorViewerControl.GetOcx() ;
					viewer.Paint(hdc.ToInt32(), 0, 0, bmp.Width, bmp.Height, 0, 0);
				}
				finally 
				{
					// Releases the context before the Graphics is disposed, even if the cast or
					// Paint throws.
					if (hdc!=IntPtr.Zero) 
					{
						g.ReleaseHdc (hdc);
					}
				}
			} 
			return bmp;
		}

		private void NameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (this.ready)
			{
				this.dfd.Name = this.NameTextBox.Text;
				// Name is the only field that also updates the main form's tree.
				this.mainForm.UpdateTreeObject(this.dfd);
			}
		}

		private void DescriptionTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (this.ready)
			{
				this.dfd.Description = this.DescriptionTextBox.Text;
			}
		}

		private void LevelComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.ready)
			{
				// "Context" maps to level -1. The other items, "0" to "10", parse to 0 to 10, so
				// selecting "3" stores 3.
				if (this.LevelComboBox.Text == "Context")
				{
					this.dfd.Level = -1;
				}
				else
				{
					this.dfd.Level = Int32.Parse(this.LevelComboBox.Text);
				}
			}
		}

		private void LoadFileButton_Click(object sender, System.EventArgs e)
		{
			try 
			{
				OpenFileDialog ofd = new OpenFileDialog();
				ofd.Filter = "Pelnotor Documents (*.vsd)|*.vsd|All Files (*.*)|*.*";
				ofd.FilterIndex = 1;
				ofd.RestoreDirectory = true;
				ofd.CheckFileExists = true;
				ofd.CheckPathExists = true;
		
				if (ofd.ShowDialog() == DialogResult.OK)
				{
					// Points the viewer at the chosen file itself, not at the temporary copy.
					PelnotorViewerControl.SRC = ofd.FileName;
					// FileShare.ReadWrite lets the file be read while another handle holds it open
					// for writing.
					using (FileStream fs = new FileStream(ofd.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					{
						// The extension check ignores case. A .vsd file is kept as raw bytes and
						// the XML form is cleared. Any other file is parsed as XML and the bytes
						// are cleared, so only one form is set at a time.
						if (ofd.FileName.ToLower().EndsWith(".vsd")) 
						{
							dfd.UseAlternateDfd = true;
							dfd.Dfd = null;
							byte[] buffer = new byte[fs.Length];
							fs.Read(buffer, 0, (int) fs.Length);
							dfd.AlternateDfd = buffer;
						} 
						else 
						{
							XmlDocument doc = new XmlDocument();
							// Parsing happens before the three assignments, so malformed XML
							// throws into the catch and leaves dfd unchanged.
							doc.Load(fs);
							dfd.UseAlternateDfd = false;
							dfd.AlternateDfd = null;
							dfd.Dfd = doc;
						}
						fs.Flush();
					}
				}
			} 
			catch (Exception exc) 
			{
				// Any failure, such as an unreadable file or malformed XML, is shown to the user
				// as text instead of being passed up.
				MessageBox.Show(exc.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void ExportFileButton_Click(object sender, System.EventArgs e)
		{
		}

		private void PelnotorViewerEditGui_Load(object sender, System.EventArgs e)
		{
			if (tmData != null && tmData.Config != null)
			{
				// Only direct children get the font. Nested controls take it from their parent
				// unless they set their own.
				foreach (Control ctl in Controls)
				{
					ctl.Font = tmData.Config.ObjectsConfig.Font;
				}
				tmData.Config.ObjectsConfig.FontChanged += new FontEventHandler(ObjectsConfig_FontChanged);
			}
		}

		private void ObjectsConfig_FontChanged(object sender, FontEventArgs e)
		{
			foreach (Control ctl in Controls)
			{
				// Applies the new config font the same way as the Load handler, to direct children
				// only.
				ctl.Font = e.NewFont;
			}
		}
	}
}
