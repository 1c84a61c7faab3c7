/*
 * A WinForms user control that edits the autosave, default template, report preview XSLT and
 * database settings held in tmData.Config.ObjectsConfig. LoadValues copies those settings into the
 * controls and SaveValues writes the controls back, so a caller assigns tmData first; while it is
 * null both calls do nothing. The two Browse handlers open a file dialog starting from the
 * currently stored path and put the chosen file into the matching text box, which reaches the
 * configuration only on the next SaveValues. The database group is built hidden and disabled, but
 * its values still pass through load and save.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace TMGui.Controls
{
    public class TMGuiConfigControl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox DBDatabaseTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox DBServerTextBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton SaveToWorkingDirRadioButton;
        private System.Windows.Forms.RadioButton SaveToMyDocumentsRadioButton;
        private System.Windows.Forms.CheckBox AutosaveEnabledCheckBox;
        private System.Windows.Forms.NumericUpDown AutosaveTimeoutNumericUpDown;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox DefaultTemplateCheckBox;
        private System.Windows.Forms.TextBox DefaultTemplateTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button BrowseDefaultTemplateButton;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button BrowseReportXsltButton;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox PreviewXsltFileTextBox;
        private System.Windows.Forms.CheckBox AllowTmToChangeDbCheckBox;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Document whose Config this control reads and writes. The Browse handlers read it without
        /// checking for null, so it must be set before the user can click either button.
        /// </summary>
        public TMDocumentData tmData = null;

        public TMGuiConfigControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only on an explicit Dispose, not during finalization.
            if( disposing )
            {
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
			this.label2 = new System.Windows.Forms.Label();
			this.DBDatabaseTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.DBServerTextBox = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.AllowTmToChangeDbCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.AutosaveTimeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.AutosaveEnabledCheckBox = new System.Windows.Forms.CheckBox();
			this.SaveToMyDocumentsRadioButton = new System.Windows.Forms.RadioButton();
			this.SaveToWorkingDirRadioButton = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.BrowseDefaultTemplateButton = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.DefaultTemplateTextBox = new System.Windows.Forms.TextBox();
			this.DefaultTemplateCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.BrowseReportXsltButton = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.PreviewXsltFileTextBox = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.AutosaveTimeoutNumericUpDown)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 23);
			this.label2.TabIndex = 8;
			this.label2.Text = "Database:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DBDatabaseTextBox
			// 
			this.DBDatabaseTextBox.Location = new System.Drawing.Point(72, 48);
			this.DBDatabaseTextBox.Name = "DBDatabaseTextBox";
			this.DBDatabaseTextBox.Size = new System.Drawing.Size(136, 20);
			this.DBDatabaseTextBox.TabIndex = 7;
			this.DBDatabaseTextBox.Text = "TM";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 23);
			this.label1.TabIndex = 6;
			this.label1.Text = "Server:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DBServerTextBox
			// 
			this.DBServerTextBox.Location = new System.Drawing.Point(72, 24);
			this.DBServerTextBox.Name = "DBServerTextBox";
			this.DBServerTextBox.Size = new System.Drawing.Size(136, 20);
			this.DBServerTextBox.TabIndex = 5;
			this.DBServerTextBox.Text = "localhost";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.AllowTmToChangeDbCheckBox);
			this.groupBox1.Controls.Add(this.DBServerTextBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.DBDatabaseTextBox);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Enabled = false;
			this.groupBox1.Location = new System.Drawing.Point(8, 272);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(288, 96);
			this.groupBox1.TabIndex = 10;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Database Configuration";
			this.groupBox1.Visible = false;
			// 
			// AllowTmToChangeDbCheckBox
			// 
			this.AllowTmToChangeDbCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AllowTmToChangeDbCheckBox.Location = new System.Drawing.Point(72, 72);
			this.AllowTmToChangeDbCheckBox.Name = "AllowTmToChangeDbCheckBox";
			this.AllowTmToChangeDbCheckBox.Size = new System.Drawing.Size(200, 16);
			this.AllowTmToChangeDbCheckBox.TabIndex = 9;
			this.AllowTmToChangeDbCheckBox.Text = "Allow Threat Model to Change DB";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.AutosaveTimeoutNumericUpDown);
			this.groupBox2.Controls.Add(this.AutosaveEnabledCheckBox);
			this.groupBox2.Controls.Add(this.SaveToMyDocumentsRadioButton);
			this.groupBox2.Controls.Add(this.SaveToWorkingDirRadioButton);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(288, 120);
			this.groupBox2.TabIndex = 11;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Autosave Configuration";
			// 
			// AutosaveTimeoutNumericUpDown
			// 
			this.AutosaveTimeoutNumericUpDown.Location = new System.Drawing.Point(160, 40);
			this.AutosaveTimeoutNumericUpDown.Maximum = new System.Decimal(new int[] {
																						 86400,
																						 0,
																						 0,
																						 0});
			this.AutosaveTimeoutNumericUpDown.Minimum = new System.Decimal(new int[] {
																						 1,
																						 0,
																						 0,
																						 0});
			this.AutosaveTimeoutNumericUpDown.Name = "AutosaveTimeoutNumericUpDown";
			this.AutosaveTimeoutNumericUpDown.Size = new System.Drawing.Size(56, 20);
			this.AutosaveTimeoutNumericUpDown.TabIndex = 5;
			this.AutosaveTimeoutNumericUpDown.Value = new System.Decimal(new int[] {
																					   10,
																					   0,
																					   0,
																					   0});
			// 
			// AutosaveEnabledCheckBox
			// 
			this.AutosaveEnabledCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AutosaveEnabledCheckBox.Location = new System.Drawing.Point(16, 16);
			this.AutosaveEnabledCheckBox.Name = "AutosaveEnabledCheckBox";
			this.AutosaveEnabledCheckBox.Size = new System.Drawing.Size(168, 24);
			this.AutosaveEnabledCheckBox.TabIndex = 4;
			this.AutosaveEnabledCheckBox.Text = "Autosave Enabled";
			// 
			// SaveToMyDocumentsRadioButton
			// 
			this.SaveToMyDocumentsRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SaveToMyDocumentsRadioButton.Location = new System.Drawing.Point(16, 88);
			this.SaveToMyDocumentsRadioButton.Name = "SaveToMyDocumentsRadioButton";
			this.SaveToMyDocumentsRadioButton.Size = new System.Drawing.Size(160, 24);
			this.SaveToMyDocumentsRadioButton.TabIndex = 3;
			this.SaveToMyDocumentsRadioButton.Text = "Save to My Documents";
			// 
			// SaveToWorkingDirRadioButton
			// 
			this.SaveToWorkingDirRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SaveToWorkingDirRadioButton.Location = new System.Drawing.Point(16, 64);
			this.SaveToWorkingDirRadioButton.Name = "SaveToWorkingDirRadioButton";
			this.SaveToWorkingDirRadioButton.Size = new System.Drawing.Size(160, 24);
			this.SaveToWorkingDirRadioButton.TabIndex = 2;
			this.SaveToWorkingDirRadioButton.Text = "Save to Working Directory";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(152, 24);
			this.label3.TabIndex = 1;
			this.label3.Text = "Autosave Timeout (seconds):";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.BrowseDefaultTemplateButton);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.DefaultTemplateTextBox);
			this.groupBox3.Controls.Add(this.DefaultTemplateCheckBox);
			this.groupBox3.Location = new System.Drawing.Point(8, 136);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(288, 72);
			this.groupBox3.TabIndex = 12;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Default Template";
			// 
			// BrowseDefaultTemplateButton
			// 
			this.BrowseDefaultTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.BrowseDefaultTemplateButton.Location = new System.Drawing.Point(224, 40);
			this.BrowseDefaultTemplateButton.Name = "BrowseDefaultTemplateButton";
			this.BrowseDefaultTemplateButton.Size = new System.Drawing.Size(56, 23);
			this.BrowseDefaultTemplateButton.TabIndex = 3;
			this.BrowseDefaultTemplateButton.Text = "Browse";
			this.BrowseDefaultTemplateButton.Click += new System.EventHandler(this.BrowseDefaultTemplateButton_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 23);
			this.label4.TabIndex = 2;
			this.label4.Text = "Template:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DefaultTemplateTextBox
			// 
			this.DefaultTemplateTextBox.Location = new System.Drawing.Point(72, 40);
			this.DefaultTemplateTextBox.Name = "DefaultTemplateTextBox";
			this.DefaultTemplateTextBox.Size = new System.Drawing.Size(144, 20);
			this.DefaultTemplateTextBox.TabIndex = 1;
			this.DefaultTemplateTextBox.Text = "";
			// 
			// DefaultTemplateCheckBox
			// 
			this.DefaultTemplateCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DefaultTemplateCheckBox.Location = new System.Drawing.Point(16, 16);
			this.DefaultTemplateCheckBox.Name = "DefaultTemplateCheckBox";
			this.DefaultTemplateCheckBox.Size = new System.Drawing.Size(160, 24);
			this.DefaultTemplateCheckBox.TabIndex = 0;
			this.DefaultTemplateCheckBox.Text = "Enable Default Template";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.BrowseReportXsltButton);
			this.groupBox4.Controls.Add(this.label5);
			this.groupBox4.Controls.Add(this.PreviewXsltFileTextBox);
			this.groupBox4.Location = new System.Drawing.Point(8, 216);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(288, 48);
			this.groupBox4.TabIndex = 13;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Report Preview";
			// 
			// BrowseReportXsltButton
			// 
			this.BrowseReportXsltButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.BrowseReportXsltButton.Location = new System.Drawing.Point(224, 16);
			this.BrowseReportXsltButton.Name = "BrowseReportXsltButton";
			this.BrowseReportXsltButton.Size = new System.Drawing.Size(56, 23);
			this.BrowseReportXsltButton.TabIndex = 6;
			this.BrowseReportXsltButton.Text = "Browse";
			this.BrowseReportXsltButton.Click += new System.EventHandler(this.BrowseReportXsltButton_Click);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 23);
			this.label5.TabIndex = 5;
			this.label5.Text = "XSLT:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PreviewXsltFileTextBox
			// 
			this.PreviewXsltFileTextBox.Location = new System.Drawing.Point(72, 16);
			this.PreviewXsltFileTextBox.Name = "PreviewXsltFileTextBox";
			this.PreviewXsltFileTextBox.Size = new System.Drawing.Size(144, 20);
			this.PreviewXsltFileTextBox.TabIndex = 4;
			this.PreviewXsltFileTextBox.Text = "";
			// 
			// TMGuiConfigControl
			// 
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "TMGuiConfigControl";
			this.Size = new System.Drawing.Size(392, 384);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.AutosaveTimeoutNumericUpDown)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Load/Save Config

        /// <summary>
        /// Load configuration values into the form
        /// </summary>
        public void LoadValues()
        {
            // With no document the controls keep their designer defaults, such as server
            // "localhost", database "TM" and a timeout of 10.
            if (tmData != null)
            {
                string val1 = tmData.Config.ObjectsConfig.DatabaseServer;
                string val2 = tmData.Config.ObjectsConfig.DatabaseName;
                // A null stored value leaves the current text in place instead of blanking the
                // box.
                if (val1 != null) DBServerTextBox.Text = val1;
                if (val2 != null) DBDatabaseTextBox.Text = val2;

                AllowTmToChangeDbCheckBox.Checked = tmData.Config.ObjectsConfig.AllowTmToChangeDb;
                AutosaveEnabledCheckBox.Checked = tmData.Config.ObjectsConfig.AutoSave;
                // The stored seconds are 0 until autosave is first set; the control's range is
                // 1..86400, so a smaller value shows as its minimum.
                AutosaveTimeoutNumericUpDown.Value = Math.Max(AutosaveTimeoutNumericUpDown.Minimum, tmData.Config.ObjectsConfig.AutoSaveSeconds);
                // Both radio buttons sit in groupBox2, so checking one unchecks the other. If both
                // stored flags are true, the second assignment wins and only the working directory
                // option stays checked. If both are false, neither is checked.
                SaveToMyDocumentsRadioButton.Checked = tmData.Config.ObjectsConfig.AutoSaveToMyDocuments;
                SaveToWorkingDirRadioButton.Checked = tmData.Config.ObjectsConfig.AutoSaveToWorkingDirectory;
                DefaultTemplateCheckBox.Checked = tmData.Config.ObjectsConfig.EnableDefaultTemplate;
                DefaultTemplateTextBox.Text = tmData.Config.ObjectsConfig.DefaultTemplate;
                PreviewXsltFileTextBox.Text = tmData.Config.ObjectsConfig.DefaultXslt;
            }
        }

        /// <summary>
        /// Save configuration values back to the TM configuration object
        /// </summary>
        public void SaveValues()
        {
            // Without a document the edits made in the form are discarded.
            if (tmData != null)
            {
                tmData.Config.ObjectsConfig.DatabaseServer = DBServerTextBox.Text;
                tmData.Config.ObjectsConfig.DatabaseName = DBDatabaseTextBox.Text;

                tmData.Config.ObjectsConfig.AllowTmToChangeDb = AllowTmToChangeDbCheckBox.Checked;
                tmData.Config.ObjectsConfig.AutoSave = AutosaveEnabledCheckBox.Checked;
                // The control shows no decimal places and is limited to 1..86400, so the cast
                // yields a whole number that fits in an int.
                tmData.Config.ObjectsConfig.AutoSaveSeconds = (int)AutosaveTimeoutNumericUpDown.Value;
                tmData.Config.ObjectsConfig.AutoSaveToMyDocuments = SaveToMyDocumentsRadioButton.Checked;
                tmData.Config.ObjectsConfig.AutoSaveToWorkingDirectory = SaveToWorkingDirRadioButton.Checked;
                tmData.Config.ObjectsConfig.EnableDefaultTemplate = DefaultTemplateCheckBox.Checked;
                tmData.Config.ObjectsConfig.DefaultTemplate = DefaultTemplateTextBox.Text;
                tmData.Config.ObjectsConfig.DefaultXslt = PreviewXsltFileTextBox.Text;

            }
        }
		#endregion

		private void BrowseDefaultTemplateButton_Click(object sender, System.EventArgs e)
		{
            // The dialog starts from the saved setting, not from the text box, so a path typed but
            // not yet saved is not used as the starting point.
            string initialTemplate = tmData.Config.ObjectsConfig.DefaultTemplate;
            // The path is split at the last backslash. For example, "C:\T\a.tmt" gives folder
            // "C:\T" and file "a.tmt". A value with no backslash, including an empty one, becomes
            // the file name alone and the dialog starts in the current directory.
            int pos = initialTemplate.LastIndexOf('\\');
            string tempName = "";
            string templatePath = initialTemplate;
            if (pos >= 0)
            {
                tempName = initialTemplate.Substring(0, pos);
                templatePath = initialTemplate.Substring(pos + 1, initialTemplate.Length - pos - 1);
            }
            else
            {
                tempName = Environment.CurrentDirectory;
            }
			OpenFileDialog fd = new OpenFileDialog();
			fd.Filter = "Threat Model templates (*.tmt)|*.tmt|XML files (*.xml)|*.xml|All files (*.*)|*.*" ;
			fd.FilterIndex = 1;
			// RestoreDirectory puts the process current directory back after the dialog closes, so
			// browsing does not change the fallback folder used above.
			fd.RestoreDirectory = true;
			fd.CheckFileExists = true;
			fd.CheckPathExists = true;
            fd.FileName = templatePath;
            fd.InitialDirectory = tempName;

			// Cancelling, or picking a path that no longer exists, leaves the text box unchanged.
			if (fd.ShowDialog() == DialogResult.OK && File.Exists(fd.FileName))
			{
				DefaultTemplateTextBox.Text = fd.FileName;
			}
		}

		/// <summary>
		/// Works like the template browse handler, but falls back to the application's startup
		/// folder instead of the current directory when the stored path has no backslash.
		/// </summary>
		private void BrowseReportXsltButton_Click(object sender, System.EventArgs e)
		{
            string xsltFile = tmData.Config.ObjectsConfig.DefaultXslt;
            int pos = xsltFile.LastIndexOf('\\');
            string xsltDir = "";
            string xsltPath = xsltFile;
            if (pos >= 0)
            {
                xsltDir = xsltFile.Substring(0, pos);
                xsltPath = xsltFile.Substring(pos + 1, xsltFile.Length - pos - 1);
            }
            else
            {
                xsltDir = System.Windows.Forms.Application.StartupPath;
            }
            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "XSLT Files (*.xslt)|*.xslt|All files (*.*)|*.*" ;
            fd.FilterIndex = 1;
            fd.RestoreDirectory = true;
            fd.CheckFileExists = true;
            fd.CheckPathExists = true;
            fd.FileName = xsltPath;
            fd.InitialDirectory = xsltDir;

            if (fd.ShowDialog() == DialogResult.OK && File.Exists(fd.FileName))
            {
                PreviewXsltFileTextBox.Text = fd.FileName;
            }
		}
	}
}
