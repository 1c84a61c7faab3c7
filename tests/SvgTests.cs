/*
 * Tests a diagram canvas by feeding it synthetic mouse and key events and loading SVG documents
 * that mark shapes with data-flow types through xsi:type. The tests then check the saved XML or
 * pixels of the rendered bitmap. Shapes reduces two documents to comparable text, so a
 * load-then-save round trip can be checked without caring about attribute order or namespace
 * prefixes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ThreatModeling.CustomSVG;
using ThreatModeling.CustomSVG.svg;
using Xunit;

namespace Security.Tests
{
	public class SvgTests
	{
		// The diagram canvas, driven through its own mouse and key handlers as a user drives it.
		class Canvas : DfdPanel
		{
			/// <summary>
			/// The fixed 200 by 200 size is the bitmap size that RendersDiagramIntoBitmap expects.
			/// </summary>
			public Canvas() { Size = new Size(200, 200); }
			public void Down(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
			public void Move(int x, int y) { OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0)); }
			public void Up(int x, int y) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
			/// <summary>
			/// Sends one move at the midpoint and one at the end. For example, Drag(10,20,50,50)
			/// moves through (30,35) and then (50,50) before the release.
			/// </summary>
			public void Drag(int x0, int y0, int x1, int y1) { Down(x0, y0); Move((x0 + x1) / 2, (y0 + y1) / 2); Move(x1, y1); Up(x1, y1); }
			public void Type(char c) { OnKeyPress(new KeyPressEventArgs(c)); }
			public void DoubleClicked() { OnDoubleClick(EventArgs.Empty); }
		}

		/// <summary>
		/// Each data-flow shape type appears once, with its own fill or stroke, so pixel probes can
		/// tell the shapes apart.
		/// </summary>
		const string Dfd = "<svg xmlns='http://www.w3.org/2000/svg' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:d='http://www.microsoft.com/NONE/DfdStuff'>"
			+ "<rect xsi:type='d:DfdExternalEntity' fill='red' x='10' y='10' width='60' height='40' />"
			+ "<rect xsi:type='d:DfdDataStore' fill='lime' x='100' y='10' width='60' height='40' />"
			+ "<circle xsi:type='d:DfdProcessingNode' fill='blue' cx='40' cy='110' r='25' />"
			+ "<circle xsi:type='d:DfdMultiProcessNode' fill='yellow' cx='130' cy='110' r='25' />"
			+ "<path xsi:type='d:DfdConnectorCurve' fill='none' stroke='black' stroke-width='3' d='M 10,170 C 50,170 100,170 150,170' Arrow='End' />"
			+ "<path xsi:type='d:DfdPrivilegeBoundaryCurve' fill='none' stroke='red' stroke-width='3' d='M 185,10 L 185,190' />"
			+ "<text xsi:type='d:DfdText' font-size='10' x='60' y='195'>Browser</text></svg>";

		// One line per element: its name, xsi:type, attributes and text.
		static string Shapes(string xml)
		{
			XmlDocument d = new XmlDocument();
			d.LoadXml(xml);
			// Sorting attributes and keeping only the text after the last colon makes
			// "d:DfdDataStore" equal to "DfdDataStore" under any other prefix. The xmlns
			// declarations are dropped.
			return string.Join("\n", d.SelectNodes("//*").Cast<XmlElement>().Select(e => e.LocalName + " "
				+ string.Join(" ", e.Attributes.Cast<XmlAttribute>().Where(a => a.Prefix != "xmlns" && a.Name != "xmlns")
					.Select(a => a.LocalName + "=" + a.Value.Split(':').Last()).OrderBy(s => s))
				+ " " + string.Concat(e.ChildNodes.OfType<XmlText>().Select(t => t.Value))));
		}

		[Fact]
		public void LoadsAndSavesEachDfdShape()
		{
			Canvas c = new Canvas();
			c.LoadXml(Dfd);
			Assert.Equal(Shapes(Dfd), Shapes(c.GetXml()));
		}

		[Fact]
		public void RendersDiagramIntoBitmap()
		{
			Canvas c = new Canvas();
			c.LoadXml(Dfd);
			Bitmap b = c.GetAsBitmap();
			Assert.Equal(new Size(200, 200), b.Size);
			// The point (85,80) lies outside every shape, so it must show the white background.
			foreach (var p in new[] { (40, 30, Color.Red), (130, 30, Color.Lime), (40, 110, Color.Blue), (130, 110, Color.Yellow),
				(80, 170, Color.Black), (185, 100, Color.Red), (85, 80, Color.White) })
				Assert.Equal(p.Item3.ToArgb(), b.GetPixel(p.Item1, p.Item2).ToArgb());
			// Counts dark pixels in the box under the label at y=195. The connector's 3-pixel
			// stroke at y=170 ends above y=180, so it does not add to the count.
			int ink = 0;
			for (int x = 55; x < 120; x++)
				for (int y = 180; y < 199; y++)
					if (b.GetPixel(x, y).R < 128) ink++;
			Assert.True(ink > 20, "the label is drawn");
			// "inherit" takes the parent's fill even when the grandparent has none.
			c.LoadXml("<svg xmlns='http://www.w3.org/2000/svg'><g fill='lime'><rect fill='inherit' x='10' y='10' width='60' height='40' /></g></svg>");
			Assert.Equal(Color.Lime.ToArgb(), c.GetAsBitmap().GetPixel(40, 30).ToArgb());
		}

		[Theory]
		[InlineData(ToolType.Rectangle, "<rect x=\"10\" y=\"20\" width=\"40\" height=\"30\" />")]
		[InlineData(ToolType.Circle, "<circle cx=\"25\" cy=\"35\" r=\"15\" />")]
		[InlineData(ToolType.Ellipse, "<ellipse cx=\"30\" cy=\"35\" rx=\"20\" ry=\"15\" />")]
		[InlineData(ToolType.Line, "<line x1=\"30\" y1=\"35\" x2=\"50\" y2=\"50\" />")]
		[InlineData(ToolType.Curve, "<path d=\"M 10,20 C 50,50 90,50 90,50\" />")]
		[InlineData(ToolType.PolyLine, "<polyline points=\"10,20 50,50 90,50 90,50\" />")]
		[InlineData(ToolType.Polygon, "<polygon points=\"10,20 50,50 90,50 90,50\" />")]
		[InlineData(ToolType.Text, "<text x=\"90\" y=\"50\">Hi</text>")]
		public void ToolDrawsItsShape(ToolType tool, string drawn)
		{
			Canvas c = new Canvas();
			c.CurrentTool = tool;
			Assert.Equal(tool, c.CurrentTool);
			// The same gesture serves every tool. Rectangle takes the drag box (40 wide, 30 high
			// from 10,20). Circle fits the smaller side, 30, giving r=15 and a centre of 25,35.
			// Ellipse takes the box centre 30,35 with rx=20 and ry=15. Curve and the point lists
			// also use the later click at 90,50, where the text goes.
			c.Drag(10, 20, 50, 50);
			c.Move(90, 50);
			c.Down(90, 50);
			c.Up(90, 50);
			c.Type('H');
			c.Type('i');
			string xml = c.GetXml();
			Assert.Contains(drawn, xml);
			c.CurrentTool = ToolType.Arrow;
			// An Arrow drag over empty canvas must leave the saved XML unchanged.
			c.Drag(100, 100, 150, 150);
			Assert.Equal(xml, c.GetXml());
		}

		[Fact]
		public void CurveAndTextToolsTakeAClickOrKeyBeforeTheirShape()
		{
			Canvas c = new Canvas();
			c.CurrentTool = ToolType.Curve;
			// The click and release at 10,20 before the drag must not change the path, which
			// matches the one in ToolDrawsItsShape.
			c.Down(10, 20);
			c.Up(10, 20);
			c.Drag(10, 20, 50, 50);
			c.Move(90, 50);
			c.Down(90, 50);
			c.Up(90, 50);
			Assert.Contains("<path d=\"M 10,20 C 50,50 90,50 90,50\" />", c.GetXml());
			c.CurrentTool = ToolType.Text;
			// The key typed before any click adds no text, so only H appears.
			c.Type('x');
			c.Down(90, 50);
			c.Type('H');
			Assert.Contains("<text x=\"90\" y=\"50\">H</text>", c.GetXml());
		}

		[Fact]
		public void ArrowSelectsMovesAndResizes()
		{
			Canvas c = new Canvas();
			c.LoadXml(Dfd);
			int changes = 0;
			c.SelectionChanged += s => changes++;
			// The box from (5,5) to (165,140) encloses both rects and both circles. It does not
			// reach the connector at y=170, the boundary at x=185 or the text at y=195.
			c.Drag(5, 5, 165, 140);
			Assert.Equal(4, c.Selection.Count);
			// Dragging inside the red rect by (+10,+10) moves all four selected shapes: red x
			// 10→20, lime x 100→110, blue cx 40→50.
			c.Drag(40, 30, 50, 40);
			// The point (80,60) is the moved red rect's lower-right corner (20+60, 20+40).
			// Dragging it by (+10,+20) resizes only red, to 70 by 60, while lime keeps 60 by 40.
			c.Drag(80, 60, 90, 80);
			string xml = c.GetXml();
			Assert.Contains("fill=\"red\" x=\"20\" y=\"20\" width=\"70\" height=\"60\"", xml);
			Assert.Contains("fill=\"lime\" x=\"110\" y=\"20\" width=\"60\" height=\"40\"", xml);
			Assert.Contains("fill=\"blue\" cx=\"50\" cy=\"120\" r=\"25\"", xml);
			c.Down(80, 170);
			c.Up(80, 170);
			Assert.IsType<DfdConnectorCurve>(((ShapePresenter)Assert.Single(c.Selection)).shape);
			Assert.True(changes >= 2);
		}

		[Fact]
		public void ReadsAndWritesPathData()
		{
			Canvas c = new Canvas();
			c.LoadXml("<svg xmlns='http://www.w3.org/2000/svg'><path d='M 10 10 L 50 10 50 50 Z M 60,60 C 70,70 80,80 90,90 S 110,110 120,120' /></svg>");
			// The extra pair after L continues the line. S reflects (80,80) about (90,90) to give
			// (100,100), and the output writes it as an explicit C control point.
			Assert.Contains("d=\"M 10,10 L 50,10 50,50 z M 60,60 C 70,70 80,80 90,90 100,100 110,110 120,120\"", c.GetXml());
			// A curve after a line starts at the line's end; relative curve points count from the
			// segment's start; h, v and m draw and move as their absolute forms do.
			c.LoadXml("<svg xmlns='http://www.w3.org/2000/svg'><path d='M 10 10 L 20 10 C 30 10 40 20 50 30 c 10 0 20 0 30 0 s 20 10 30 10' />"
				+ "<path d='M 0 0 H 10 V 10 m 0 10 h -10 v -5' /></svg>");
			// The relative c counts from (50,30). The s reflects (70,30) about (80,30) to (90,30),
			// then adds 20,10 and 30,10 to (80,30).
			Assert.Contains("d=\"M 10,10 L 20,10 C 30,10 40,20 50,30 60,30 70,30 80,30 90,30 100,40 110,40\"", c.GetXml());
			// The steps are H to 10,0, then V to 10,10, then m to 10,20, then h to 0,20 and v to
			// 0,15.
			Assert.Contains("d=\"M 0,0 L 10,0 10,10 M 10,20 L 0,20 0,15\"", c.GetXml());
		}

		[Fact]
		public void DoubleClickLabelsShape()
		{
			Canvas c = new Canvas();
			c.LoadXml(Dfd);
			Timer t = new Timer { Interval = 50 };
			// Polls until the editor form opened by the double-click exists. It stops the timer,
			// sets the text and sets DialogResult to OK, which closes a dialog shown modally.
			t.Tick += (s, e) =>
			{
				DfdTextEditor f = Application.OpenForms.OfType<DfdTextEditor>().FirstOrDefault();
				if (f == null) return;
				t.Stop();
				f.BoxText = "Orders";
				f.DialogResult = DialogResult.OK;
			};
			t.Start();
			// Selects the lime store at its centre before the double-click.
			c.Down(130, 30);
			c.Up(130, 30);
			c.DoubleClicked();
			// The label sits at the store's centre, (130,30), inside the rect spanning 100–160 and
			// 10–50.
			Assert.Contains("text-anchor=\"middle\" x=\"130\" y=\"30\">Orders</text>", c.GetXml());
		}
	}
}
