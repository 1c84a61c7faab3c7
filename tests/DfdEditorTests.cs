/*
 * GUI tests that open the main form, select a DFD in its tree and drive the DFD editor by invoking
 * its non-public handlers through reflection instead of real input. Start builds the form from
 * registry settings under a test key. Select returns the canvas of the editor shown for the
 * selected node. Draw presses a tool button and replays a press, moves and a release. The tests
 * then select the tree's first node before reading dfd.Dfd, so that the editor's shapes have been
 * written into the DFD's XML.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ThreatModeling.CustomSVG;
using ThreatModeling.CustomSVG.svg;
using ThreatModeling.DataFlowDiagram;
using TMGui;
using TMGui.EditGuis;
using Xunit;

namespace Security.Tests
{
	// The built-in DFD editor as the main form shows it, driven by the tool bar and the mouse.
	public class DfdEditorTests
	{
		static TMGuiMainForm Start()
		{
			TMRegistryConfig config = new TMRegistryConfig(@"Software\Security\Tests");
			config.LoadFromRegistry();
			TMGuiMainForm f = new TMGuiMainForm(config);
			f.Show();
			return f;
		}

		/// <summary>
		/// Reads a private instance field by name. A wrong name makes GetField return null, so the
		/// call throws.
		/// </summary>
		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		static void Raise(Control c, string handler, EventArgs e)
		{
			// Looks up the handler whose single parameter has e's exact runtime type: OnMouseDown
			// is matched with MouseEventArgs and OnDoubleClick with EventArgs.
			c.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
		}

		// Selects the DFD's node and returns the canvas of the editor shown for it.
		static DfdPanel Select(TMGuiMainForm f, DFD dfd)
		{
			f.UpdateAndTreeSelect(dfd);
			// DoEvents runs pending messages so the editor for the new selection is in place
			// before its field is read.
			Application.DoEvents();
			return Field<DfdPanel>(Assert.IsType<DfdEditGui>(f.Editor), "dfdPanel");
		}

		static void Click(DfdPanel p, string handler, int x, int y)
		{
			// Moves carry no button, while presses and releases use the left button, each with one
			// click and no wheel delta.
			Raise(p, handler, new MouseEventArgs(handler == "OnMouseMove" ? MouseButtons.None : MouseButtons.Left, 1, x, y, 0));
		}

		static void Draw(TMGuiMainForm f, ToolType tool, DfdPanel p, params int[] xy)
		{
			ToolBar bar = Field<ToolBar>(f.Editor, "ToolBar");
			Raise(bar, "OnButtonClick", new ToolBarButtonClickEventArgs(bar.Buttons.Cast<ToolBarButton>().Single(b => (ToolType)b.Tag == tool)));
			// xy holds x,y pairs. The first pair is the press, each later pair is a move, and the
			// last pair is also the release. With a single pair, as in the arrow click, there is
			// no move.
			Click(p, "OnMouseDown", xy[0], xy[1]);
			for (int i = 2; i < xy.Length; i += 2)
				Click(p, "OnMouseMove", xy[i], xy[i + 1]);
			Click(p, "OnMouseUp", xy[xy.Length - 2], xy[xy.Length - 1]);
		}

		[Fact]
		public void ShapesDrawnOnANewDfdAreKeptInItAndDrawnAfterSaveAndOpen()
		{
			TMGuiMainForm f = Start();
			DFD dfd = (DFD)f.DocumentData.ThreatModel.AddNew(typeof(DFD));
			DfdPanel p = Select(f, dfd);
			Draw(f, ToolType.Rectangle, p, 20, 20, 50, 40, 80, 60);
			Draw(f, ToolType.Curve, p, 100, 100, 130, 130, 160, 100);
			// This curve starts and ends at 160,100, and the path count below expects it to add no
			// second path.
			Draw(f, ToolType.Curve, p, 160, 100, 160, 100);
			// Selecting another node makes the editor write its shapes into dfd.Dfd, which the
			// counts below read.
			f.UpdateAndTreeSelect(f.Tree.Nodes[0]);
			Assert.Equal(1, dfd.Dfd.GetElementsByTagName("rect").Count);
			Assert.Equal(1, dfd.Dfd.GetElementsByTagName("path").Count);

			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".tmd");
			Assert.True(f.SaveFile(file));
			f.NewFile();
			Assert.True(f.OpenFile(file));
			p = Select(f, (DFD)f.DocumentData.ThreatModel.DFDs[0]);
			Assert.Equal(new[] { typeof(Rect), typeof(Path) }, p.Document.children.Cast<object>().Select(o => o.GetType()));
			Bitmap b = ((DfdEditGui)f.Editor).GetDrawingAsBitmap();
			// 50,40 lies inside the rectangle dragged from 20,20 to 80,60, so the check reads the
			// reopened drawing at a point the rectangle covers.
			Assert.Equal(Color.Black.ToArgb(), b.GetPixel(50, 40).ToArgb());
			f.Dispose();
			System.IO.File.Delete(file);
		}

		[Fact]
		public void DoubleClickOnADataStoreOpensTheLabelEditor()
		{
			TMGuiMainForm f = Start();
			DFD dfd = (DFD)f.DocumentData.ThreatModel.AddNew(typeof(DFD));
			dfd.Dfd = new XmlDocument();
			dfd.Dfd.LoadXml("<svg xmlns='http://www.w3.org/2000/svg' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:d='http://www.microsoft.com/NONE/DfdStuff'>"
				+ "<rect xsi:type='d:DfdDataStore' fill='lime' x='20' y='20' width='60' height='40' /></svg>");
			DfdPanel p = Select(f, dfd);
			// A 50 ms timer polls the open forms for the label editor. Once it finds one, it stops
			// itself, sets the text and closes the editor with OK, which lets the double-click
			// call finish.
			Timer t = new Timer { Interval = 50 };
			t.Tick += (s, e) =>
			{
				DfdTextEditor ed = Application.OpenForms.OfType<DfdTextEditor>().FirstOrDefault();
				if (ed == null) return;
				t.Stop();
				ed.BoxText = "Orders";
				ed.DialogResult = DialogResult.OK;
			};
			t.Start();
			// An arrow-tool click at 50,40 lands inside the data store (x 20 to 80, y 20 to 60)
			// before the double-click.
			Draw(f, ToolType.Arrow, p, 50, 40);
			Raise(p, "OnDoubleClick", EventArgs.Empty);
			t.Stop();
			f.UpdateAndTreeSelect(f.Tree.Nodes[0]);
			Assert.Equal("Orders", dfd.Dfd.GetElementsByTagName("text")[0].InnerText);
			f.Dispose();
		}
	}
}
