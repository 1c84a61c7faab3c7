using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GraphLayout;
using ThreatModeling;
using ThreatModeling.TT;

namespace TMGui
{
	/// <summary>
	/// The picture of one threat's tree: the threat on top, its tree's nodes below it, the edges
	/// below an And node joined by the AND arc. Colours and labels follow the Tt... settings. After
	/// DrawThreatTree the control is as large as the laid-out graph (MaxX by MaxY).
	/// </summary>
	public class TMThreatTreeGraphicalVis : GraphLayout.GraphLayoutControl
	{
		private Threat t;
		private TMDocumentData tmData;

		public TMThreatTreeGraphicalVis(Threat t, TMDocumentData tmData)
		{
			this.t = t;
			this.tmData = tmData;
		}

		/// <summary>
		/// Builds the graph of the threat's tree, lays it out and sizes the control to it.
		/// </summary>
		public void DrawThreatTree()
		{
			TMRegistryConfig.KnownConfig kc = tmData.Config.ObjectsConfig;
			ArrayList nodes = new ArrayList();
			ArrayList edges = new ArrayList();
			nodes.Add(new GLCNode(t.GetSingleLineDisplayName(64), GLCNode.Type.RoundEdgeRectangle, Color.Black, NodeColor(kc.TtThreatNodeColor)));
			if (t.AssociatedThreatTree != null)
				AddChildren(kc, t.AssociatedThreatTree.Children, 0, "", false, nodes, edges);
			Graph = new GLCGraph((GLCNode[])nodes.ToArray(typeof(GLCNode)), (GLCEdge[])edges.ToArray(typeof(GLCEdge)));
			Size = new Size(MaxX, MaxY);
		}

		/// <summary>
		/// Adds the nodes of children below the node at index parent; below an And node each edge is
		/// joined to the one before it, as GraphLayoutControl pairs them.
		/// </summary>
		private void AddChildren(TMRegistryConfig.KnownConfig kc, IList children, int parent, string number, bool and, ArrayList nodes, ArrayList edges)
		{
			GLCEdge previous = null;
			int i = 0;
			foreach (ThreatTreeNode n in children)
			{
				string childNumber = number + (++i).ToString();
				string label = n.GetSingleLineDisplayName(64);
				Color back = NodeColor(kc.TtNonMitigatedNodeColor);
				// An And node is a box like the others, so that the arc below it stays in sight.
				if (n.Kind == ThreatTreeNodeKind.And)
					label = "AND " + label;
				else
				{
					if (kc.TtShowDreadInNodes && n.Dread != null)
						label += "\nDREAD " + n.Dread.Rating.ToString("0.#");
					if (n.Kind == ThreatTreeNodeKind.Mitigated)
					{
						back = NodeColor(kc.TtMitigatedNodeColor);
						if (kc.TtLabelMitigated)
							label += "\n(Mitigated)";
					}
				}
				if (kc.TtShowNumericLabelInNodes)
					label = childNumber + " " + label;
				nodes.Add(new GLCNode(label, GLCNode.Type.Rectangle, Color.Black, back));
				GLCEdge edge = new GLCEdge(parent, nodes.Count - 1);
				if (and && previous != null)
					edge.andEdge = previous;
				previous = edge;
				edges.Add(edge);
				AddChildren(kc, n.Children, nodes.Count - 1, childNumber + ".", n.Kind == ThreatTreeNodeKind.And, nodes, edges);
			}
		}

		/// <summary>
		/// A colour that was never set is drawn in the layout's default node colour.
		/// </summary>
		private static Color NodeColor(Color c)
		{
			return c.A == 0 ? Color.AntiqueWhite : c;
		}
	}
}
