/*
 * A WinForms user control that edits a single Threat object (t) inside a larger main form.
 * ThreatEditGui_Load copies the threat's fields, link lists and DREAD values into the controls
 * while the updating flag is still false, then sets it true. From that point the change handlers
 * write each edit straight back into t. Each list view mirrors one of the threat's collections,
 * and every item's Tag holds the model object. The Add, New and Remove buttons change the
 * collection and the list together, then ask mainForm to refresh or select tree nodes. The font
 * subscription made in Load is removed in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ThreatModeling;
using ThreatModeling.TT;
using TMGui.Forms;

namespace TMGui
{
	/// <summary>
	/// Editor panel for one threat, with a Description tab, a Mitigation tab and a vulnerability
	/// grid below them.
	/// </summary>
	public class ThreatEditGui : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Tree node for this threat; Delete_Click removes its Tag from the model and then selects
		/// its Parent.
		/// </summary>
		private System.Windows.Forms.TreeNode tn;
		/// <summary>
		/// Supplies the threat model (for AddNew, RemoveObject and the node selectors) and the
		/// configuration that controls font, DREAD visibility and whether mitigation can be edited
		/// here.
		/// </summary>
		private TMDocumentData tmData;
		private System.Windows.Forms.RichTextBox DescriptionTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox Id; 
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel EditPanel;
		private System.Windows.Forms.Button Delete;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox NameTextBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RichTextBox MitigationTextBox;
		/// <summary>
		/// Called after every structural change to refresh the tree or to select a node for
		/// editing.
		/// </summary>
		TMGuiMainForm mainForm;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.RichTextBox HistoryTextBox;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox SpoofingCheckBox;
		private System.Windows.Forms.CheckBox TamperingCheckBox;
		private System.Windows.Forms.CheckBox InformationDisclosureCheckBox;
		private System.Windows.Forms.CheckBox DenialOfServiceCheckBox;
		private System.Windows.Forms.CheckBox ElevationOfPrivilegeCheckBox;
		private System.Windows.Forms.CheckBox RepudiationCheckBox;
		private System.Windows.Forms.CheckBox MitigatedCheckBox;
		/// <summary>
		/// The threat being edited; all handlers read and write it directly, with no buffering or
		/// undo.
		/// </summary>
		private ThreatModeling.Threat t;
		/// <summary>
		/// Built in Load rather than in InitializeComponent because it needs t.Vulnerabilities,
		/// which only exists once the threat is known.
		/// </summary>
		private DataGridGui VulnerabilityDataGrid;
		private System.Windows.Forms.Panel VulnerabilityPanel;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.LinkLabel ThreatTreeLinkLabel;
		private System.Windows.Forms.Button NewThreatTreeButton;
		private System.Windows.Forms.LinkLabel InvestigationLinkLabel;
		private System.Windows.Forms.Button NewInvestigationButton;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ListView EntryPointsListView;
		private System.Windows.Forms.ColumnHeader ColumnHeader;
		private System.Windows.Forms.Button AddEntryPointButton;
		private System.Windows.Forms.Button RemoveEntryPointButton;
		private System.Windows.Forms.Button NewEntryPointButton;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.ListView ProtectedResourcesListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Button AddThreatTargetButton;
		private System.Windows.Forms.Button RemoveThreatTargetButton;
		private System.Windows.Forms.Button NewThreatTargetButton;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.ListView MitigatingUseScenariosListView;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button AddUseScenarioButton;
		private System.Windows.Forms.Button RemoveUseScenarioButton;
		private System.Windows.Forms.Button NewUseScenarioButton;
		private System.Windows.Forms.ImageList ImageList;
		private System.Windows.Forms.TabControl TabControl;
		private System.Windows.Forms.TabPage DescriptionTabPage;
		private System.Windows.Forms.TabPage MitigationTabPage;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ListView MitigatingExternalDependencyListView;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Button AddExternalDependencyButton;
		private System.Windows.Forms.Button RemoveExternalDependencyButton;
		private System.Windows.Forms.Button NewExternalDependencyButton;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ListView MitigatingExternalSecurityNoteListView;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Button AddExternalSecurityNoteButton;
		private System.Windows.Forms.Button RemoveExternalSecurityNoteButton;
		private System.Windows.Forms.Button NewExternalSecurityNoteButton;
		/// <summary>
		/// Gate for the write-back handlers. It stays false through construction and Load's
		/// copying, so filling the controls does not write values back into t. It is reset to false
		/// in Dispose.
		/// </summary>
		bool updating = false;
		private System.Windows.Forms.GroupBox DreadGroupBox;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.NumericUpDown DamagePotentialUpDown;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.NumericUpDown AffectedUsersUpDown;
		
		/// <summary>
		/// Builds the controls only; tn, tmData, t and mainForm stay null.
		/// </summary>
		public ThreatEditGui()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The context fields are assigned before InitializeComponent. Events wired there that fire
		/// during layout then find updating false and do nothing.
		/// </summary>
		public ThreatEditGui(System.Windows.Forms.TreeNode tn,TMDocumentData tmData, ThreatModeling.Threat t, TMGuiMainForm mainForm)
		{
			this.tn = tn;
			this.tmData = tmData;
			this.t = t;
			this.mainForm = mainForm;
			InitializeComponent();
		}

		/// <summary>
		/// Unhooks the FontChanged handler so the shared configuration stops calling into this
		/// control. Clears the two data bindings to t so they no longer read its properties once
		/// the control is gone.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				this.tmData.Config.ObjectsConfig.FontChanged -= new FontEventHandler(ObjectsConfig_FontChanged);
				this.Id.DataBindings.Clear();
				this.HistoryTextBox.DataBindings.Clear();
				this.updating = false;
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Owns the ImageList and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Lays out both tabs and wires every handler. The ImageList images come from resources,
		/// and the code uses indexes 0 to 4 for use scenarios, entry points, threat targets,
		/// external dependencies and security notes. Both DREAD up-downs have a maximum of 10 and
		/// the default minimum of 0. Their TextChanged events, not ValueChanged, go to
		/// DreadValueChanged.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ThreatEditGui));
			this.DescriptionTextBox = new System.Windows.Forms.RichTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.VulnerabilityPanel = new System.Windows.Forms.Panel();
			this.label9 = new System.Windows.Forms.Label();
			this.HistoryTextBox = new System.Windows.Forms.RichTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.RepudiationCheckBox = new System.Windows.Forms.CheckBox();
			this.ElevationOfPrivilegeCheckBox = new System.Windows.Forms.CheckBox();
			this.InformationDisclosureCheckBox = new System.Windows.Forms.CheckBox();
			this.TamperingCheckBox = new System.Windows.Forms.CheckBox();
			this.SpoofingCheckBox = new System.Windows.Forms.CheckBox();
			this.DenialOfServiceCheckBox = new System.Windows.Forms.CheckBox();
			this.Delete = new System.Windows.Forms.Button();
			this.Id = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.MitigatedCheckBox = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.MitigationTextBox = new System.Windows.Forms.RichTextBox();
			this.EditPanel = new System.Windows.Forms.Panel();
			this.TabControl = new System.Windows.Forms.TabControl();
			this.DescriptionTabPage = new System.Windows.Forms.TabPage();
			this.label3 = new System.Windows.Forms.Label();
			this.NameTextBox = new System.Windows.Forms.TextBox();
			this.ProtectedResourcesListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.ImageList = new System.Windows.Forms.ImageList(this.components);
			this.AddThreatTargetButton = new System.Windows.Forms.Button();
			this.RemoveThreatTargetButton = new System.Windows.Forms.Button();
			this.NewThreatTargetButton = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.EntryPointsListView = new System.Windows.Forms.ListView();
			this.ColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.AddEntryPointButton = new System.Windows.Forms.Button();
			this.RemoveEntryPointButton = new System.Windows.Forms.Button();
			this.InvestigationLinkLabel = new System.Windows.Forms.LinkLabel();
			this.NewInvestigationButton = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.ThreatTreeLinkLabel = new System.Windows.Forms.LinkLabel();
			this.NewThreatTreeButton = new System.Windows.Forms.Button();
			this.NewEntryPointButton = new System.Windows.Forms.Button();
			this.label12 = new System.Windows.Forms.Label();
			this.MitigationTabPage = new System.Windows.Forms.TabPage();
			this.label8 = new System.Windows.Forms.Label();
			this.MitigatingExternalSecurityNoteListView = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.AddExternalSecurityNoteButton = new System.Windows.Forms.Button();
			this.RemoveExternalSecurityNoteButton = new System.Windows.Forms.Button();
			this.NewExternalSecurityNoteButton = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.MitigatingExternalDependencyListView = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.AddExternalDependencyButton = new System.Windows.Forms.Button();
			this.RemoveExternalDependencyButton = new System.Windows.Forms.Button();
			this.NewExternalDependencyButton = new System.Windows.Forms.Button();
			this.label13 = new System.Windows.Forms.Label();
			this.MitigatingUseScenariosListView = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.AddUseScenarioButton = new System.Windows.Forms.Button();
			this.RemoveUseScenarioButton = new System.Windows.Forms.Button();
			this.NewUseScenarioButton = new System.Windows.Forms.Button();
			this.DreadGroupBox = new System.Windows.Forms.GroupBox();
			this.label11 = new System.Windows.Forms.Label();
			this.DamagePotentialUpDown = new System.Windows.Forms.NumericUpDown();
			this.label14 = new System.Windows.Forms.Label();
			this.AffectedUsersUpDown = new System.Windows.Forms.NumericUpDown();
			this.VulnerabilityPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.EditPanel.SuspendLayout();
			this.TabControl.SuspendLayout();
			this.DescriptionTabPage.SuspendLayout();
			this.MitigationTabPage.SuspendLayout();
			this.DreadGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DamagePotentialUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AffectedUsersUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// DescriptionTextBox
			// 
			this.DescriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.DescriptionTextBox.AutoWordSelection = true;
			this.DescriptionTextBox.HideSelection = false;
			this.DescriptionTextBox.Location = new System.Drawing.Point(88, 40);
			this.DescriptionTextBox.Name = "DescriptionTextBox";
			this.DescriptionTextBox.Size = new System.Drawing.Size(528, 104);
			this.DescriptionTextBox.TabIndex = 0;
			this.DescriptionTextBox.Text = "";
			this.DescriptionTextBox.TextChanged += new System.EventHandler(this.DescriptionTextBox_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Description:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// VulnerabilityPanel
			// 
			this.VulnerabilityPanel.Controls.Add(this.label9);
			this.VulnerabilityPanel.Controls.Add(this.HistoryTextBox);
			this.VulnerabilityPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.VulnerabilityPanel.Location = new System.Drawing.Point(0, 488);
			this.VulnerabilityPanel.Name = "VulnerabilityPanel";
			this.VulnerabilityPanel.Size = new System.Drawing.Size(656, 448);
			this.VulnerabilityPanel.TabIndex = 3;
			this.VulnerabilityPanel.Resize += new System.EventHandler(this.panel1_Resize);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 32);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 23);
			this.label9.TabIndex = 17;
			this.label9.Text = "History:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label9.Visible = false;
			// 
			// HistoryTextBox
			// 
			this.HistoryTextBox.AutoWordSelection = true;
			this.HistoryTextBox.BackColor = System.Drawing.SystemColors.Control;
			this.HistoryTextBox.HideSelection = false;
			this.HistoryTextBox.Location = new System.Drawing.Point(80, 32);
			this.HistoryTextBox.Name = "HistoryTextBox";
			this.HistoryTextBox.ReadOnly = true;
			this.HistoryTextBox.Size = new System.Drawing.Size(456, 64);
			this.HistoryTextBox.TabIndex = 11;
			this.HistoryTextBox.Text = "";
			this.HistoryTextBox.Visible = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.RepudiationCheckBox);
			this.groupBox1.Controls.Add(this.ElevationOfPrivilegeCheckBox);
			this.groupBox1.Controls.Add(this.InformationDisclosureCheckBox);
			this.groupBox1.Controls.Add(this.TamperingCheckBox);
			this.groupBox1.Controls.Add(this.SpoofingCheckBox);
			this.groupBox1.Controls.Add(this.DenialOfServiceCheckBox);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(88, 152);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(528, 56);
			this.groupBox1.TabIndex = 24;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "STRIDE Classification";
			// 
			// RepudiationCheckBox
			// 
			this.RepudiationCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RepudiationCheckBox.Location = new System.Drawing.Point(168, 16);
			this.RepudiationCheckBox.Name = "RepudiationCheckBox";
			this.RepudiationCheckBox.Size = new System.Drawing.Size(88, 32);
			this.RepudiationCheckBox.TabIndex = 27;
			this.RepudiationCheckBox.Text = "Repudiation";
			this.RepudiationCheckBox.CheckedChanged += new System.EventHandler(this.StrideCheckedChanged);
			// 
			// ElevationOfPrivilegeCheckBox
			// 
			this.ElevationOfPrivilegeCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ElevationOfPrivilegeCheckBox.Location = new System.Drawing.Point(440, 16);
			this.ElevationOfPrivilegeCheckBox.Name = "ElevationOfPrivilegeCheckBox";
			this.ElevationOfPrivilegeCheckBox.Size = new System.Drawing.Size(80, 32);
			this.ElevationOfPrivilegeCheckBox.TabIndex = 26;
			this.ElevationOfPrivilegeCheckBox.Text = "Elevation of Privilege";
			this.ElevationOfPrivilegeCheckBox.CheckedChanged += new System.EventHandler(this.StrideCheckedChanged);
			// 
			// InformationDisclosureCheckBox
			// 
			this.InformationDisclosureCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.InformationDisclosureCheckBox.Location = new System.Drawing.Point(256, 16);
			this.InformationDisclosureCheckBox.Name = "InformationDisclosureCheckBox";
			this.InformationDisclosureCheckBox.Size = new System.Drawing.Size(88, 32);
			this.InformationDisclosureCheckBox.TabIndex = 2;
			this.InformationDisclosureCheckBox.Text = "Information Disclosure";
			this.InformationDisclosureCheckBox.CheckedChanged += new System.EventHandler(this.StrideCheckedChanged);
			// 
			// TamperingCheckBox
			// 
			this.TamperingCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.TamperingCheckBox.Location = new System.Drawing.Point(80, 16);
			this.TamperingCheckBox.Name = "TamperingCheckBox";
			this.TamperingCheckBox.Size = new System.Drawing.Size(80, 32);
			this.TamperingCheckBox.TabIndex = 1;
			this.TamperingCheckBox.Text = "Tampering";
			this.TamperingCheckBox.CheckedChanged += new System.EventHandler(this.StrideCheckedChanged);
			// 
			// SpoofingCheckBox
			// 
			this.SpoofingCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SpoofingCheckBox.Location = new System.Drawing.Point(8, 16);
			this.SpoofingCheckBox.Name = "SpoofingCheckBox";
			this.SpoofingCheckBox.Size = new System.Drawing.Size(80, 32);
			this.SpoofingCheckBox.TabIndex = 0;
			this.SpoofingCheckBox.Text = "Spoofing";
			this.SpoofingCheckBox.CheckedChanged += new System.EventHandler(this.StrideCheckedChanged);
			// 
			// DenialOfServiceCheckBox
			// 
			this.DenialOfServiceCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DenialOfServiceCheckBox.Location = new System.Drawing.Point(352, 16);
			this.DenialOfServiceCheckBox.Name = "DenialOfServiceCheckBox";
			this.DenialOfServiceCheckBox.Size = new System.Drawing.Size(88, 32);
			this.DenialOfServiceCheckBox.TabIndex = 25;
			this.DenialOfServiceCheckBox.Text = "Denial of Service";
			this.DenialOfServiceCheckBox.CheckedChanged += new System.EventHandler(this.StrideCheckedChanged);
			// 
			// Delete
			// 
			this.Delete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Delete.Location = new System.Drawing.Point(224, 400);
			this.Delete.Name = "Delete";
			this.Delete.TabIndex = 8;
			this.Delete.Text = "Delete";
			this.Delete.Click += new System.EventHandler(this.Delete_Click);
			// 
			// Id
			// 
			this.Id.Location = new System.Drawing.Point(88, 400);
			this.Id.Name = "Id";
			this.Id.ReadOnly = true;
			this.Id.Size = new System.Drawing.Size(128, 20);
			this.Id.TabIndex = 10;
			this.Id.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 400);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 6;
			this.label2.Text = "ID:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// MitigatedCheckBox
			// 
			this.MitigatedCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.MitigatedCheckBox.Location = new System.Drawing.Point(88, 8);
			this.MitigatedCheckBox.Name = "MitigatedCheckBox";
			this.MitigatedCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.MitigatedCheckBox.TabIndex = 0;
			this.MitigatedCheckBox.Text = "Mitigated";
			this.MitigatedCheckBox.CheckedChanged += new System.EventHandler(this.MitigatedCheckBox_CheckedChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 32);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 23);
			this.label5.TabIndex = 2;
			this.label5.Text = "Mitigation:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// MitigationTextBox
			// 
			this.MitigationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.MitigationTextBox.AutoWordSelection = true;
			this.MitigationTextBox.HideSelection = false;
			this.MitigationTextBox.Location = new System.Drawing.Point(88, 40);
			this.MitigationTextBox.Name = "MitigationTextBox";
			this.MitigationTextBox.Size = new System.Drawing.Size(528, 96);
			this.MitigationTextBox.TabIndex = 1;
			this.MitigationTextBox.Text = "";
			this.MitigationTextBox.TextChanged += new System.EventHandler(this.MitigationTextBox_TextChanged);
			// 
			// EditPanel
			// 
			this.EditPanel.Controls.Add(this.TabControl);
			this.EditPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.EditPanel.Location = new System.Drawing.Point(0, 0);
			this.EditPanel.Name = "EditPanel";
			this.EditPanel.Size = new System.Drawing.Size(656, 488);
			this.EditPanel.TabIndex = 1;
			this.EditPanel.Resize += new System.EventHandler(this.EditPanel_Resize);
			// 
			// TabControl
			// 
			this.TabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.TabControl.Controls.Add(this.DescriptionTabPage);
			this.TabControl.Controls.Add(this.MitigationTabPage);
			this.TabControl.Location = new System.Drawing.Point(8, 8);
			this.TabControl.Name = "TabControl";
			this.TabControl.SelectedIndex = 0;
			this.TabControl.Size = new System.Drawing.Size(640, 472);
			this.TabControl.TabIndex = 18;
			// 
			// DescriptionTabPage
			// 
			this.DescriptionTabPage.Controls.Add(this.DreadGroupBox);
			this.DescriptionTabPage.Controls.Add(this.label1);
			this.DescriptionTabPage.Controls.Add(this.DescriptionTextBox);
			this.DescriptionTabPage.Controls.Add(this.groupBox1);
			this.DescriptionTabPage.Controls.Add(this.label3);
			this.DescriptionTabPage.Controls.Add(this.NameTextBox);
			this.DescriptionTabPage.Controls.Add(this.ProtectedResourcesListView);
			this.DescriptionTabPage.Controls.Add(this.AddThreatTargetButton);
			this.DescriptionTabPage.Controls.Add(this.RemoveThreatTargetButton);
			this.DescriptionTabPage.Controls.Add(this.NewThreatTargetButton);
			this.DescriptionTabPage.Controls.Add(this.label4);
			this.DescriptionTabPage.Controls.Add(this.EntryPointsListView);
			this.DescriptionTabPage.Controls.Add(this.AddEntryPointButton);
			this.DescriptionTabPage.Controls.Add(this.RemoveEntryPointButton);
			this.DescriptionTabPage.Controls.Add(this.InvestigationLinkLabel);
			this.DescriptionTabPage.Controls.Add(this.NewInvestigationButton);
			this.DescriptionTabPage.Controls.Add(this.label7);
			this.DescriptionTabPage.Controls.Add(this.label10);
			this.DescriptionTabPage.Controls.Add(this.ThreatTreeLinkLabel);
			this.DescriptionTabPage.Controls.Add(this.NewThreatTreeButton);
			this.DescriptionTabPage.Controls.Add(this.NewEntryPointButton);
			this.DescriptionTabPage.Controls.Add(this.Id);
			this.DescriptionTabPage.Controls.Add(this.Delete);
			this.DescriptionTabPage.Controls.Add(this.label2);
			this.DescriptionTabPage.Controls.Add(this.label12);
			this.DescriptionTabPage.Location = new System.Drawing.Point(4, 22);
			this.DescriptionTabPage.Name = "DescriptionTabPage";
			this.DescriptionTabPage.Size = new System.Drawing.Size(632, 446);
			this.DescriptionTabPage.TabIndex = 0;
			this.DescriptionTabPage.Text = "Description";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "Name:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// NameTextBox
			// 
			this.NameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.NameTextBox.Location = new System.Drawing.Point(88, 8);
			this.NameTextBox.Name = "NameTextBox";
			this.NameTextBox.Size = new System.Drawing.Size(528, 20);
			this.NameTextBox.TabIndex = 0;
			this.NameTextBox.Text = "";
			this.NameTextBox.TextChanged += new System.EventHandler(this.NameTextBox_TextChanged);
			// 
			// ProtectedResourcesListView
			// 
			this.ProtectedResourcesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																										  this.columnHeader1});
			this.ProtectedResourcesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.ProtectedResourcesListView.HideSelection = false;
			this.ProtectedResourcesListView.Location = new System.Drawing.Point(400, 224);
			this.ProtectedResourcesListView.Name = "ProtectedResourcesListView";
			this.ProtectedResourcesListView.Size = new System.Drawing.Size(216, 96);
			this.ProtectedResourcesListView.SmallImageList = this.ImageList;
			this.ProtectedResourcesListView.TabIndex = 44;
			this.ProtectedResourcesListView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 180;
			// 
			// ImageList
			// 
			this.ImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
			this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// AddThreatTargetButton
			// 
			this.AddThreatTargetButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddThreatTargetButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AddThreatTargetButton.Location = new System.Drawing.Point(400, 328);
			this.AddThreatTargetButton.Name = "AddThreatTargetButton";
			this.AddThreatTargetButton.Size = new System.Drawing.Size(56, 16);
			this.AddThreatTargetButton.TabIndex = 43;
			this.AddThreatTargetButton.Text = "Add";
			this.AddThreatTargetButton.Click += new System.EventHandler(this.AddThreatTargetButton_Click);
			// 
			// RemoveThreatTargetButton
			// 
			this.RemoveThreatTargetButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RemoveThreatTargetButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.RemoveThreatTargetButton.Location = new System.Drawing.Point(464, 328);
			this.RemoveThreatTargetButton.Name = "RemoveThreatTargetButton";
			this.RemoveThreatTargetButton.Size = new System.Drawing.Size(56, 16);
			this.RemoveThreatTargetButton.TabIndex = 42;
			this.RemoveThreatTargetButton.Text = "Remove";
			this.RemoveThreatTargetButton.Click += new System.EventHandler(this.RemoveThreatTargetButton_Click);
			// 
			// NewThreatTargetButton
			// 
			this.NewThreatTargetButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NewThreatTargetButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.NewThreatTargetButton.Location = new System.Drawing.Point(528, 328);
			this.NewThreatTargetButton.Name = "NewThreatTargetButton";
			this.NewThreatTargetButton.Size = new System.Drawing.Size(56, 16);
			this.NewThreatTargetButton.TabIndex = 41;
			this.NewThreatTargetButton.Text = "New";
			this.NewThreatTargetButton.Click += new System.EventHandler(this.NewThreatTargetButton_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 224);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 23);
			this.label4.TabIndex = 40;
			this.label4.Text = "Entry Points:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// EntryPointsListView
			// 
			this.EntryPointsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								   this.ColumnHeader});
			this.EntryPointsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.EntryPointsListView.HideSelection = false;
			this.EntryPointsListView.Location = new System.Drawing.Point(88, 224);
			this.EntryPointsListView.Name = "EntryPointsListView";
			this.EntryPointsListView.Size = new System.Drawing.Size(208, 96);
			this.EntryPointsListView.SmallImageList = this.ImageList;
			this.EntryPointsListView.TabIndex = 39;
			this.EntryPointsListView.View = System.Windows.Forms.View.Details;
			// 
			// ColumnHeader
			// 
			this.ColumnHeader.Width = 180;
			// 
			// AddEntryPointButton
			// 
			this.AddEntryPointButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddEntryPointButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AddEntryPointButton.Location = new System.Drawing.Point(88, 328);
			this.AddEntryPointButton.Name = "AddEntryPointButton";
			this.AddEntryPointButton.Size = new System.Drawing.Size(56, 16);
			this.AddEntryPointButton.TabIndex = 38;
			this.AddEntryPointButton.Text = "Add";
			this.AddEntryPointButton.Click += new System.EventHandler(this.AddEntryPointButton_Click);
			// 
			// RemoveEntryPointButton
			// 
			this.RemoveEntryPointButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RemoveEntryPointButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.RemoveEntryPointButton.Location = new System.Drawing.Point(152, 328);
			this.RemoveEntryPointButton.Name = "RemoveEntryPointButton";
			this.RemoveEntryPointButton.Size = new System.Drawing.Size(56, 16);
			this.RemoveEntryPointButton.TabIndex = 37;
			this.RemoveEntryPointButton.Text = "Remove";
			this.RemoveEntryPointButton.Click += new System.EventHandler(this.RemoveEntryPointButton_Click);
			// 
			// InvestigationLinkLabel
			// 
			this.InvestigationLinkLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.InvestigationLinkLabel.Location = new System.Drawing.Point(400, 360);
			this.InvestigationLinkLabel.Name = "InvestigationLinkLabel";
			this.InvestigationLinkLabel.Size = new System.Drawing.Size(136, 23);
			this.InvestigationLinkLabel.TabIndex = 35;
			this.InvestigationLinkLabel.TabStop = true;
			this.InvestigationLinkLabel.Text = "Undefined";
			this.InvestigationLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.InvestigationLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.InvestigationLinkLabel_LinkClicked);
			// 
			// NewInvestigationButton
			// 
			this.NewInvestigationButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NewInvestigationButton.Location = new System.Drawing.Point(544, 360);
			this.NewInvestigationButton.Name = "NewInvestigationButton";
			this.NewInvestigationButton.TabIndex = 33;
			this.NewInvestigationButton.Text = "New";
			this.NewInvestigationButton.Click += new System.EventHandler(this.NewInvestigationButton_Click);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(320, 360);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 23);
			this.label7.TabIndex = 34;
			this.label7.Text = "Investigation:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 360);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 23);
			this.label10.TabIndex = 31;
			this.label10.Text = "Threat Tree:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ThreatTreeLinkLabel
			// 
			this.ThreatTreeLinkLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ThreatTreeLinkLabel.Location = new System.Drawing.Point(88, 360);
			this.ThreatTreeLinkLabel.Name = "ThreatTreeLinkLabel";
			this.ThreatTreeLinkLabel.Size = new System.Drawing.Size(128, 23);
			this.ThreatTreeLinkLabel.TabIndex = 30;
			this.ThreatTreeLinkLabel.TabStop = true;
			this.ThreatTreeLinkLabel.Text = "Undefined";
			this.ThreatTreeLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ThreatTreeLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ThreatTreeLinkLabel_LinkClicked);
			// 
			// NewThreatTreeButton
			// 
			this.NewThreatTreeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NewThreatTreeButton.Location = new System.Drawing.Point(224, 360);
			this.NewThreatTreeButton.Name = "NewThreatTreeButton";
			this.NewThreatTreeButton.TabIndex = 32;
			this.NewThreatTreeButton.Text = "New";
			this.NewThreatTreeButton.Click += new System.EventHandler(this.NewThreatTreeButton_Click);
			// 
			// NewEntryPointButton
			// 
			this.NewEntryPointButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NewEntryPointButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.NewEntryPointButton.Location = new System.Drawing.Point(216, 328);
			this.NewEntryPointButton.Name = "NewEntryPointButton";
			this.NewEntryPointButton.Size = new System.Drawing.Size(56, 16);
			this.NewEntryPointButton.TabIndex = 36;
			this.NewEntryPointButton.Text = "New";
			this.NewEntryPointButton.Click += new System.EventHandler(this.NewEntryPointButton_Click);
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(320, 224);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(72, 23);
			this.label12.TabIndex = 45;
			this.label12.Text = "Protected Resources:";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// MitigationTabPage
			// 
			this.MitigationTabPage.Controls.Add(this.label8);
			this.MitigationTabPage.Controls.Add(this.MitigatingExternalSecurityNoteListView);
			this.MitigationTabPage.Controls.Add(this.AddExternalSecurityNoteButton);
			this.MitigationTabPage.Controls.Add(this.RemoveExternalSecurityNoteButton);
			this.MitigationTabPage.Controls.Add(this.NewExternalSecurityNoteButton);
			this.MitigationTabPage.Controls.Add(this.label6);
			this.MitigationTabPage.Controls.Add(this.MitigatingExternalDependencyListView);
			this.MitigationTabPage.Controls.Add(this.AddExternalDependencyButton);
			this.MitigationTabPage.Controls.Add(this.RemoveExternalDependencyButton);
			this.MitigationTabPage.Controls.Add(this.NewExternalDependencyButton);
			this.MitigationTabPage.Controls.Add(this.MitigatedCheckBox);
			this.MitigationTabPage.Controls.Add(this.label5);
			this.MitigationTabPage.Controls.Add(this.MitigationTextBox);
			this.MitigationTabPage.Controls.Add(this.label13);
			this.MitigationTabPage.Controls.Add(this.MitigatingUseScenariosListView);
			this.MitigationTabPage.Controls.Add(this.AddUseScenarioButton);
			this.MitigationTabPage.Controls.Add(this.RemoveUseScenarioButton);
			this.MitigationTabPage.Controls.Add(this.NewUseScenarioButton);
			this.MitigationTabPage.Location = new System.Drawing.Point(4, 22);
			this.MitigationTabPage.Name = "MitigationTabPage";
			this.MitigationTabPage.Size = new System.Drawing.Size(632, 446);
			this.MitigationTabPage.TabIndex = 1;
			this.MitigationTabPage.Text = "Mitigation";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(0, 280);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(80, 40);
			this.label8.TabIndex = 60;
			this.label8.Text = "Mitigating External Security Note:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// MitigatingExternalSecurityNoteListView
			// 
			this.MitigatingExternalSecurityNoteListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																													  this.columnHeader4});
			this.MitigatingExternalSecurityNoteListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.MitigatingExternalSecurityNoteListView.HideSelection = false;
			this.MitigatingExternalSecurityNoteListView.Location = new System.Drawing.Point(88, 280);
			this.MitigatingExternalSecurityNoteListView.Name = "MitigatingExternalSecurityNoteListView";
			this.MitigatingExternalSecurityNoteListView.Size = new System.Drawing.Size(208, 88);
			this.MitigatingExternalSecurityNoteListView.SmallImageList = this.ImageList;
			this.MitigatingExternalSecurityNoteListView.TabIndex = 59;
			this.MitigatingExternalSecurityNoteListView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Width = 180;
			// 
			// AddExternalSecurityNoteButton
			// 
			this.AddExternalSecurityNoteButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddExternalSecurityNoteButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AddExternalSecurityNoteButton.Location = new System.Drawing.Point(88, 376);
			this.AddExternalSecurityNoteButton.Name = "AddExternalSecurityNoteButton";
			this.AddExternalSecurityNoteButton.Size = new System.Drawing.Size(56, 16);
			this.AddExternalSecurityNoteButton.TabIndex = 58;
			this.AddExternalSecurityNoteButton.Text = "Add";
			this.AddExternalSecurityNoteButton.Click += new System.EventHandler(this.AddExternalSecurityNoteButton_Click);
			// 
			// RemoveExternalSecurityNoteButton
			// 
			this.RemoveExternalSecurityNoteButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RemoveExternalSecurityNoteButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.RemoveExternalSecurityNoteButton.Location = new System.Drawing.Point(152, 376);
			this.RemoveExternalSecurityNoteButton.Name = "RemoveExternalSecurityNoteButton";
			this.RemoveExternalSecurityNoteButton.Size = new System.Drawing.Size(56, 16);
			this.RemoveExternalSecurityNoteButton.TabIndex = 57;
			this.RemoveExternalSecurityNoteButton.Text = "Remove";
			this.RemoveExternalSecurityNoteButton.Click += new System.EventHandler(this.RemoveExternalSecurityNoteButton_Click);
			// 
			// NewExternalSecurityNoteButton
			// 
			this.NewExternalSecurityNoteButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NewExternalSecurityNoteButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.NewExternalSecurityNoteButton.Location = new System.Drawing.Point(216, 376);
			this.NewExternalSecurityNoteButton.Name = "NewExternalSecurityNoteButton";
			this.NewExternalSecurityNoteButton.Size = new System.Drawing.Size(56, 16);
			this.NewExternalSecurityNoteButton.TabIndex = 56;
			this.NewExternalSecurityNoteButton.Text = "New";
			this.NewExternalSecurityNoteButton.Click += new System.EventHandler(this.NewExternalSecurityNoteButton_Click);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(320, 152);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 40);
			this.label6.TabIndex = 55;
			this.label6.Text = "Mitigating External Dependencies:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// MitigatingExternalDependencyListView
			// 
			this.MitigatingExternalDependencyListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																													this.columnHeader3});
			this.MitigatingExternalDependencyListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.MitigatingExternalDependencyListView.HideSelection = false;
			this.MitigatingExternalDependencyListView.Location = new System.Drawing.Point(408, 152);
			this.MitigatingExternalDependencyListView.Name = "MitigatingExternalDependencyListView";
			this.MitigatingExternalDependencyListView.Size = new System.Drawing.Size(208, 88);
			this.MitigatingExternalDependencyListView.SmallImageList = this.ImageList;
			this.MitigatingExternalDependencyListView.TabIndex = 54;
			this.MitigatingExternalDependencyListView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Width = 180;
			// 
			// AddExternalDependencyButton
			// 
			this.AddExternalDependencyButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddExternalDependencyButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AddExternalDependencyButton.Location = new System.Drawing.Point(408, 248);
			this.AddExternalDependencyButton.Name = "AddExternalDependencyButton";
			this.AddExternalDependencyButton.Size = new System.Drawing.Size(56, 16);
			this.AddExternalDependencyButton.TabIndex = 53;
			this.AddExternalDependencyButton.Text = "Add";
			this.AddExternalDependencyButton.Click += new System.EventHandler(this.AddExternalDependencyButton_Click);
			// 
			// RemoveExternalDependencyButton
			// 
			this.RemoveExternalDependencyButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RemoveExternalDependencyButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.RemoveExternalDependencyButton.Location = new System.Drawing.Point(472, 248);
			this.RemoveExternalDependencyButton.Name = "RemoveExternalDependencyButton";
			this.RemoveExternalDependencyButton.Size = new System.Drawing.Size(56, 16);
			this.RemoveExternalDependencyButton.TabIndex = 52;
			this.RemoveExternalDependencyButton.Text = "Remove";
			this.RemoveExternalDependencyButton.Click += new System.EventHandler(this.RemoveExternalDependencyButton_Click);
			// 
			// NewExternalDependencyButton
			// 
			this.NewExternalDependencyButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NewExternalDependencyButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.NewExternalDependencyButton.Location = new System.Drawing.Point(536, 248);
			this.NewExternalDependencyButton.Name = "NewExternalDependencyButton";
			this.NewExternalDependencyButton.Size = new System.Drawing.Size(56, 16);
			this.NewExternalDependencyButton.TabIndex = 51;
			this.NewExternalDependencyButton.Text = "New";
			this.NewExternalDependencyButton.Click += new System.EventHandler(this.NewExternalDependencyButton_Click);
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 152);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(72, 40);
			this.label13.TabIndex = 50;
			this.label13.Text = "Mitigating Use Scenarios:";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// MitigatingUseScenariosListView
			// 
			this.MitigatingUseScenariosListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																											  this.columnHeader2});
			this.MitigatingUseScenariosListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.MitigatingUseScenariosListView.HideSelection = false;
			this.MitigatingUseScenariosListView.Location = new System.Drawing.Point(88, 152);
			this.MitigatingUseScenariosListView.Name = "MitigatingUseScenariosListView";
			this.MitigatingUseScenariosListView.Size = new System.Drawing.Size(208, 88);
			this.MitigatingUseScenariosListView.SmallImageList = this.ImageList;
			this.MitigatingUseScenariosListView.TabIndex = 49;
			this.MitigatingUseScenariosListView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Width = 180;
			// 
			// AddUseScenarioButton
			// 
			this.AddUseScenarioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddUseScenarioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AddUseScenarioButton.Location = new System.Drawing.Point(88, 248);
			this.AddUseScenarioButton.Name = "AddUseScenarioButton";
			this.AddUseScenarioButton.Size = new System.Drawing.Size(56, 16);
			this.AddUseScenarioButton.TabIndex = 48;
			this.AddUseScenarioButton.Text = "Add";
			this.AddUseScenarioButton.Click += new System.EventHandler(this.AddUseScenarioButton_Click);
			// 
			// RemoveUseScenarioButton
			// 
			this.RemoveUseScenarioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RemoveUseScenarioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.RemoveUseScenarioButton.Location = new System.Drawing.Point(152, 248);
			this.RemoveUseScenarioButton.Name = "RemoveUseScenarioButton";
			this.RemoveUseScenarioButton.Size = new System.Drawing.Size(56, 16);
			this.RemoveUseScenarioButton.TabIndex = 47;
			this.RemoveUseScenarioButton.Text = "Remove";
			this.RemoveUseScenarioButton.Click += new System.EventHandler(this.RemoveUseScenarioButton_Click);
			// 
			// NewUseScenarioButton
			// 
			this.NewUseScenarioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NewUseScenarioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.NewUseScenarioButton.Location = new System.Drawing.Point(216, 248);
			this.NewUseScenarioButton.Name = "NewUseScenarioButton";
			this.NewUseScenarioButton.Size = new System.Drawing.Size(56, 16);
			this.NewUseScenarioButton.TabIndex = 46;
			this.NewUseScenarioButton.Text = "New";
			this.NewUseScenarioButton.Click += new System.EventHandler(this.NewUseScenarioButton_Click);
			// 
			// DreadGroupBox
			// 
			this.DreadGroupBox.Controls.Add(this.label14);
			this.DreadGroupBox.Controls.Add(this.AffectedUsersUpDown);
			this.DreadGroupBox.Controls.Add(this.label11);
			this.DreadGroupBox.Controls.Add(this.DamagePotentialUpDown);
			this.DreadGroupBox.Location = new System.Drawing.Point(320, 392);
			this.DreadGroupBox.Name = "DreadGroupBox";
			this.DreadGroupBox.Size = new System.Drawing.Size(296, 48);
			this.DreadGroupBox.TabIndex = 46;
			this.DreadGroupBox.TabStop = false;
			this.DreadGroupBox.Text = "DREAD";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 16);
			this.label11.Name = "label11";
			this.label11.TabIndex = 3;
			this.label11.Text = "Damage Potential:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DamagePotentialUpDown
			// 
			this.DamagePotentialUpDown.Location = new System.Drawing.Point(112, 16);
			this.DamagePotentialUpDown.Maximum = new System.Decimal(new int[] {
																				  10,
																				  0,
																				  0,
																				  0});
			this.DamagePotentialUpDown.Name = "DamagePotentialUpDown";
			this.DamagePotentialUpDown.Size = new System.Drawing.Size(40, 20);
			this.DamagePotentialUpDown.TabIndex = 2;
			this.DamagePotentialUpDown.TextChanged += new System.EventHandler(this.DreadValueChanged);
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(152, 16);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(88, 23);
			this.label14.TabIndex = 9;
			this.label14.Text = "Affected Users:";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// AffectedUsersUpDown
			// 
			this.AffectedUsersUpDown.Location = new System.Drawing.Point(248, 16);
			this.AffectedUsersUpDown.Maximum = new System.Decimal(new int[] {
																				10,
																				0,
																				0,
																				0});
			this.AffectedUsersUpDown.Name = "AffectedUsersUpDown";
			this.AffectedUsersUpDown.Size = new System.Drawing.Size(40, 20);
			this.AffectedUsersUpDown.TabIndex = 8;
			this.AffectedUsersUpDown.TextChanged += new System.EventHandler(this.DreadValueChanged);
			// 
			// ThreatEditGui
			// 
			this.Controls.Add(this.VulnerabilityPanel);
			this.Controls.Add(this.EditPanel);
			this.Name = "ThreatEditGui";
			this.Size = new System.Drawing.Size(656, 936);
			this.Load += new System.EventHandler(this.ThreatEditGui_Load);
			this.VulnerabilityPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.EditPanel.ResumeLayout(false);
			this.TabControl.ResumeLayout(false);
			this.DescriptionTabPage.ResumeLayout(false);
			this.MitigationTabPage.ResumeLayout(false);
			this.DreadGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.DamagePotentialUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AffectedUsersUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each keystroke renames the threat and asks the main form to redraw that object's tree
		/// entry, so the tree label follows the text box.
		/// </summary>
		private void NameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (this.updating)
			{
				this.t.Name = this.NameTextBox.Text;
				this.mainForm.UpdateTreeObject(this.t);
			}
		}

		/// <summary>
		/// The order matters. Every control is filled first, then updating becomes true last, so
		/// none of the assignments here echo back into t.
		/// </summary>
		private void ThreatEditGui_Load(object sender, System.EventArgs e)
		{
			this.NameTextBox.Text = t.Name;
			this.DescriptionTextBox.Text = t.Description;
			this.SpoofingCheckBox.Checked = t.Stride.Spoofing;
			this.TamperingCheckBox.Checked = t.Stride.Tampering;
			this.RepudiationCheckBox.Checked = t.Stride.Repudiation;
			this.InformationDisclosureCheckBox.Checked = t.Stride.InformationDisclosure;
			this.DenialOfServiceCheckBox.Checked = t.Stride.DenialOfService;
			this.ElevationOfPrivilegeCheckBox.Checked = t.Stride.ElevationOfPrivilege;
			this.MitigatedCheckBox.Checked = t.Mitigated;
			this.MitigationTextBox.Text = t.MitigationExplanation;

			// Each list item keeps the model object in Tag so the Remove handlers can take the
			// same object out of the threat's collection.
			foreach(UseScenario us in t.MitigatingUseScenarios)
			{
				ListViewItem lv_item = new ListViewItem();
				lv_item.Text = us.GetSingleLineDisplayName(64);
				lv_item.Tag = us;
				lv_item.ImageIndex = 0;
				lv_item.StateImageIndex = 0;
				this.MitigatingUseScenariosListView.Items.Add(lv_item);
			}

			foreach(EntryPoint ep in t.EntryPoints)
			{
				ListViewItem lv_item = new ListViewItem();
				// Entry points and threat targets show their IdPath in parentheses before the
				// display name; the other lists show only the name.
				lv_item.Text = "(" +  ep.IdPath + ") " + ep.GetSingleLineDisplayName(64);
				lv_item.Tag = ep;
				lv_item.ImageIndex = 1;
				lv_item.StateImageIndex = 1;
				this.EntryPointsListView.Items.Add(lv_item);
			}

			foreach(ThreatTarget tt in t.ThreatTargets)
			{
				ListViewItem lv_item = new ListViewItem();
				lv_item.Text = "(" + tt.IdPath + ") " + tt.GetSingleLineDisplayName(64);
				lv_item.Tag = tt;
				lv_item.ImageIndex = 2;
				lv_item.StateImageIndex = 2;
				this.ProtectedResourcesListView.Items.Add(lv_item);
			}

			foreach(ExternalDependency ed in t.MitigatingExternalDependencies)
			{
				ListViewItem lv_item = new ListViewItem();
				lv_item.Text = ed.GetSingleLineDisplayName(64);
				lv_item.Tag = ed;
				lv_item.ImageIndex = 3;
				lv_item.StateImageIndex = 3;
				this.MitigatingExternalDependencyListView.Items.Add(lv_item);
			}

			foreach(ExternalSecurityNote esn in t.MitigatingExternalSecurityNotes)
			{
				ListViewItem lv_item = new ListViewItem();
				lv_item.Text = esn.GetSingleLineDisplayName(64);
				lv_item.Tag = esn;
				lv_item.ImageIndex = 4;
				lv_item.StateImageIndex = 4;
				this.MitigatingExternalSecurityNoteListView.Items.Add(lv_item);
			}

			// An investigation whose display name is null or empty is shown as "Unnamed". The
			// button reads "Unlink" because its handler branches on whether
			// t.MitigationInvestigation is set.
			if(t.MitigationInvestigation != null)
			{
				string linktext = t.MitigationInvestigation.GetSingleLineDisplayName(10);
				if(linktext == null || linktext == "")
				{
					linktext = "Unnamed";
				}
				this.InvestigationLinkLabel.Text = linktext;
				this.NewInvestigationButton.Text = "Unlink";
			}

			// Same pattern for the threat tree, except the button reads "Delete".
			if(t.AssociatedThreatTree != null)
			{
				string linktext = t.AssociatedThreatTree.GetSingleLineDisplayName(10);
				if(linktext == null || linktext == "")
				{
					linktext = "Unnamed";
				}
				this.ThreatTreeLinkLabel.Text = linktext;
				this.NewThreatTreeButton.Text = "Delete";
			}

			// Id and History are filled by binding, not by assignment, and are read-only here;
			// Dispose clears these bindings.
			this.Id.DataBindings.Add("Text", this.t, "IdString");
			this.HistoryTextBox.DataBindings.Add("Text", this.t, "History");

			// The grid edits t.Vulnerabilities typed as Vulnerability. No tree node is passed, and
			// toolbar negotiation is turned off so the grid does not merge its toolbars into the
			// host's.
			this.VulnerabilityDataGrid = new DataGridGui(null, this.tmData, new TypeAndArray(t.Vulnerabilities, typeof(Vulnerability)), this.mainForm);
			this.VulnerabilityDataGrid.Dock = DockStyle.Fill;
			this.VulnerabilityDataGrid.NegotiateToolBars = false;
			this.VulnerabilityPanel.Controls.Add(this.VulnerabilityDataGrid);

			// If anything in this configuration chain throws, the exception is swallowed and both
			// mitigation controls stay enabled.
			try
			{
				if(tmData.ThreatModelDocument.Configuration != null)
				{
					if(tmData.Config.ObjectsConfig.AllowMitigationAtThreat == false)
					{
						MitigatedCheckBox.Enabled = false;
						MitigationTextBox.Enabled = false;
					}
				}
			}
			catch (System.Exception)
			{

			}

			// Font is set only on the direct children, the two panels; nested controls inherit it
			// as an ambient property, except the small Add, Remove and New buttons, whose Font is
			// set explicitly.
			if(tmData != null)
				if(tmData.Config != null)
				{
					foreach(System.Windows.Forms.Control c in this.Controls)
					{
						c.Font = tmData.Config.ObjectsConfig.Font ;
					}
					// Registered once per Load; Dispose removes it.
					this.tmData.Config.ObjectsConfig.FontChanged += new FontEventHandler(ObjectsConfig_FontChanged);
					this.DreadGroupBox.Visible = this.tmData.Config.ObjectsConfig.EnableDAatThreats;
				}

			// Set while updating is still false, so DreadValueChanged does not write back or push
			// values to child trees. A stored value outside 0 to 10 makes NumericUpDown throw
			// ArgumentOutOfRangeException.
			this.DamagePotentialUpDown.Value = this.t.Dread.DamagePotential;
			this.AffectedUsersUpDown.Value = this.t.Dread.AffectedUsers;

			// From here on, user edits write through to t.
			this.updating = true;
			this.NameTextBox.Focus();
		}

		private void EditPanel_Resize(object sender, System.EventArgs e)
		{
			Panel p = sender as Panel;
		}

		/// <summary>
		/// Runs only after a Yes confirmation. It removes the node's Tag object from the model,
		/// then refreshes and selects the parent node, since this node no longer exists.
		/// </summary>
		private void Delete_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show("Are you sure you want to delete this?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				tmData.ThreatModel.RemoveObject(tn.Tag);
				mainForm.UpdateAndTreeSelect(tn.Parent);
			}
		}

		private void DescriptionTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if(this.updating)
			{
			this.t.Description = DescriptionTextBox.Text;
			}
		}

		private void Signoff_Click(object sender, System.EventArgs e)
		{
		}

		private void panel1_Resize(object sender, System.EventArgs e)
		{
			Panel panel = sender as Panel;
		}

		/// <summary>
		/// Toggles on whether a mitigation investigation is linked. Unlinking only clears the
		/// threat's reference after confirmation. Linking creates a new Investigation, attaches it
		/// and selects it in the tree so it can be edited next.
		/// </summary>
		private void NewInvestigationButton_Click(object sender, System.EventArgs e)
		{
			if(t.MitigationInvestigation != null)
			{
				if(MessageBox.Show("Are you sure you want to unlink this?", "Confirm Unlink", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					t.MitigationInvestigation = null;
					this.NewInvestigationButton.Text = "New";
					this.InvestigationLinkLabel.Text = "Undefined";
					mainForm.UpdateTree();
				}
			}
			else
			{
				Investigation investigation = new Investigation();
				this.t.MitigationInvestigation = investigation;
				mainForm.UpdateAndTreeSelect(investigation);
				this.NewInvestigationButton.Text = "Unlink";
				mainForm.UpdateTree();
			}
		}

		/// <summary>
		/// Shared by all six STRIDE boxes. Any change rewrites all six flags from the boxes'
		/// current state, so the sender does not matter.
		/// </summary>
		private void StrideCheckedChanged(object sender, System.EventArgs e)
		{
			if(this.updating)
			{
				this.t.Stride.Spoofing = this.SpoofingCheckBox.Checked;
				this.t.Stride.Tampering = this.TamperingCheckBox.Checked;
				this.t.Stride.Repudiation = this.RepudiationCheckBox.Checked;
				this.t.Stride.InformationDisclosure = this.InformationDisclosureCheckBox.Checked;
				this.t.Stride.DenialOfService = this.DenialOfServiceCheckBox.Checked;
				this.t.Stride.ElevationOfPrivilege = this.ElevationOfPrivilegeCheckBox.Checked;
			}
		}

		private void MitigatedCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.updating)
			{
				this.t.Mitigated = this.MitigatedCheckBox.Checked;
			}
		}

		private void MitigationTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if(this.updating)
			{
				this.t.MitigationExplanation = this.MitigationTextBox.Text;
			}
		}

		private void InvestigationLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if(t.MitigationInvestigation != null)
			{
				mainForm.UpdateAndTreeSelect(t.MitigationInvestigation);
			}
		}

		/// <summary>
		/// With a tree linked, a confirmed click clears the reference and resets the label and
		/// button. Otherwise a new tree is created and linked, and selected in the tree. When DREAD
		/// is enabled at threats, the new tree's InitialDread is set from t.Dread.
		/// </summary>
		private void NewThreatTreeButton_Click(object sender, System.EventArgs e)
		{
			if(t.AssociatedThreatTree != null)
			{
				if(MessageBox.Show("Are you sure you want to delete this?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					t.AssociatedThreatTree = null;
					this.NewThreatTreeButton.Text = "New";
					this.ThreatTreeLinkLabel.Text = "Undefined";
					mainForm.UpdateTree();
				}
			}
			else
			{
				ThreatTree tt = new ThreatTree("Threat Tree", "");
				t.AssociatedThreatTree = tt;
				if (tmData.Config.ObjectsConfig.EnableDAatThreats)
				{
					tt.InitialDread = t.Dread;
				}
				mainForm.UpdateAndTreeSelect(tt);
				this.NewThreatTreeButton.Text = "Delete";
				mainForm.UpdateTree();
			}
		}

		/// <summary>
		/// Creates the target in the model first, so it has an IdPath for the label. It then links
		/// it to this threat and selects it in the tree for editing.
		/// </summary>
		private void NewThreatTargetButton_Click(object sender, System.EventArgs e)
		{
			object o = tmData.ThreatModel.AddNew(typeof(ThreatTarget));
			t.ThreatTargets.Add(o);
			ListViewItem lv_item = new ListViewItem();
			lv_item.Text = "(" + (o as ThreatTarget).IdPath + ") " + (o as ThreatTarget).GetSingleLineDisplayName(64);
			lv_item.Tag = o;
			lv_item.ImageIndex = 2;
			lv_item.StateImageIndex = 2;
			this.ProtectedResourcesListView.Items.Add(lv_item);
			mainForm.UpdateAndTreeSelect(o);
		}

		/// <summary>
		/// The selector lists ThreatTarget nodes and closes on double-click. Anything else,
		/// including no selection, shows a message and changes nothing. The collection is not
		/// searched first, so choosing a target already linked adds a second entry.
		/// </summary>
		private void AddThreatTargetButton_Click(object sender, System.EventArgs e)
		{
			TMThreatModelNodeSelector selector = new TMThreatModelNodeSelector(tmData.ThreatModel, typeof(ThreatTarget));

			selector.CloseOnDoubleClick = true;
			if(selector.ShowDialog() == DialogResult.OK)
			{
				object o;
				o = selector.SelectedObject;
				if(!(o is ThreatTarget))
				{
					MessageBox.Show("Incorrect type selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				t.ThreatTargets.Add(o);

				ListViewItem lv_item = new ListViewItem();
				lv_item.Text = "(" + (o as ThreatTarget).IdPath + ") " + (o as ThreatTarget).GetSingleLineDisplayName(64);
				lv_item.Tag = o;
				lv_item.ImageIndex = 2;
				lv_item.StateImageIndex = 2;
				this.ProtectedResourcesListView.Items.Add(lv_item);
				mainForm.UpdateTree();
			}
		}

		/// <summary>
		/// Removes only the links from this threat; the ThreatTarget objects stay in the model.
		/// Does nothing when no item is selected.
		/// </summary>
		private void RemoveThreatTargetButton_Click(object sender, System.EventArgs e)
		{
			if(this.ProtectedResourcesListView.SelectedItems.Count == 0)
				return;

			foreach(System.Windows.Forms.ListViewItem lvi in ProtectedResourcesListView.SelectedItems)
			{
				this.ProtectedResourcesListView.Items.Remove(lvi);
				this.t.ThreatTargets.Remove(lvi.Tag);
			}
			mainForm.UpdateTree();
		}

		/// <summary>
		/// Same create, link and select pattern as for threat targets, but the label has no IdPath
		/// and uses image 0.
		/// </summary>
		private void NewUseScenarioButton_Click(object sender, System.EventArgs e)
		{
			object o = tmData.ThreatModel.AddNew(typeof(UseScenario));
			t.MitigatingUseScenarios.Add(o);
			ListViewItem lv_item = new ListViewItem();
			lv_item.Text = (o as UseScenario).GetSingleLineDisplayName(64);
			lv_item.Tag = o;
			lv_item.ImageIndex = 0;
			lv_item.StateImageIndex = 0;
			this.MitigatingUseScenariosListView.Items.Add(lv_item);
			mainForm.UpdateAndTreeSelect(o);
		}

		/// <summary>
		/// Same selector pattern as AddThreatTargetButton_Click, restricted to UseScenario.
		/// </summary>
		private void AddUseScenarioButton_Click(object sender, System.EventArgs e)
		{
			TMThreatModelNodeSelector selector = new TMThreatModelNodeSelector(tmData.ThreatModel, typeof(UseScenario));

			selector.CloseOnDoubleClick = true;
			if(selector.ShowDialog() == DialogResult.OK)
			{
				object o;
				o = selector.SelectedObject;
				if(!(o is UseScenario))
				{
					MessageBox.Show("Incorrect type selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				t.MitigatingUseScenarios.Add(o);

				ListViewItem lv_item = new ListViewItem();
				lv_item.Text = (o as UseScenario).GetSingleLineDisplayName(64);
				lv_item.Tag = o;
				lv_item.ImageIndex = 0;
				lv_item.StateImageIndex = 0;
				this.MitigatingUseScenariosListView.Items.Add(lv_item);
				mainForm.UpdateTree();
			}
		}

		/// <summary>
		/// Unlinks the selected use scenarios from the threat without deleting them from the model.
		/// </summary>
		private void RemoveUseScenarioButton_Click(object sender, System.EventArgs e)
		{
			if(this.MitigatingUseScenariosListView.SelectedItems.Count == 0)
				return;

			foreach(System.Windows.Forms.ListViewItem lvi in MitigatingUseScenariosListView.SelectedItems)
			{
				this.MitigatingUseScenariosListView.Items.Remove(lvi);
				this.t.MitigatingUseScenarios.Remove(lvi.Tag);
			}
			mainForm.UpdateTree();
		}

		/// <summary>
		/// Creates a new EntryPoint in the model, links it, lists it with its IdPath, and selects
		/// it in the tree.
		/// </summary>
		private void NewEntryPointButton_Click(object sender, System.EventArgs e)
		{
			object o = tmData.ThreatModel.AddNew(typeof(EntryPoint));
			t.EntryPoints.Add(o);
			ListViewItem lv_item = new ListViewItem();
			lv_item.Text = "(" + (o as EntryPoint).IdPath + ") " + (o as EntryPoint).GetSingleLineDisplayName(64);
			lv_item.Tag = o;
			lv_item.ImageIndex = 1;
			lv_item.StateImageIndex = 1;
			this.EntryPointsListView.Items.Add(lv_item);
			mainForm.UpdateAndTreeSelect(o);
		}

		/// <summary>
		/// Same selector pattern, restricted to EntryPoint, with the IdPath shown in the label.
		/// </summary>
		private void AddEntryPointButton_Click(object sender, System.EventArgs e)
		{
			TMThreatModelNodeSelector selector = new TMThreatModelNodeSelector(tmData.ThreatModel, typeof(EntryPoint));

			selector.CloseOnDoubleClick = true;
			if(selector.ShowDialog() == DialogResult.OK)
			{
				object o;
				o = selector.SelectedObject;
				if(!(o is EntryPoint))
				{
					MessageBox.Show("Incorrect type selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				t.EntryPoints.Add(o);

				ListViewItem lv_item = new ListViewItem();
				lv_item.Text = "(" + (o as EntryPoint).IdPath + ") " + (o as EntryPoint).GetSingleLineDisplayName(64);
				lv_item.Tag = o;
				lv_item.ImageIndex = 1;
				lv_item.StateImageIndex = 1;
				this.EntryPointsListView.Items.Add(lv_item);
				mainForm.UpdateTree();
			}
		}

		/// <summary>
		/// Unlinks the selected entry points; the objects themselves remain in the model.
		/// </summary>
		private void RemoveEntryPointButton_Click(object sender, System.EventArgs e)
		{
			if(this.EntryPointsListView.SelectedItems.Count == 0)
				return;

			foreach(System.Windows.Forms.ListViewItem lvi in EntryPointsListView.SelectedItems)
			{
				this.EntryPointsListView.Items.Remove(lvi);
				this.t.EntryPoints.Remove(lvi.Tag);
			}
			mainForm.UpdateTree();
		}

		/// <summary>
		/// Navigates the main tree to the linked threat tree; does nothing when none is linked.
		/// </summary>
		private void ThreatTreeLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if(t.AssociatedThreatTree != null)
			{
				mainForm.UpdateAndTreeSelect(t.AssociatedThreatTree);
			}
		}

		/// <summary>
		/// Re-applies the configured font to the two top-level panels whenever the configuration
		/// changes.
		/// </summary>
		private void ObjectsConfig_FontChanged(object sender, FontEventArgs e)
		{
			foreach(System.Windows.Forms.Control c in this.Controls)
			{
				c.Font = e.NewFont ;
			}
		}

		/// <summary>
		/// Selector pattern for ExternalDependency. The label text comes through the
		/// TMBaseDocumentObject cast.
		/// </summary>
		private void AddExternalDependencyButton_Click(object sender, System.EventArgs e)
		{
			TMThreatModelNodeSelector selector = new TMThreatModelNodeSelector(tmData.ThreatModel, typeof(ExternalDependency));

			selector.CloseOnDoubleClick = true;
			if(selector.ShowDialog() == DialogResult.OK)
			{
				object o;
				o = selector.SelectedObject;
				if(!(o is ExternalDependency))
				{
					MessageBox.Show("Incorrect type selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				t.MitigatingExternalDependencies.Add(o);

				ListViewItem lv_item = new ListViewItem();
				lv_item.Text = (o as TMBaseDocumentObject).GetSingleLineDisplayName(64);
				lv_item.Tag = o;
				lv_item.ImageIndex = 3;
				lv_item.StateImageIndex = 3;
				this.MitigatingExternalDependencyListView.Items.Add(lv_item);
				mainForm.UpdateTree();
			}
		}

		/// <summary>
		/// Unlinks the selected dependencies from the threat without deleting them.
		/// </summary>
		private void RemoveExternalDependencyButton_Click(object sender, System.EventArgs e)
		{
			if(this.MitigatingExternalDependencyListView.SelectedItems.Count == 0)
				return;

			foreach(System.Windows.Forms.ListViewItem lvi in MitigatingExternalDependencyListView.SelectedItems)
			{
				this.MitigatingExternalDependencyListView.Items.Remove(lvi);
				this.t.MitigatingExternalDependencies.Remove(lvi.Tag);
			}
			mainForm.UpdateTree();
		}

		/// <summary>
		/// Creates an ExternalDependency in the model, links it as mitigating and selects it in the
		/// tree.
		/// </summary>
		private void NewExternalDependencyButton_Click(object sender, System.EventArgs e)
		{
			object o = tmData.ThreatModel.AddNew(typeof(ExternalDependency));
			t.MitigatingExternalDependencies.Add(o);
			ListViewItem lv_item = new ListViewItem();
			lv_item.Text = (o as TMBaseDocumentObject).GetSingleLineDisplayName(64);
			lv_item.Tag = o;
			lv_item.ImageIndex = 3;
			lv_item.StateImageIndex = 3;
			this.MitigatingExternalDependencyListView.Items.Add(lv_item);
			mainForm.UpdateAndTreeSelect(o);
		}

		/// <summary>
		/// Selector pattern for ExternalSecurityNote, listed with image 4.
		/// </summary>
		private void AddExternalSecurityNoteButton_Click(object sender, System.EventArgs e)
		{
			TMThreatModelNodeSelector selector = new TMThreatModelNodeSelector(tmData.ThreatModel, typeof(ExternalSecurityNote));

			selector.CloseOnDoubleClick = true;
			if(selector.ShowDialog() == DialogResult.OK)
			{
				object o;
				o = selector.SelectedObject;
				if(!(o is ExternalSecurityNote))
				{
					MessageBox.Show("Incorrect type selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				t.MitigatingExternalSecurityNotes.Add(o);

				ListViewItem lv_item = new ListViewItem();
				lv_item.Text = (o as TMBaseDocumentObject).GetSingleLineDisplayName(64);
				lv_item.Tag = o;
				lv_item.ImageIndex = 4;
				lv_item.StateImageIndex = 4;
				this.MitigatingExternalSecurityNoteListView.Items.Add(lv_item);
				mainForm.UpdateTree();
			}
		}

		/// <summary>
		/// Unlinks the selected security notes only.
		/// </summary>
		private void RemoveExternalSecurityNoteButton_Click(object sender, System.EventArgs e)
		{
			if(this.MitigatingExternalSecurityNoteListView.SelectedItems.Count == 0)
				return;

			foreach(System.Windows.Forms.ListViewItem lvi in MitigatingExternalSecurityNoteListView.SelectedItems)
			{
				this.MitigatingExternalSecurityNoteListView.Items.Remove(lvi);
				this.t.MitigatingExternalSecurityNotes.Remove(lvi.Tag);
			}
			mainForm.UpdateTree();
		}

		/// <summary>
		/// Creates an ExternalSecurityNote in the model, links it and selects it in the tree.
		/// </summary>
		private void NewExternalSecurityNoteButton_Click(object sender, System.EventArgs e)
		{
			object o = tmData.ThreatModel.AddNew(typeof(ExternalSecurityNote));
			t.MitigatingExternalSecurityNotes.Add(o);
			ListViewItem lv_item = new ListViewItem();
			lv_item.Text = (o as TMBaseDocumentObject).GetSingleLineDisplayName(64);
			lv_item.Tag = o;
			lv_item.ImageIndex = 4;
			lv_item.StateImageIndex = 4;
			this.MitigatingExternalSecurityNoteListView.Items.Add(lv_item);
			mainForm.UpdateAndTreeSelect(o);
		}

		/// <summary>
		/// Called by either up-down, it reads both every time. The decimal values are whole numbers
		/// from 0 to 10, so the int casts lose nothing. For example, changing Damage Potential to 7
		/// stores 7 along with the current Affected Users value. When DREAD is enabled at threats,
		/// the updated Dread is then passed on through UpdateChildDread.
		/// </summary>
		private void DreadValueChanged(object sender, System.EventArgs e)
		{
			if(this.updating)
			{
				this.t.Dread.DamagePotential = (int)this.DamagePotentialUpDown.Value;
				this.t.Dread.AffectedUsers = (int)this.AffectedUsersUpDown.Value;
				if (this.tmData.Config.ObjectsConfig.EnableDAatThreats)
					this.t.UpdateChildDread(this.t.Dread, true, false, false, true, false);
			}
		}
	}
}
