/*
 * Drives the program end to end through its main form. Start loads a TMRegistryConfig from a
 * registry key and shows the form. Select picks tree nodes by model object or caption and returns
 * the editor that opens. Field reads private controls of the editors through reflection. Tests
 * that need clean settings pass a fresh key built from a new Guid; the others share one fixed key,
 * so settings one test writes can be seen by the next. Dialogs are answered by timers started
 * before the click that opens them, whose Tick handlers find the open form and click its buttons.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ThreatModeling;
using ThreatModeling.DataFlowDiagram;
using ThreatModeling.TT;
using TMGui;
using TMGui.Forms;
using Xunit;

namespace Security.Tests
{
	// The program through its main form, as a user drives it; settings go to a key of their own.
	public class ProgramTests
	{
		/// <summary>
		/// Settings are loaded from the key before the form is built, so a second Start on the same
		/// key sees what the first form saved. Show plus DoEvents lets the form's load-time work
		/// run before the test goes on.
		/// </summary>
		static TMGuiMainForm Start(string key)
		{
			TMRegistryConfig config = new TMRegistryConfig(key);
			config.LoadFromRegistry();
			TMGuiMainForm f = new TMGuiMainForm(config);
			f.Show();
			Application.DoEvents();
			return f;
		}

		static TMGuiMainForm Start()
		{
			return Start(@"Software\Security\Tests");
		}

		/// <summary>
		/// Flattens the tree depth-first, each node before its children, so First in Select finds
		/// the earliest node in that order whose caption matches.
		/// </summary>
		static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
		{
			return nodes.Cast<TreeNode>().SelectMany(tn => new[] { tn }.Concat(Nodes(tn.Nodes)));
		}

		static object Field(object o, string name)
		{
			// A renamed or missing field makes GetField return null, and the call then throws
			// NullReferenceException, failing the test instead of skipping the check.
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		// Selects the node of o (a model object, or a list node's caption) and returns its editor.
		static T Select<T>(TMGuiMainForm f, object o) where T : Control
		{
			// A string is taken as a node caption and replaced by that TreeNode, which lets list
			// nodes such as "Threats" be selected; any other object is passed on as it is. First
			// throws if no node has the caption.
			if (o is string)
				o = Nodes(f.Tree.Nodes).First(tn => tn.Text == (string)o);
			f.UpdateAndTreeSelect(o);
			Application.DoEvents();
			return Assert.IsType<T>(f.Editor);
		}

		[Fact]
		public void StartsClosesAndStartsAgainWithTheSavedSettings()
		{
			// A fresh subkey keeps this test's saved size and recent-document list apart from
			// other runs; the subkey is deleted at the end.
			string key = @"Software\Security\Tests\" + Guid.NewGuid();
			TMGuiMainForm f = Start(key);
			Assert.Equal("Untitled", f.Tree.Nodes[0].Text);
			f.Size = new Size(700, 500);
			f.Config.ObjectsConfig.AddRecentDocument("a.tmd");
			// Closing the form is expected to write the settings under the key, where the second
			// Start reads them back.
			f.Close();
			f = Start(key);
			Assert.Equal(new Size(700, 500), f.Size);
			Assert.Equal(new object[] { "a.tmd" }, new ArrayList(f.Config.ObjectsConfig.RecentDocuments).ToArray());
			f.Close();
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(key);
		}

		[Fact]
		public void ThreatAndEntryPointAddedThroughTheirEditorsShowInTheTree()
		{
			TMGuiMainForm f = Start();
			// Adding a row in the Threats grid creates the Threat in the model; selecting it then
			// opens its own editor.
			Threat t = (Threat)Select<DataGridGui>(f, "Threats").AddNewRow();
			ThreatEditGui te = Select<ThreatEditGui>(f, t);
			((TextBox)Field(te, "NameTextBox")).Text = "Spoofed login";
			// Setting the name box is expected to update the tree caption with no separate
			// refresh.
			Assert.Equal("Spoofed login", f.FindNode(t).Text);
			((Button)Field(te, "NewEntryPointButton")).PerformClick();
			EntryPoint ep = (EntryPoint)Assert.Single(t.EntryPoints);
			// The new entry point is selected right away and sits under the threat, in a group
			// captioned "Entry Points".
			Assert.Same(ep, f.Tree.SelectedNode.Tag);
			Assert.Contains(f.FindNode(t).Nodes.Cast<TreeNode>(), tn => tn.Tag == ep);
			Assert.Equal("Entry Points", f.FindNode(ep).Parent.Text);
			f.Dispose();
		}

		[Fact]
		public void SaveAndOpenOfATmdGiveTheSameModel()
		{
			TMGuiMainForm f = Start();
			ThreatModel tm = f.DocumentData.ThreatModel;
			Threat t = (Threat)tm.AddNew(typeof(Threat));
			t.Name = "Tampering";
			t.EntryPoints.Add(tm.AddNew(typeof(EntryPoint)));
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".tmd");
			// The XML is captured before saving, so the comparison after NewFile and OpenFile
			// checks the round trip through the file.
			string xml = f.DocumentData.GetThreatModelDocumentAsXml();
			Assert.True(f.SaveFile(file));
			f.NewFile();
			Assert.True(f.OpenFile(file));
			Assert.Equal(xml, f.DocumentData.GetThreatModelDocumentAsXml());
			Threat back = (Threat)f.DocumentData.ThreatModel.Threats[0];
			// Same, not Equal: the reopened threat must refer to the very entry point held in the
			// model's EntryPoints list, not to a separate copy.
			Assert.Same(f.DocumentData.ThreatModel.EntryPoints[0], back.EntryPoints[0]);
			Assert.NotNull(f.FindNode(back));
			f.Close();
			File.Delete(file);
		}

		[Fact]
		public void TheGridAddsAndDeletesRowsAndOffersADfdsEditorChoices()
		{
			TMGuiMainForm f = Start();
			DataGridGui grid = Select<DataGridGui>(f, "Data Flow Diagrams");
			DFD dfd = (DFD)grid.AddNewRow();
			Assert.Same(dfd, Assert.Single(grid.Rows));
			Assert.NotNull(f.FindNode(dfd));
			// A DFD without alternate bytes offers both editors; once AlternateDfd is set, only
			// "Builtin" is offered.
			Assert.Equal(new object[] { "Builtin", "Pelnotor" }, grid.GetComboValues(dfd, "Editor"));
			dfd.AlternateDfd = new byte[] { 1 };
			Assert.Equal(new object[] { "Builtin" }, grid.GetComboValues(dfd, "Editor"));
			// Tab on the last cell adds a row
			DataGrid dg = (DataGrid)Field(grid, "DataGrid");
			// Puts the focus on the last column of the first row, then sends Tab through the
			// protected ProcessDialogKey, the way a key press would reach it.
			dg.CurrentCell = new DataGridCell(0, dg.TableStyles[0].GridColumnStyles.Count - 1);
			dg.GetType().GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dg, new object[] { Keys.Tab });
			Assert.Equal(2, f.DocumentData.ThreatModel.DFDs.Count);
			// A copy of Rows is passed, so the list handed to DeleteObjects is not the one that
			// empties as the rows go.
			grid.DeleteObjects(new ArrayList(grid.Rows));
			Assert.Empty(grid.Rows);
			Assert.Empty(f.DocumentData.ThreatModel.DFDs);
			Assert.Null(f.FindNode(dfd));
			f.Dispose();
		}

		[Fact]
		public void DescriptionAndChildProtectedResourcesShowWholeInTheirPanels()
		{
			TMGuiMainForm f = Start();
			ThreatTarget tt = (ThreatTarget)f.DocumentData.ThreatModel.AddNew(typeof(ThreatTarget));
			ThreatTargetEditGui te = Select<ThreatTargetEditGui>(f, tt);
			DataGridGui grid = (DataGridGui)Field(te, "ChildThreatTargetDataGrid");
			grid.AddNewRow();
			grid.AddNewRow();
			// DoEvents lets layout run after the rows are added and before any bounds are checked.
			Application.DoEvents();
			Assert.Equal(2, tt.ChildThreatTargets.Count);
			// The grid must lie wholly inside its panel's client area; its bounds go into the
			// failure message.
			Assert.True(((Panel)Field(te, "ChildThreatTargetPanel")).ClientRectangle.Contains(grid.Bounds), grid.Bounds.ToString());
			DataGrid dg = (DataGrid)Field(grid, "DataGrid");
			Assert.True(dg.ClientRectangle.Contains(dg.GetCellBounds(1, 0)), "the second row shows");
			Control description = (Control)Field(te, "DescriptionTextBox");
			Assert.True(description.Parent.ClientRectangle.Contains(description.Bounds), description.Bounds.ToString());
			f.Dispose();
		}

		[Fact]
		public void TheNodePickerLinksAnEntryPointToAThreat()
		{
			TMGuiMainForm f = Start();
			ThreatModel tm = f.DocumentData.ThreatModel;
			Threat t = (Threat)tm.AddNew(typeof(Threat));
			EntryPoint ep = (EntryPoint)tm.AddNew(typeof(EntryPoint));
			ThreatEditGui te = Select<ThreatEditGui>(f, t);
			// Starts as a non-null string, so the Null check below also fails if the timer never
			// reached the picker.
			object wrongType = "none";
			Timer timer = new Timer();
			timer.Interval = 200;
			// This Tick handler must run while the click on AddEntryPointButton below is still
			// pending. It first offers the threat itself, which the picker should refuse by
			// reading back null, then picks the entry point and accepts.
			timer.Tick += delegate
			{
				// ToArray takes a snapshot of OpenForms, because accepting closes the picker and
				// changes that collection.
				foreach (TMThreatModelNodeSelector picker in Application.OpenForms.OfType<TMThreatModelNodeSelector>().Where(p => p.Visible).ToArray())
				{
					picker.SelectedObject = t;
					wrongType = picker.SelectedObject;
					picker.SelectedObject = ep;
					((Button)picker.AcceptButton).PerformClick();
				}
			};
			timer.Start();
			((Button)Field(te, "AddEntryPointButton")).PerformClick();
			timer.Stop();
			Assert.Null(wrongType);
			Assert.Same(ep, Assert.Single(t.EntryPoints));
			f.Dispose();
		}

		[Fact]
		public void TheThreatTreePictureHasTheTreesSize()
		{
			TMGuiMainForm f = Start();
			Threat t = (Threat)f.DocumentData.ThreatModel.AddNew(typeof(Threat));
			t.AssociatedThreatTree = new ThreatTree("Threat Tree", "");
			ThreatTreeNode and = new ThreatTreeNode();
			and.Kind = ThreatTreeNodeKind.And;
			and.Children.Add(new ThreatTreeNode());
			and.Children.Add(new ThreatTreeNode());
			t.AssociatedThreatTree.Children.Add(and);
			TMThreatTreeGraphicalVis vis = Select<TMThreatTreeGraphicalVis>(f, t.AssociatedThreatTree);
			// three layers of 120 pixels, 30 apart, below a margin of 50
			Assert.Equal(new Size(vis.MaxX, 50 + 3 * 150), vis.Size);
			// GetAsBitmap must give a picture the size of the control itself.
			Assert.Equal(vis.Size, vis.GetAsBitmap().Size);
			f.Dispose();
		}

		[Fact]
		public void TheOptionsDialogOpensOnFreshSettingsBrowsesForATemplateAndSetsAutosave()
		{
			TMGuiMainForm f = Start(@"Software\Security\Tests\" + Guid.NewGuid());
			bool browsed = false;
			// the template's file dialog, opened from the Options dialog, is closed by a timer of its own
			Timer dialogs = new Timer();
			dialogs.Interval = 200;
			dialogs.Tick += delegate
			{
				foreach (Form open in Application.OpenForms.Cast<Form>().Where(o => o.Visible && o != f && o.Text != "Options").ToArray())
					open.Close();
			};
			Timer timer = new Timer();
			timer.Interval = 200;
			// The outer timer stops itself at once, so the Options dialog is handled only once.
			// The second timer runs only around the Browse click, to close the file dialog that
			// click opens, and then Options is accepted.
			timer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms.Cast<Form>().Where(o => o.Text == "Options").ToArray())
				{
					timer.Stop();
					dialogs.Start();
					((Button)open.Controls.Find("BrowseDefaultTemplateButton", true)[0]).PerformClick();
					dialogs.Stop();
					browsed = true;
					((Button)open.AcceptButton).PerformClick();
				}
			};
			timer.Start();
			((MenuItem)Field(f, "OptionsMenuItem")).PerformClick();
			Assert.True(browsed);
			// Accepting the untouched dialog on fresh settings is expected to leave
			// AutoSaveSeconds at 1.
			Assert.Equal(1, f.Config.ObjectsConfig.AutoSaveSeconds);
			f.Dispose();
		}

		[Fact]
		public void ATemplateByItsRootedPathMakesNewModelsAndAnUnreadableDefaultStartsBlank()
		{
			TMGuiMainForm f = Start(@"Software\Security\Tests\" + Guid.NewGuid());
			((Threat)f.DocumentData.ThreatModel.AddNew(typeof(Threat))).Name = "Shop";
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".tmt");
			// The template is saved under a rooted temp path and set as the default, so NewFile
			// builds the new model from it.
			Assert.True(f.SaveAsTemplate(file));
			f.Config.ObjectsConfig.EnableDefaultTemplate = true;
			f.Config.ObjectsConfig.DefaultTemplate = file;
			Assert.True(f.NewFile());
			Assert.Equal("Shop", ((Threat)Assert.Single(f.DocumentData.ThreatModel.Threats)).Name);
			// Deleting the template leaves the default unreadable, and a new form on the same
			// config is expected to start untitled and empty instead of failing.
			File.Delete(file);
			TMGuiMainForm g = new TMGuiMainForm(f.Config);
			Assert.Equal("Untitled", g.Tree.Nodes[0].Text);
			Assert.Empty(g.DocumentData.ThreatModel.Threats);
			// AutoSave writes to a path read back from the config, which must lie under My
			// Documents; the file is removed afterwards.
			Assert.True(g.AutoSave());
			string autosave = g.Config.ObjectsConfig.AutoSaveFilename;
			Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), autosave);
			Assert.True(File.Exists(autosave));
			File.Delete(autosave);
			g.Dispose();
			f.Dispose();
		}
	}
}
