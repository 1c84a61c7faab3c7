/*
 * Edit pane for one data flow diagram: it hosts a drawing control, taken from a wrapper and placed
 * in PelnotorPanel on Load, above fields for the diagram's name, description and level. LoadDfd
 * writes the DFD's data to a temporary file, opens it in the control, deletes the file, opens the
 * default stencils and fills the fields. The ready flag is false during these steps, so the change
 * handlers do not write back to the DFD. FlushDfd and UnloadDfd save the control's document in
 * native format to the same path and read it back into the DFD; UnloadDfd also clears the control
 * and drops every reference. The class also answers toolbar border-space requests through
 * IToolbarLocationOverride.
 */
namespace TMGui.EditGuis
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.ComponentModel;
	using System.Drawing.Printing;
	using System.IO;
	using System.Windows.Forms;
	using System.Xml;

	using stdole;

	using ThreatModeling;
	using ThreatModeling.DataFlowDiagram;

	public class PelnotorDfdEditGui : System.Windows.Forms.UserControl, IPelnotorControlBase, IToolbarLocationOverride
	{
		/// <summary>
		/// HRESULT-style codes returned by the toolbar border callbacks.
		/// </summary>
		public const int S_OK = 0;
		public const int S_FALSE = 1;

		/// <summary>
		/// Document open in the control, cached after each Src change and used by the save and
		/// export paths.
		/// </summary>
		private Pelnotor.Document doc = null;
		private string filename = "";

		private TreeNode tn;
		private TMDocumentData tmData;
		private TMGuiMainForm mainForm;
		private DFD dfd;

		/// <summary>
		/// Set only while a DFD is loaded and its fields are filled; the field handlers write to
		/// the DFD only when it is true.
		/// </summary>
		private bool ready = false;

		private AxVisOcx.AxDrawingControl pelnotorDrawingControl;

		private PelnotorDrawingControlHack pelnotorDrawingControlHack = new PelnotorDrawingControlHack();

		private System.Windows.Forms.Panel LowerPanel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox LevelComboBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RichTextBox DescriptionTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox NameTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button LoadFileButton;
		private System.Windows.Forms.Button ExportFileButton;
		private System.Windows.Forms.Panel PelnotorPanel;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PelnotorDfdEditGui()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The drawing control is owned by the wrapper and only added to PelnotorPanel in the Load
			// handler.
			pelnotorDrawingControl = pelnotorDrawingControlHack.PelnotorDrawingControl;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Unhooks FontChanged so the configuration stops calling into this control. The DFD is
			// written back only while the control still has a parent.
			if (disposing)
			{
				if (tmData != null && tmData.Config != null)
					tmData.Config.ObjectsConfig.FontChanged -= new FontEventHandler(ObjectsConfig_FontChanged);

				if (Parent != null)
					UnloadDfd();

				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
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
			this.PelnotorPanel = new System.Windows.Forms.Panel();
			this.LowerPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// LowerPanel
			// 
			this.LowerPanel.Controls.Add(this.ExportFileButton);
			this.LowerPanel.Controls.Add(this.LoadFileButton);
			this.LowerPanel.Controls.Add(this.groupBox1);
			this.LowerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.LowerPanel.Location = new System.Drawing.Point(0, 312);
			this.LowerPanel.Name = "LowerPanel";
			this.LowerPanel.Size = new System.Drawing.Size(480, 152);
			this.LowerPanel.TabIndex = 0;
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
			// PelnotorPanel
			// 
			this.PelnotorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PelnotorPanel.Location = new System.Drawing.Point(0, 0);
			this.PelnotorPanel.Name = "PelnotorPanel";
			this.PelnotorPanel.Size = new System.Drawing.Size(480, 312);
			this.PelnotorPanel.TabIndex = 1;
			// 
			// PelnotorDfdEditGui
			// 
			this.Controls.Add(this.PelnotorPanel);
			this.Controls.Add(this.LowerPanel);
			this.Name = "PelnotorDfdEditGui";
			this.Size = new System.Drawing.Size(480, 464);
			this.Resize += new System.EventHandler(this.PelnotorDfdEditGui_Resize);
			this.Load += new System.EventHandler(this.PelnotorDfdEditGui_Load);
			this.LowerPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region IToolbarLocationOverride Members

		/// <summary>
		/// Offers the whole client rectangle as the area available for toolbars.
		/// </summary>
		int IToolbarLocationOverride.GetBorder(COMRECT lprectBorder)
		{
			lprectBorder.left = this.ClientRectangle.Left;
			lprectBorder.right = this.ClientRectangle.Right;
			lprectBorder.top = this.ClientRectangle.Top;
			lprectBorder.bottom = this.ClientRectangle.Bottom;
			return S_OK;
		}

		/// <summary>
		/// Accepts any requested border space without checking it.
		/// </summary>
		int IToolbarLocationOverride.RequestBorderSpace(COMRECT pborderwidths)
		{
			return S_OK;
		}

		/// <summary>
		/// Rejects widths that fall outside the client rectangle; otherwise applies them as
		/// DockPadding, so the docked panels shrink. For example, top=30 with the other sides 0
		/// pushes both panels down 30 pixels, while left=-1 returns S_FALSE.
		/// </summary>
		int IToolbarLocationOverride.SetBorderSpace(COMRECT pborderwidths)
		{
			if (pborderwidths.left < this.ClientRectangle.Left
				|| pborderwidths.right > this.ClientRectangle.Right
				|| pborderwidths.top < this.ClientRectangle.Top
				|| pborderwidths.bottom > this.ClientRectangle.Bottom)
			{
				return S_FALSE;
			}
			else
			{
				// Suspending layout lets all four paddings take effect in one layout pass.
				this.SuspendLayout();
				this.DockPadding.Left = pborderwidths.left;
				this.DockPadding.Right = pborderwidths.right;
				this.DockPadding.Top = pborderwidths.top;
				this.DockPadding.Bottom = pborderwidths.bottom;
				this.ResumeLayout(true);
			}
			return S_OK;
		}

		#endregion

		#region Filename Functions

		/// <summary>
		/// Same temp-path scheme: TEMP\DFD_&lt;guid&gt; with .vsd for the binary form and .vdx for
		/// XML.
		/// </summary>
		private string GetFilename()
		{
			string s = System.Environment.GetEnvironmentVariable("TEMP") + "\\";		// File Path
			s += "DFD_";															// File Name
			s += this.dfd.Guid.ToString();											// Guid
			if (dfd.UseAlternateDfd) s += ".vsd";									// Extension
			else s += ".vdx";
			return s;
		}

		// the PelnotorControlOCX needs the DFD xmldata saved to a file so that
		// it can open and display it
		private bool SaveToFile()
		{
			// FileMode.Create replaces any earlier file at this path.
			using (FileStream fs = new FileStream(this.filename, FileMode.Create))
			{
				if (dfd.UseAlternateDfd)
					fs.Write(dfd.AlternateDfd, 0, dfd.AlternateDfd.Length);
				else dfd.Dfd.Save(fs);

				fs.Flush();
			}
			return true;
		}

		// and the TM app needs to be able to load back the same file
		// and reinitialize the DFD xmldata
		private bool LoadFromFile()
		{
			// Copies the saved file back into the DFD, as raw bytes or into an existing or new
			// XmlDocument, depending on UseAlternateDfd.
			using (FileStream fs = new FileStream(this.filename, FileMode.Open))
			{
				if (dfd.UseAlternateDfd)
				{
					byte[] byData = new byte[fs.Length];
					fs.Read(byData, 0, (int) fs.Length);
					dfd.AlternateDfd = byData;
				}
				else
				{
					if (dfd.Dfd == null)
						dfd.Dfd = new XmlDocument();
					dfd.Dfd.Load(fs);
				}

				fs.Flush();
			}
			return true;
		}

		/// <summary>
		/// Also clears Src, so the control no longer refers to the removed file.
		/// </summary>
		private bool DeleteFile()
		{
			File.Delete(this.filename);
			pelnotorDrawingControl.Src = "";
			return true;
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Must be called before FlushDfd, UnloadDfd, or any field edit, because these use the
		/// references and doc stored here.
		/// </summary>
		public void LoadDfd(TreeNode tn, TMDocumentData tmData, DFD dfd, TMGuiMainForm mainForm)
		{
			this.ready = false;

			this.tn = tn;
			this.tmData = tmData;
			this.dfd = dfd;
			this.mainForm = mainForm;

			this.filename = GetFilename();

			this.ClearControl();
			if (dfd.UseAlternateDfd ? this.dfd.AlternateDfd != null : this.dfd.Dfd != null)
			{
				this.SaveToFile();
				this.pelnotorDrawingControl.Src = this.filename;
				// The temp file exists only for the moment the control loads it.
				this.DeleteFile();
			}
			else
			{
				// Default to a Templateless VSD
				this.pelnotorDrawingControl.Document.PaperSize = Pelnotor.VisPaperSizes.visPaperSizeLetter;
				// When there is no stored drawing, the control starts as a blank letter-size
				// landscape document.
				this.pelnotorDrawingControl.Document.PrintLandscape = true;
			}

			// Cached after Src is set, because setting Src replaces the control's document.
			this.doc = this.pelnotorDrawingControl.Document;

			this.pelnotorDrawingControl.Document.Application.DoCmd((short) 1480);

			// The stencil window opens only when default stencils are configured, and a failure
			// here is ignored.
			try   {
				if (tmData.Config.ObjectsConfig.DefaultStencils.Count > 0)
				{
					this.pelnotorDrawingControl.Document.OpenStencilWindow();
				}
			}
			catch (Exception) {   }

			// Load in the default stencils
			foreach (string stencil in this.tmData.Config.ObjectsConfig.DefaultStencils)
			{
				try
				{
					string path = stencil;
					// A stencil name without a backslash is resolved against the startup folder,
					// for example "Dfd.vss" becomes StartupPath\Dfd.vss. Each failed open is
					// skipped, so the remaining stencils still load.
					if (stencil.IndexOf("\\") < 0)
						path = Application.StartupPath + "\\" + stencil;

					this.pelnotorDrawingControl.Document.Application.Documents.Open(path);
				}
				catch (Exception) {  }
			}

			// Setting these fires the change handlers, which do nothing because ready is still
			// false.
			this.NameTextBox.Text = dfd.Name;
			this.DescriptionTextBox.Text = dfd.Description;
			this.LevelComboBox.Text = dfd.DiagramLevel;

			this.ready = true;
		}

		/// <summary>
		/// Forces native format and suppresses save warnings for the SaveAs. The finally block
		/// restores the user's settings even if saving throws. The file is then read back into the
		/// DFD, deleted, and the control is cleared. ready stays false afterwards, so later field
		/// events are ignored.
		/// </summary>
		public void UnloadDfd()
		{
			this.ready = false;
			Pelnotor.VisDefaultSaveFormats saveFormat = this.doc.Application.Settings.DefaultSaveFormat;
			bool showFileSaveWarnings = this.doc.Application.Settings.ShowFileSaveWarnings;
			this.doc.Application.Settings.DefaultSaveFormat = Pelnotor.VisDefaultSaveFormats.visSaveAsNative;
			this.doc.Application.Settings.ShowFileSaveWarnings = false;

			// Removes any earlier file at the path before SaveAs writes it.
			this.DeleteFile();

			try		{ this.doc.SaveAs(this.filename);	}
			catch (Exception) {		}
			finally
			{
				this.doc.Application.Settings.DefaultSaveFormat = saveFormat;
				this.doc.Application.Settings.ShowFileSaveWarnings = showFileSaveWarnings;
			}

			this.LoadFromFile();
			this.DeleteFile();
			this.ClearControl();

			this.tn = null;
			this.tmData = null;
			this.dfd = null;
			this.mainForm = null;
			this.filename = "";
		}

		/// <summary>
		/// Same save-and-read-back sequence as UnloadDfd, but the drawing and references stay in
		/// place and ready is set back to true.
		/// </summary>
		public void FlushDfd()
		{
			this.ready = false;
			Pelnotor.VisDefaultSaveFormats saveFormat = this.doc.Application.Settings.DefaultSaveFormat;
			bool showFileSaveWarnings = this.doc.Application.Settings.ShowFileSaveWarnings;
			this.doc.Application.Settings.DefaultSaveFormat = Pelnotor.VisDefaultSaveFormats.visSaveAsNative;
			this.doc.Application.Settings.ShowFileSaveWarnings = false;

			this.DeleteFile();

			try		{ this.doc.SaveAs(this.filename);	}
			catch (Exception) {		}
			finally
			{
				this.doc.Application.Settings.DefaultSaveFormat = saveFormat;
				this.doc.Application.Settings.ShowFileSaveWarnings = showFileSaveWarnings;
			}

			this.LoadFromFile();
			this.DeleteFile();

			this.ready = true;
		}

		#endregion

		#region Member functions
		/// <summary>
		/// Empties the control down to one blank page with no masters; pages are removed from the
		/// highest index so 1-based indexes stay valid.
		/// </summary>
		private void ClearControl()
		{
			// Delete the hooks
			this.pelnotorDrawingControl.Src = "";

			// Delete all the shapes on the drawing page
			Pelnotor.Page page  = this.pelnotorDrawingControl.Document.Pages[1];
			foreach (Pelnotor.Shape shape in page.Shapes)
			{
				shape.Delete();
			}

			// Delete all but one page in the drawing
			for (int i = this.pelnotorDrawingControl.Document.Pages.Count; i > 1; i--)
			{
				page = this.pelnotorDrawingControl.Document.Pages[i];
				page.Delete(1);
			}

			// Clear out all the masters in the of the drawing
			foreach (Pelnotor.Master master in this.pelnotorDrawingControl.Document.Masters)
			{
				master.Delete();
			}
		}

		/// <summary>
		/// Builds the bitmap from the metafile at its own size with no white background painted,
		/// and does not take ownership of the picture handle. The caller owns the result.
		/// </summary>
		public Bitmap GetDrawingAsBitmap()
		{
			// Get a picture of the pelnotor document
			IPictureDisp picture = this.pelnotorDrawingControl.Document.Pages[1].Picture;
			Metafile metafile = new Metafile((IntPtr) picture.Handle, false);
			Bitmap bitmap = new Bitmap(metafile);

			return bitmap;
		}

		#endregion

		void NameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (this.ready)
			{
				this.dfd.Name = this.NameTextBox.Text;
				// A name change is also pushed to the main form's tree.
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

		/// <summary>
		/// "Context" is stored as level -1, and any other entry is parsed as a number, for example
		/// "3" gives 3.
		/// </summary>
		void LevelComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.ready)
			{
				if (this.LevelComboBox.Text == "Context")
					this.dfd.Level = -1;
				else this.dfd.Level = Int32.Parse(this.LevelComboBox.Text);
			}
		}

		/// <summary>
		/// Any error, including one from LoadFile, is shown in a message box instead of being
		/// thrown.
		/// </summary>
		void LoadFileButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.Filter = "Pelnotor Documents (*.vsd)|*.vsd|All Files (*.*)|*.*" ;
				openFileDialog.FilterIndex = 1 ;
				openFileDialog.RestoreDirectory = true ;
				openFileDialog.CheckFileExists = true ;
				openFileDialog.CheckPathExists = true ;

				if(openFileDialog.ShowDialog() == DialogResult.OK)
				{
					this.LoadFile(openFileDialog.FileName);
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show( exc.ToString(), "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Information ) ;
			}
		}

		/// <summary>
		/// Load File: shows the drawing file and imports it into the DFD, a .vsd as bytes and any
		/// other file as XML.
		/// </summary>
		public void LoadFile(string fileName)
		{
			this.pelnotorDrawingControl.Src = fileName;
			// Src was replaced, so the document reference is refreshed.
			this.doc = this.pelnotorDrawingControl.Document;

			// ReadWrite sharing lets the read succeed even if another handle still has the file
			// open.
			using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				// Read any Pelnotor file as a binary file
				if (fileName.ToLower().EndsWith(".vsd"))
				{
					// The extension test is case-insensitive, so A.VSD is read as binary. Each
					// branch clears the other store, leaving the DFD with a single representation.
					this.dfd.UseAlternateDfd = true;
					this.dfd.Dfd = null;

					byte[] byData = new byte[fs.Length];
					fs.Read(byData, 0, (int) fs.Length);
					dfd.AlternateDfd = byData;
				}
				// Read in the VDX file as a Xml file
				else
				{
					XmlDocument xml = new XmlDocument();
					xml.Load(fs);
					this.dfd.UseAlternateDfd = false;
					this.dfd.AlternateDfd = null;
					dfd.Dfd = xml;
				}

				fs.Flush();
			}
		}

		/// <summary>
		/// Saves the control's current document to the chosen path; the DFD itself is not updated.
		/// </summary>
		void ExportFileButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.Filter = "Pelnotor Documents (*.vsd)|*.vsd|All Files (*.*)|*.*" ;
				saveFileDialog.FilterIndex = 1 ;
				saveFileDialog.RestoreDirectory = true ;

				if(saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					this.doc.SaveAs(saveFileDialog.FileName);
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show( exc.ToString(), "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Information ) ;
			}
		}

		private void PelnotorDfdEditGui_Resize(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The Contains check adds the wrapper only once, even if Load runs again. The font is set
		/// on the direct child controls; nested ones take it through the ambient font unless they
		/// set their own. The subscription is removed in Dispose.
		/// </summary>
		private void PelnotorDfdEditGui_Load(object sender, System.EventArgs e)
		{
			this.pelnotorDrawingControlHack.Dock = DockStyle.Fill;
			if (!PelnotorPanel.Controls.Contains(this.pelnotorDrawingControlHack))
				PelnotorPanel.Controls.Add(this.pelnotorDrawingControlHack);

			// Set the font for all the controls if we can
			if (tmData != null && tmData.Config != null)
			{
				foreach (Control ctrl in this.Controls)
					ctrl.Font = tmData.Config.ObjectsConfig.Font;

				tmData.Config.ObjectsConfig.FontChanged += new FontEventHandler(ObjectsConfig_FontChanged);
			}
		}

		/// <summary>
		/// Applies the new configured font to the direct child controls, as the Load handler does.
		/// </summary>
		private void ObjectsConfig_FontChanged(object sender, FontEventArgs e)
		{
			foreach (Control ctrl in this.Controls)
				ctrl.Font = e.NewFont;
		} 
	}
}
