using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ThreatModeling;
using ThreatModeling.TT;

namespace TMGui
{
	/// <summary>
	/// The tree's context menu on a threat tree or one of its nodes: a new child node of each
	/// kind, and Delete for a node. A right click selects the node first, so a new or selected
	/// node is edited in the property grid beside the tree.
	/// </summary>
	public class ThreatTreeMenu : System.Windows.Forms.ContextMenu
	{
		private TMGuiMainForm mainForm;
		private MenuItem DeleteMenuItem;

		public ThreatTreeMenu(TMGuiMainForm mainForm)
		{
			this.mainForm = mainForm;
			// NodeLabel's rows 16 to 18 name the node kinds in ThreatTreeNodeKind order.
			for (int kind = 0; kind <= (int)ThreatTreeNodeKind.Mitigated; kind++)
				MenuItems.Add("New " + NodeLabel.Labels[16 + kind][0], new EventHandler(NewNodeMenuItem_Click));
			DeleteMenuItem = MenuItems.Add("Delete", new EventHandler(DeleteMenuItem_Click));
			mainForm.Tree.MouseUp += new MouseEventHandler(Tree_MouseUp);
		}

		private void Tree_MouseUp(object sender, MouseEventArgs e)
		{
			TreeNode tn = mainForm.Tree.GetNodeAt(e.X, e.Y);
			if (e.Button != MouseButtons.Right || tn == null || !(tn.Tag is ThreatTree || tn.Tag is ThreatTreeNode))
				return;
			mainForm.Tree.SelectedNode = tn;
			DeleteMenuItem.Enabled = tn.Tag is ThreatTreeNode;
			Show(mainForm.Tree, new Point(e.X, e.Y));
		}

		/// <summary>
		/// Adds a node of the item's kind below the selected tree or node and selects it.
		/// </summary>
		private void NewNodeMenuItem_Click(object sender, EventArgs e)
		{
			object parent = mainForm.Tree.SelectedNode.Tag;
			ThreatTreeNode node = new ThreatTreeNode();
			node.Kind = (ThreatTreeNodeKind)((MenuItem)sender).Index;
			node.Name = NodeLabel.Labels[16 + (int)node.Kind][0];
			IList children = parent is ThreatTree ? ((ThreatTree)parent).Children : ((ThreatTreeNode)parent).Children;
			children.Add(node);
			mainForm.UpdateAndTreeSelect(node);
		}

		private void DeleteMenuItem_Click(object sender, EventArgs e)
		{
			TreeNode tn = mainForm.Tree.SelectedNode;
			ThreatTreeNode node = (ThreatTreeNode)tn.Tag;
			node.ThreatTree.RemoveObject(node, true);
			mainForm.UpdateAndTreeSelect(tn.Parent);
		}
	}
}
