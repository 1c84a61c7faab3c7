/*
 * A Windows Forms user control that edits one ThreatTarget: its name, description, trust levels
 * and child targets, writing each change straight back to the object. The constructor with
 * arguments stores the tree node, document data, target and main form. The Load handler then fills
 * the controls, binds the read-only ID, applies and subscribes to the configured font, and builds
 * the child grid. The shared updating flag stays false until Load finishes, so text-changed events
 * raised while the boxes are being filled do not write back. Name and trust-level edits call the
 * main form to refresh its tree.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ThreatModeling;
using TMGui;
using TMGui.Forms;

namespace TMGui
{
	/// <summary>
	/// Summary description for ThreatTargetEditGui.
	/// </summary>
	public class ThreatTargetEditGui : System.Windows.Forms.UserControl
	{
		#region private data
		/// <summary>
		/// Tree node whose Tag is removed from the model on delete and whose Parent is selected
		/// afterward.
		/// </summary>
		System.Windows.Forms.TreeNode tn;
		TMDocumentData tmData;
		TMGuiMainForm mainForm;
		ThreatTarget tt;
		DataGridGui ChildThreatTargetDataGrid;
		private System.Windows.Forms.RichTextBox DescriptionTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox Id;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel EditPanel;
		private System.Windows.Forms.Button Delete;
		private System.Windows.Forms.Panel TopPanel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox NameTextBox;
		private System.Windows.Forms.ListView TrustLevelsListView;
		private System.Windows.Forms.ColumnHeader ColumnHeader;
		private System.Windows.Forms.Button AddTrustLevel;
		private System.Windows.Forms.Button RemoveTrustLevel;
		private System.Windows.Forms.Button NewTrustLevelButton;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ImageList ImageList;
		private Panel ChildThreatTargetPanel;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Gate for the text-changed handlers; it becomes true only as the last step of Load and is
		/// reset in Dispose.
		/// </summary>
		bool updating = false;
		#endregion

		#region public methods
		/// <summary>
		/// Builds the controls only; the tree node, document, target and main form fields stay
		/// null.
		/// </summary>
		public ThreatTargetEditGui()
		{
			InitializeComponent();		
		}

		/// <param name="tn">the treenode to be associated with the dialog</param>
		/// <param name="tmData">the document data in use</param>
		/// <param name="tt">the ThreatTarget to be edited in the dialog</param>
		public ThreatTargetEditGui(System.Windows.Forms.TreeNode tn, TMDocumentData tmData, ThreatTarget tt, TMGuiMainForm mainForm)
		{
			InitializeComponent();		
			this.tn = tn;
			this.tmData = tmData;
			this.tt = tt;
			this.mainForm = mainForm;
		}
		#endregion

		#region Clean up
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// A new delegate for the same method and target compares equal, so this removes
				// the handler added in Load.
				if(tmData != null && tmData.Config != null)
					tmData.Config.ObjectsConfig.FontChanged -= new FontEventHandler(ObjectsConfig_FontChanged);
				Id.DataBindings.Clear();
				updating = false;
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Winform design code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ThreatTargetEditGui));
			this.DescriptionTextBox = new System.Windows.Forms.RichTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.TrustLevelsListView = new System.Windows.Forms.ListView();
			this.ColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.ImageList = new System.Windows.Forms.ImageList(this.components);
			this.AddTrustLevel = new System.Windows.Forms.Button();
			this.RemoveTrustLevel = new System.Windows.Forms.Button();
			this.NewTrustLevelButton = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.Delete = new System.Windows.Forms.Button();
			this.Id = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.EditPanel = new System.Windows.Forms.Panel();
			this.TopPanel = new System.Windows.Forms.Panel();
			this.NameTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.ChildThreatTargetPanel = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.EditPanel.SuspendLayout();
			this.TopPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// DescriptionTextBox
			// 
			this.DescriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.DescriptionTextBox.AutoWordSelection = true;
			this.DescriptionTextBox.HideSelection = false;
			this.DescriptionTextBox.Location = new System.Drawing.Point(88, 8);
			this.DescriptionTextBox.Name = "DescriptionTextBox";
			this.DescriptionTextBox.Size = new System.Drawing.Size(376, 240);
			this.DescriptionTextBox.TabIndex = 0;
			this.DescriptionTextBox.Text = "";
			this.DescriptionTextBox.TextChanged += new System.EventHandler(this.DescriptionTextBox_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Description:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.TrustLevelsListView,
																				 this.AddTrustLevel,
																				 this.RemoveTrustLevel,
																				 this.NewTrustLevelButton,
																				 this.label4,
																				 this.Delete,
																				 this.Id,
																				 this.label2});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 288);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(472, 128);
			this.panel1.TabIndex = 2;
			// 
			// TrustLevelsListView
			// 
			this.TrustLevelsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								  this.ColumnHeader});
			this.TrustLevelsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.TrustLevelsListView.HideSelection = false;
			this.TrustLevelsListView.Location = new System.Drawing.Point(88, 0);
			this.TrustLevelsListView.Name = "TrustLevelsListView";
			this.TrustLevelsListView.Size = new System.Drawing.Size(192, 88);
			this.TrustLevelsListView.SmallImageList = this.ImageList;
			this.TrustLevelsListView.TabIndex = 18;
			this.TrustLevelsListView.View = System.Windows.Forms.View.Details;
			// 
			// ColumnHeader
			// 
			this.ColumnHeader.Width = 180;
			// 
			// ImageList
			// 
			this.ImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
			this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// AddTrustLevel
			// 
			this.AddTrustLevel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddTrustLevel.Location = new System.Drawing.Point(288, 0);
			this.AddTrustLevel.Name = "AddTrustLevel";
			this.AddTrustLevel.TabIndex = 17;
			this.AddTrustLevel.Text = "Add";
			this.AddTrustLevel.Click += new System.EventHandler(this.AddTrustLevel_Click);
			// 
			// RemoveTrustLevel
			// 
			this.RemoveTrustLevel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.RemoveTrustLevel.Location = new System.Drawing.Point(288, 32);
			this.RemoveTrustLevel.Name = "RemoveTrustLevel";
			this.RemoveTrustLevel.TabIndex = 16;
			this.RemoveTrustLevel.Text = "Remove";
			this.RemoveTrustLevel.Click += new System.EventHandler(this.RemoveTrustLevel_Click);
			// 
			// NewTrustLevelButton
			// 
			this.NewTrustLevelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.NewTrustLevelButton.Location = new System.Drawing.Point(288, 64);
			this.NewTrustLevelButton.Name = "NewTrustLevelButton";
			this.NewTrustLevelButton.TabIndex = 15;
			this.NewTrustLevelButton.Text = "New";
			this.NewTrustLevelButton.Click += new System.EventHandler(this.NewTrustLevelButton_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(0, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 23);
			this.label4.TabIndex = 14;
			this.label4.Text = "Trust Levels:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Delete
			// 
			this.Delete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Delete.Location = new System.Drawing.Point(200, 96);
			this.Delete.Name = "Delete";
			this.Delete.TabIndex = 0;
			this.Delete.Text = "Delete";
			this.Delete.Click += new System.EventHandler(this.Delete_Click);
			// 
			// Id
			// 
			this.Id.Location = new System.Drawing.Point(88, 96);
			this.Id.Name = "Id";
			this.Id.ReadOnly = true;
			this.Id.TabIndex = 1;
			this.Id.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 6;
			this.label2.Text = "ID:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// EditPanel
			// 
			this.EditPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.DescriptionTextBox,
																					this.label1});
			this.EditPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.EditPanel.Location = new System.Drawing.Point(0, 32);
			this.EditPanel.Name = "EditPanel";
			this.EditPanel.Size = new System.Drawing.Size(472, 256);
			this.EditPanel.TabIndex = 1;
			this.EditPanel.Resize += new System.EventHandler(this.EditPanel_Resize);
			// 
			// TopPanel
			// 
			this.TopPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.NameTextBox,
																				   this.label3});
			this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.TopPanel.Location = new System.Drawing.Point(0, 0);
			this.TopPanel.Name = "TopPanel";
			this.TopPanel.Size = new System.Drawing.Size(472, 32);
			this.TopPanel.TabIndex = 0;
			// 
			// NameTextBox
			// 
			this.NameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.NameTextBox.Location = new System.Drawing.Point(88, 8);
			this.NameTextBox.Name = "NameTextBox";
			this.NameTextBox.Size = new System.Drawing.Size(376, 20);
			this.NameTextBox.TabIndex = 0;
			this.NameTextBox.Text = "";
			this.NameTextBox.TextChanged += new System.EventHandler(this.NameTextBox_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "Name:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ChildThreatTargetPanel
			// 
			this.ChildThreatTargetPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ChildThreatTargetPanel.Location = new System.Drawing.Point(0, 416);
			this.ChildThreatTargetPanel.Name = "ChildThreatTargetPanel";
			this.ChildThreatTargetPanel.Size = new System.Drawing.Size(472, 112);
			this.ChildThreatTargetPanel.TabIndex = 3;
			// 
			// ThreatTargetEditGui
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ChildThreatTargetPanel,
																		  this.panel1,
																		  this.EditPanel,
																		  this.TopPanel});
			this.Name = "ThreatTargetEditGui";
			this.Size = new System.Drawing.Size(472, 528);
			this.Load += new System.EventHandler(this.ThreatTargetEditGui_Load);
			this.panel1.ResumeLayout(false);
			this.EditPanel.ResumeLayout(false);
			this.TopPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers
		private void NameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Name edits are written back and the tree label refreshed only after Load has filled
			// the box.
			if (updating)
			{
				tt.Name = NameTextBox.Text;
				mainForm.UpdateTreeObject(tt);
			}

		}

		private void ThreatTargetEditGui_Load(object sender, System.EventArgs e)
		{
			// populate with edit infos
			NameTextBox.Text = tt.Name;

			DescriptionTextBox.Text = tt.Description;

			// populate list box with strings
			ListViewItem lvi;
			// Each item keeps its TrustLevel in Tag so the remove handler can take the same object
			// out of tt.TrustLevels.
			foreach (TrustLevel t in tt.TrustLevels)
			{ 
				lvi = new ListViewItem();
				lvi.Text = t.GetSingleLineDisplayName(64);
				lvi.Tag = t;
				lvi.ImageIndex = 0;
				lvi.StateImageIndex = 0;
				TrustLevelsListView.Items.Add(lvi);
			} 		

			// Shows the target's IdString property in the read-only ID box; Dispose clears this
			// binding.
			Id.DataBindings.Add("Text", tt, "IdString");

			NameTextBox.Focus();

			if(tmData != null && tmData.Config != null)
			{
				foreach(Control c in Controls)
					c.Font = tmData.Config.ObjectsConfig.Font;
				tmData.Config.ObjectsConfig.FontChanged+=new FontEventHandler(ObjectsConfig_FontChanged);
			}

			// The child grid is built at load time over tt.ChildThreatTargets, with a null first
			// argument.
			ChildThreatTargetDataGrid = new DataGridGui(null,tmData, new TypeAndArray(tt.ChildThreatTargets,typeof(ThreatTarget)),mainForm);
			ChildThreatTargetDataGrid.GridNameOverride = "Child Protected Resources";
			ChildThreatTargetDataGrid.Dock = DockStyle.Bottom;
			ChildThreatTargetDataGrid.NegotiateToolBars = false;
			ChildThreatTargetPanel.Controls.Add(ChildThreatTargetDataGrid);

			// Set last, so that assigning NameTextBox.Text and DescriptionTextBox.Text above does
			// not trigger write-backs.
			updating = true;
		}

		private void EditPanel_Resize(object sender, System.EventArgs e)
		{
			Control c = (Control)sender;
			// Keeps a 20 px margin right of the box's left offset, e.g. a 472x256 panel gives 364x236.
			DescriptionTextBox.Size = new Size(c.Size.Width - DescriptionTextBox.Left - 20, c.Size.Height - 20);
		}

		private void Delete_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("Are you sure you want to delete this?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// Removes the object behind the tree node from the model, then moves the tree
				// selection to its parent.
				tmData.ThreatModel.RemoveObject(tn.Tag);				
				mainForm.UpdateAndTreeSelect(tn.Parent);			
			}
		}


		private void DescriptionTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if(updating)
			{
				tt.Description = DescriptionTextBox.Text;
			}
		}


		private void NewTrustLevelButton_Click(object sender, System.EventArgs e)
		{

			// Creates a trust level in the model, links it to this target, lists it, and then
			// selects it in the tree.
			Object obj = tmData.ThreatModel.AddNew(typeof(TrustLevel));
			tt.TrustLevels.Add(obj);

			ListViewItem lvi = new ListViewItem();
			lvi.Text = (obj as TrustLevel).GetSingleLineDisplayName(64);
			lvi.Tag = obj;
			lvi.ImageIndex = 0;
			lvi.StateImageIndex = 0;
			TrustLevelsListView.Items.Add(lvi);

			mainForm.UpdateAndTreeSelect(obj);
		}

		private void AddTrustLevel_Click(object sender, System.EventArgs e)
		{
			TMThreatModelNodeSelector selector = new TMGui.Forms.TMThreatModelNodeSelector(
				tmData.ThreatModel,typeof(TrustLevel));

			selector.CloseOnDoubleClick = true;

			if (selector.ShowDialog() == DialogResult.OK)
			{
				Object o = selector.SelectedObject;

				// The selector can return other object types; anything that is not a TrustLevel is
				// rejected and nothing changes.
				if (!(o is TrustLevel))
				{
					MessageBox.Show("Incorrect type selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				tt.TrustLevels.Add(o);

				ListViewItem lvi = new ListViewItem();
				lvi.Text = (o as TrustLevel).GetSingleLineDisplayName(64);
				lvi.Tag = o;
				lvi.ImageIndex = 0;
				lvi.StateImageIndex = 0;
				TrustLevelsListView.Items.Add(lvi);

				mainForm.UpdateTree();
			}
		}

		private void RemoveTrustLevel_Click(object sender, System.EventArgs e)
		{
			// With nothing selected, the handler returns without refreshing the tree.
			if (TrustLevelsListView.SelectedItems.Count == 0) return;

			foreach (ListViewItem lvi in TrustLevelsListView.SelectedItems)
			{
				TrustLevelsListView.Items.Remove(lvi);
				// Tag holds the object that was added, so Remove finds that same object in the
				// target's list.
				tt.TrustLevels.Remove(lvi.Tag);
			}
			
			mainForm.UpdateTree();
		}

		#endregion

		/// <summary>
		/// Only direct children are set; controls inside the panels take the new font through them
		/// unless they set their own.
		/// </summary>
		private void ObjectsConfig_FontChanged(object sender, FontEventArgs e)
		{
			foreach(Control c in Controls)
				c.Font = e.NewFont;
		}

	}
}
