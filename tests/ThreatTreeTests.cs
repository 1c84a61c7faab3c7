/*
 * Tests threat trees built through the main form as a user builds them. For each test, xUnit
 * creates a new instance, so the constructor gives every test its own shown form on a fresh
 * settings key with EnableDAatThreats on; Dispose closes it. The constructor adds a threat, sets
 * two DREAD values in its editor, creates its tree, and adds And, c1 and c2 through the tree's
 * context menu. The tests then check the tree's shape, the spread of DREAD values, the drawing,
 * drag and drop, and round trips through a file and a database.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ThreatModeling;
using ThreatModeling.DB;
using ThreatModeling.Info;
using ThreatModeling.TT;
using TMGui;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// Threat trees through the main form: the tree's context menu, drops, DREAD, file and database.
	/// </summary>
	public class ThreatTreeTests : IDisposable
	{
		readonly TMGuiMainForm form;
		readonly Threat t;
		/// <summary>
		/// Set by the constructor; each test may reshape them, but a new instance starts fresh.
		/// </summary>
		ThreatTreeNode and, c1, c2;

		// A shown form with one threat of DREAD 3/4 whose new tree holds And over Condition c1 and c2.
		public ThreatTreeTests()
		{
			TMRegistryConfig config = new TMRegistryConfig(@"Software\Security\Tests\" + Guid.NewGuid().ToString("N"));
			config.ObjectsConfig.EnableDAatThreats = true;
			form = new TMGuiMainForm(config);
			form.Show();
			t = (Threat)form.DocumentData.ThreatModel.AddNew(typeof(Threat));
			form.UpdateAndTreeSelect(t);
			Find<NumericUpDown>("DamagePotentialUpDown").Value = 3;
			Find<NumericUpDown>("AffectedUsersUpDown").Value = 4;
			Find<Button>("NewThreatTreeButton").PerformClick();
			Assert.IsType<ThreatTree>(form.Tree.SelectedNode.Tag);
			// Item 0 on the selected tree adds the And node, and item 1 on the And adds c1. Add
			// leaves the new node selected, so the And is selected again before c2; otherwise c2
			// would go under c1.
			and = Add(0);
			c1 = Add(1);
			form.UpdateAndTreeSelect(and);
			c2 = Add(1);
		}

		public void Dispose()
		{
			form.Dispose();
		}

		T Find<T>(string name) where T : Control
		{
			// Searches the current editor recursively; index 0 throws if no control has that name.
			return (T)form.Editor.Controls.Find(name, true)[0];
		}

		// Clicks the context menu's item on the selected node; the new node is selected after.
		ThreatTreeNode Add(int item)
		{
			form.ThreatTreeMenu.MenuItems[item].PerformClick();
			return (ThreatTreeNode)form.Tree.SelectedNode.Tag;
		}

		[Fact]
		public void MenuBuildsTreeThatTakesThreatDreadAndIsDrawnNodeForNode()
		{
			Assert.Equal(new object[] {and}, t.AssociatedThreatTree.Children);
			Assert.Equal(new object[] {c1, c2}, and.Children);
			Assert.Equal(ThreatTreeNodeKind.And, and.Kind);
			Assert.Equal(ThreatTreeNodeKind.Condition, c2.Kind);
			Assert.Equal(new[] {1, 2}, new[] {form.FindNode(t.AssociatedThreatTree).Nodes.Count, form.FindNode(and).Nodes.Count});
			// Nodes are expected to take the threat's DREAD values, 3 and 4, when they are
			// created.
			Assert.Equal(new[] {3, 4}, new[] {c2.Dread.DamagePotential, c2.Dread.AffectedUsers});

			form.UpdateAndTreeSelect(t);
			// Changing the threat's value afterwards reaches every node of its tree: 7 for and, c1
			// and c2.
			Find<NumericUpDown>("DamagePotentialUpDown").Value = 7;
			Assert.Equal(new[] {7, 7, 7}, new[] {and.Dread.DamagePotential, c1.Dread.DamagePotential, c2.Dread.DamagePotential});

			form.UpdateAndTreeSelect(t.AssociatedThreatTree);
			TMThreatTreeGraphicalVis vis = Assert.IsType<TMThreatTreeGraphicalVis>(form.Editor);
			// Four nodes are the tree root, the And and its two conditions; three edges join them.
			Assert.Equal(4, vis.Graph.node.Length);
			Assert.Equal(3, vis.Graph.edge.Length);
			// the AND arc: the later edge below the And node points back at the earlier one
			Assert.Null(vis.Graph.edge[1].andEdge);
			Assert.Same(vis.Graph.edge[1], vis.Graph.edge[2].andEdge);
			// and the arc is in sight: without the link the picture is another
			System.Drawing.Bitmap arc = vis.GetAsBitmap();
			vis.Graph.edge[2].andEdge = null;
			// Graph is assigned to itself so the bitmap taken next reflects the cleared link.
			vis.Graph = vis.Graph;
			System.Drawing.Bitmap none = vis.GetAsBitmap();
			int differ = GraphLayoutTests.DifferingPixels(arc, none);
			Assert.True(differ > 20, differ + " pixels differ");
		}

		[Fact]
		public void DropMovesNodeRefusesOwnDescendantAndMenuDeletes()
		{
			// Dropping c1 on c2 moves c1 under c2, in both the model and the tree view.
			Assert.True(form.DropOnNode(form.FindNode(c2), c1, eTMDropTargetModifier.None));
			Assert.Equal(new object[] {c2}, and.Children);
			Assert.Equal(new object[] {c1}, c2.Children);
			Assert.Same(c1, form.FindNode(c2).Nodes[0].Tag);
			Assert.Single(form.FindNode(and).Nodes);

			// Dropping the And on its own descendant c1 is refused, and the And stays the tree's
			// top child.
			Assert.False(form.DropOnNode(form.FindNode(c1), and, eTMDropTargetModifier.None));
			Assert.Same(and, t.AssociatedThreatTree.Children[0]);

			form.UpdateAndTreeSelect(c2);
			// Item 3 deletes the selected node together with its subtree, so c1 under c2 goes too.
			form.ThreatTreeMenu.MenuItems[3].PerformClick();
			Assert.Empty(and.Children);
			Assert.Null(form.FindNode(c1));
		}

		[Fact]
		public void SaveAndReopenKeepsNestedNodes()
		{
			string f = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".tmd");
			Assert.True(form.SaveFile(f));
			// Reopening into the same form replaces the model, so the tree checked below comes
			// from the file.
			Assert.True(form.OpenFile(f));
			File.Delete(f);
			ThreatTree tree = ((Threat)form.DocumentData.ThreatModel.Threats[0]).AssociatedThreatTree;
			ThreatTreeNode a = (ThreatTreeNode)Assert.Single(tree.Children);
			Assert.Equal(ThreatTreeNodeKind.And, a.Kind);
			Assert.Equal(2, a.Children.Count);
			Assert.Equal(2, form.FindNode(a).Nodes.Count);
		}

		[Fact]
		public void DatabaseRoundTripKeepsNestedNodesThatCanBeMoved()
		{
			// Needs a reachable SQL Server database named TM on the local machine, using Windows
			// authentication.
			ThreatModelAdministration admin = new ThreatModelAdministration("Integrated Security=SSPI;database=TM;server=127.0.0.1");
			Assert.True(admin.Connect(), admin.StrLastSqlException);
			// A random name keeps products from different runs apart.
			Product p = new Product("TT" + Guid.NewGuid().ToString("N").Substring(0, 8), "");
			Assert.True(admin.AddProduct(p));
			ThreatModel tm = form.DocumentData.ThreatModel;
			tm.Product = p.Name;
			Assert.True(admin.AddThreatModel(p.RootFeature, tm), admin.StrLastSqlException);
			Assert.True(form.UploadThreatModel());

			// The tree is cleared before downloading, so any nested nodes found afterwards came
			// back from the database.
			t.AssociatedThreatTree = null;
			Assert.True(form.DownloadThreatModel());
			ThreatTree tree = ((Threat)tm.Threats[0]).AssociatedThreatTree;
			ThreatTreeNode a = (ThreatTreeNode)Assert.Single(tree.Children);
			Assert.Equal(2, a.Children.Count);
			ThreatTreeNode d = (ThreatTreeNode)a.Children[1];
			// Dropping the downloaded second child on the tree root moves it beside a, which shows
			// the reloaded nodes are wired to the tree view.
			Assert.True(form.DropOnNode(form.FindNode(tree), d, eTMDropTargetModifier.None));
			Assert.Equal(new object[] {a, d}, tree.Children);
		}
	}
}
