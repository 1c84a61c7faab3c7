/*
 * Loads five check boxes from the settings it is given and, when Upload is clicked, writes each
 * box back into those settings before the dialog closes with OK. Cancel closes without touching
 * them. The caller shows the dialog modally and then reads the settings it passed in.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TMGui.Forms
{
	/// <summary>
	/// Asks, when an upload of products and users starts, for the settings that it honours. The
	/// boxes show the settings kept from the last upload; OK keeps the new ones.
	/// </summary>
	public class UploadProductsDialog : System.Windows.Forms.Form
	{
		#region private data
		/// <summary>
		/// The settings the boxes are loaded from and written back to. It is set once, in the
		/// constructor.
		/// </summary>
		private TMRegistryConfig.KnownConfig config;
		private System.Windows.Forms.CheckBox AddMissingUsersCheckBox;
		private System.Windows.Forms.CheckBox ChangeAdminAttributeCheckBox;
		private System.Windows.Forms.CheckBox AddProductsCheckBox;
		private System.Windows.Forms.CheckBox UpdateExistingNodesCheckBox;
		private System.Windows.Forms.CheckBox RetrieveNewCheckBox;
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button CancelUploadButton;
		private System.ComponentModel.Container components = null;
		#endregion

		#region public methods
		public UploadProductsDialog(TMRegistryConfig.KnownConfig config)
		{
			// This must run first, because the check boxes are created there; reading or setting
			// Checked before it would fail on a null field.
			InitializeComponent();
			this.config = config;
			AddMissingUsersCheckBox.Checked = config.AddMissingUsers;
			ChangeAdminAttributeCheckBox.Checked = config.ChangeAdminAttribute;
			AddProductsCheckBox.Checked = config.AddProducts;
			UpdateExistingNodesCheckBox.Checked = config.UpdateExistingNodes;
			RetrieveNewCheckBox.Checked = config.RetrieveNew;
		}
		#endregion

		#region Clean up
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AddMissingUsersCheckBox = new System.Windows.Forms.CheckBox();
			this.ChangeAdminAttributeCheckBox = new System.Windows.Forms.CheckBox();
			this.AddProductsCheckBox = new System.Windows.Forms.CheckBox();
			this.UpdateExistingNodesCheckBox = new System.Windows.Forms.CheckBox();
			this.RetrieveNewCheckBox = new System.Windows.Forms.CheckBox();
			this.OkButton = new System.Windows.Forms.Button();
			this.CancelUploadButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// AddMissingUsersCheckBox
			// 
			this.AddMissingUsersCheckBox.Location = new System.Drawing.Point(16, 16);
			this.AddMissingUsersCheckBox.Name = "AddMissingUsersCheckBox";
			this.AddMissingUsersCheckBox.Size = new System.Drawing.Size(264, 24);
			this.AddMissingUsersCheckBox.TabIndex = 0;
			this.AddMissingUsersCheckBox.Text = "Add users missing from the database";
			// 
			// ChangeAdminAttributeCheckBox
			// 
			this.ChangeAdminAttributeCheckBox.Location = new System.Drawing.Point(32, 40);
			this.ChangeAdminAttributeCheckBox.Name = "ChangeAdminAttributeCheckBox";
			this.ChangeAdminAttributeCheckBox.Size = new System.Drawing.Size(248, 24);
			this.ChangeAdminAttributeCheckBox.TabIndex = 1;
			this.ChangeAdminAttributeCheckBox.Text = "Change the admin attribute of known users";
			// 
			// AddProductsCheckBox
			// 
			this.AddProductsCheckBox.Location = new System.Drawing.Point(16, 64);
			this.AddProductsCheckBox.Name = "AddProductsCheckBox";
			this.AddProductsCheckBox.Size = new System.Drawing.Size(264, 24);
			this.AddProductsCheckBox.TabIndex = 2;
			this.AddProductsCheckBox.Text = "Add missing products, features and models";
			// 
			// UpdateExistingNodesCheckBox
			// 
			this.UpdateExistingNodesCheckBox.Location = new System.Drawing.Point(32, 88);
			this.UpdateExistingNodesCheckBox.Name = "UpdateExistingNodesCheckBox";
			this.UpdateExistingNodesCheckBox.Size = new System.Drawing.Size(248, 24);
			this.UpdateExistingNodesCheckBox.TabIndex = 3;
			this.UpdateExistingNodesCheckBox.Text = "Update the ones already there";
			// 
			// RetrieveNewCheckBox
			// 
			this.RetrieveNewCheckBox.Location = new System.Drawing.Point(16, 112);
			this.RetrieveNewCheckBox.Name = "RetrieveNewCheckBox";
			this.RetrieveNewCheckBox.Size = new System.Drawing.Size(264, 24);
			this.RetrieveNewCheckBox.TabIndex = 4;
			this.RetrieveNewCheckBox.Text = "Load products and users afterwards";
			// 
			// OkButton
			// 
			this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkButton.Location = new System.Drawing.Point(120, 152);
			this.OkButton.Name = "OkButton";
			this.OkButton.TabIndex = 5;
			this.OkButton.Text = "Upload";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// CancelUploadButton
			// 
			this.CancelUploadButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelUploadButton.Location = new System.Drawing.Point(204, 152);
			this.CancelUploadButton.Name = "CancelUploadButton";
			this.CancelUploadButton.TabIndex = 6;
			this.CancelUploadButton.Text = "Cancel";
			// 
			// UploadProductsDialog
			// 
			this.AcceptButton = this.OkButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelUploadButton;
			this.ClientSize = new System.Drawing.Size(296, 188);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.AddMissingUsersCheckBox,
																		  this.ChangeAdminAttributeCheckBox,
																		  this.AddProductsCheckBox,
																		  this.UpdateExistingNodesCheckBox,
																		  this.RetrieveNewCheckBox,
																		  this.OkButton,
																		  this.CancelUploadButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UploadProductsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Upload Products and Users";
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Runs on an Upload click, including Enter, since the button is the AcceptButton, just
		/// before the dialog closes with DialogResult.OK. Cancel never reaches this handler.
		/// </summary>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			config.AddMissingUsers = AddMissingUsersCheckBox.Checked;
			config.ChangeAdminAttribute = ChangeAdminAttributeCheckBox.Checked;
			config.AddProducts = AddProductsCheckBox.Checked;
			config.UpdateExistingNodes = UpdateExistingNodesCheckBox.Checked;
			config.RetrieveNew = RetrieveNewCheckBox.Checked;
		}
		#endregion
	}
}
