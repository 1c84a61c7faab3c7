using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ThreatModeling;

namespace TMGui.Forms
{
	/// <summary>
	/// Modal picker over a threat model's tree. OK is offered only while the selected node holds an
	/// object of the wanted type, and SelectedObject returns it.
	/// </summary>
	public class TMThreatModelNodeSelector : System.Windows.Forms.Form
	{
		#region private data
		private Type wanted;
		private bool closeOnDoubleClick = false;
		private object selectedObject = null;
		private System.Windows.Forms.TreeView TreeView;
		private System.Windows.Forms.Panel ButtonPanel;
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button CancelSelectButton;
		private System.ComponentModel.IContainer components;
		#endregion

		#region public methods
		/// <param name="tm">the model whose tree is shown; inactive objects are left out</param>
		/// <param name="wanted">the type of object to pick</param>
		public TMThreatModelNodeSelector(ThreatModel tm, Type wanted)
		{
			InitializeComponent();
			this.wanted = wanted;
			this.Text = "Select " + wanted.Name;
			GuiLink.UpdateTree(TreeView, tm, true, true);
			TreeView.ExpandAll();
		}

		/// <summary>
		/// A double-click on a node of the wanted type then picks it and closes the dialog.
		/// </summary>
		public bool CloseOnDoubleClick
		{
			get { return closeOnDoubleClick; }
			set { closeOnDoubleClick = value; }
		}

		/// <summary>
		/// The selected node's object when it is of the wanted type, else null; it stays readable
		/// after the dialog has closed. Setting it selects the node that holds the object.
		/// </summary>
		public object SelectedObject
		{
			get { return selectedObject; }
			set { TreeView.SelectedNode = FindNode(TreeView.Nodes, value); }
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
			this.components = new System.ComponentModel.Container();
			this.TreeView = new System.Windows.Forms.TreeView();
			this.ButtonPanel = new System.Windows.Forms.Panel();
			this.OkButton = new System.Windows.Forms.Button();
			this.CancelSelectButton = new System.Windows.Forms.Button();
			this.ButtonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// TreeView
			// 
			this.TreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TreeView.HideSelection = false;
			this.TreeView.ImageList = TMGuiMainForm.CreateNodeImageList(this.components);
			this.TreeView.Name = "TreeView";
			this.TreeView.TabIndex = 0;
			this.TreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
			this.TreeView.DoubleClick += new System.EventHandler(this.TreeView_DoubleClick);
			// 
			// ButtonPanel
			// 
			this.ButtonPanel.Controls.Add(this.OkButton);
			this.ButtonPanel.Controls.Add(this.CancelSelectButton);
			this.ButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ButtonPanel.Name = "ButtonPanel";
			this.ButtonPanel.Size = new System.Drawing.Size(320, 40);
			this.ButtonPanel.TabIndex = 1;
			// 
			// OkButton
			// 
			this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkButton.Enabled = false;
			this.OkButton.Location = new System.Drawing.Point(152, 8);
			this.OkButton.Name = "OkButton";
			this.OkButton.TabIndex = 0;
			this.OkButton.Text = "OK";
			// 
			// CancelSelectButton
			// 
			this.CancelSelectButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelSelectButton.Location = new System.Drawing.Point(236, 8);
			this.CancelSelectButton.Name = "CancelSelectButton";
			this.CancelSelectButton.TabIndex = 1;
			this.CancelSelectButton.Text = "Cancel";
			// 
			// TMThreatModelNodeSelector
			// 
			this.AcceptButton = this.OkButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelSelectButton;
			this.ClientSize = new System.Drawing.Size(320, 400);
			this.Controls.Add(this.TreeView);
			this.Controls.Add(this.ButtonPanel);
			this.MinimizeBox = false;
			this.Name = "TMThreatModelNodeSelector";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ButtonPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private static TreeNode FindNode(TreeNodeCollection nodes, object tag)
		{
			foreach (TreeNode tn in nodes)
			{
				if (tn.Tag == tag)
					return tn;
				TreeNode found = FindNode(tn.Nodes, tag);
				if (found != null)
					return found;
			}
			return null;
		}

		#region Event Handlers
		private void TreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			selectedObject = e.Node != null && wanted.IsInstanceOfType(e.Node.Tag) ? e.Node.Tag : null;
			OkButton.Enabled = selectedObject != null;
		}

		private void TreeView_DoubleClick(object sender, System.EventArgs e)
		{
			if (closeOnDoubleClick && SelectedObject != null)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}
		#endregion
	}
}
