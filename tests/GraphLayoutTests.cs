/*
 * Lays out a four-node graph in the graph control, renders it to a bitmap, and compares the
 * pictures drawn with and without an AND link between two edges.
 */
using System.Drawing;
using GraphLayout;
using Xunit;

namespace Security.Tests
{
	public class GraphLayoutTests
	{
		// Root with an AND pair of conditions, one of which has a child.
		static Bitmap Draw(bool and)
		{
			GLCNode[] n = { new GLCNode("Root", GLCNode.Type.RoundEdgeRectangle), new GLCNode("A", GLCNode.Type.Rectangle),
				new GLCNode("B", GLCNode.Type.Circle), new GLCNode("C", GLCNode.Type.Square) };
			// Edges are index pairs into n, and C is reached from both A and Root.
			GLCEdge[] e = { new GLCEdge(0, 1), new GLCEdge(0, 2), new GLCEdge(1, 3), new GLCEdge(0, 3) };
			// The AND case links the Root-to-B edge to the Root-to-A edge.
			if (and) e[1].andEdge = e[0];
			using (GraphLayoutControl c = new GraphLayoutControl())
			{
				c.Graph = new GLCGraph(n, e);
				// MaxY is expected to be 50 + 3 × 150 = 500 for this graph. The control is then
				// sized to MaxX by MaxY so the bitmap holds the whole layout.
				Assert.Equal(50 + 3 * 150, c.MaxY);
				c.Size = new Size(c.MaxX, c.MaxY);
				return c.GetAsBitmap();
			}
		}

		// How many pixels of two same-sized pictures differ.
		internal static int DifferingPixels(Bitmap a, Bitmap b)
		{
			int diff = 0;
			for (int x = 0; x < a.Width; x++)
				for (int y = 0; y < a.Height; y++)
					if (a.GetPixel(x, y) != b.GetPixel(x, y)) diff++;
			return diff;
		}

		[Fact]
		public void LaysOutTreeWithAndPairIntoBitmap()
		{
			Bitmap plain = Draw(false), and = Draw(true);
			int dark = 0;
			for (int x = 0; x < and.Width; x++)
				for (int y = 0; y < and.Height; y++)
					if (and.GetPixel(x, y).R < 128) dark++;
			// More than 500 pixels with red below 128 shows that shapes were drawn. More than 20
			// differing pixels shows that the AND link changed the picture.
			Assert.True(dark > 500);
			Assert.True(DifferingPixels(and, plain) > 20, "the AND arc is drawn");
		}
	}
}
