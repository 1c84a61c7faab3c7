/*
 * Draws a directed acyclic graph as horizontal layers of fixed-size symbols joined by straight
 * lines. Setting Graph copies the caller's nodes and edges into private PlacedNode and PlacedEdge
 * arrays, then runs the layout in a fixed order: layer assignment, dummy-node insertion for long
 * edges, crossing reduction by a per-layer bubble sort, and pixel placement. Painting only reads
 * the resulting x and y coordinates, drawing edges first and nodes over them. GetAsBitmap reuses
 * the same paint routine to render into an image, and MaxX and MaxY expose the extent reached by
 * layout.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace GraphLayout {

   public class GraphLayoutControl : UserControl {
      private GLCGraph graph;
      private PlacedNode[] node;
      private PlacedEdge[] edge;
      /// <summary>
      /// layers[k] lists indices into node for layer k+1; layer 1 holds nodes with no outgoing
      /// edges, and higher layers are drawn above it.
      /// </summary>
      private ArrayList[] layers;
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components = null;
      private Pen linePen, andPen;
      /// <summary>
      /// Width of every symbol in pixels; rectangles use 0.7 of it for their height. sym_spacing is
      /// the gap between neighbouring symbols and between layers.
      /// </summary>
      private int sym_sz = 120;
      private int sym_spacing = 30;
      private int _MaxX = 0;
      private int _MaxY = 0;

      public GLCGraph Graph {
         get {return graph;}
         set {
            graph = value;
            // Order matters: layout_graph works on the private arrays that internalise builds, and
            // Invalidate then repaints with the new positions.
            internalise();
            layout_graph();
            Invalidate();
         }
      }

      public GraphLayoutControl() {
         // This call is required by the Windows.Forms Form Designer.
         InitializeComponent();

         graph = null;
         linePen = new Pen(Color.Black, 2);
         andPen = new Pen(Color.Black, 1);
      }

      protected override void Dispose(bool disposing) {
         if (disposing) {
            linePen.Dispose();
            andPen.Dispose();
            if (components != null) {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent() {
         // 
         // GraphLayoutControl
         // 
         this.Name = "GraphLayoutControl";
      }

      /// <summary>
      /// Renders the current drawing into a new bitmap the size of the control by calling OnPaint
      /// with a Graphics over the bitmap; the caller owns the returned bitmap.
      /// </summary>
      public Bitmap GetAsBitmap() {
         Bitmap bitmap = new Bitmap(this.Size.Width, this.Size.Height);
         Graphics g = Graphics.FromImage(bitmap);
         Rectangle rect = new Rectangle(0, 0, bitmap.Size.Width, bitmap.Size.Height);


         OnPaint(new PaintEventArgs(g, rect));

         g.Dispose();
         return bitmap;
      }

      protected override void OnPaint(PaintEventArgs pe) {
         Brush whiteback = new SolidBrush(Color.White);
         // Only the clip rectangle is cleared; with a null graph the control stays blank.
         pe.Graphics.FillRectangle(whiteback, pe.ClipRectangle);

         if (graph == null) return;
         // Edges go first so node symbols cover the line ends, which run to symbol centres.
         foreach (PlacedEdge e in edge)
            draw_edge(pe.Graphics, e);
         foreach (PlacedNode n in node)
            draw_node(pe.Graphics, n);
      }

      /// <summary>
      /// Builds a rounded rectangle in a 100 by 70 unit box, with straight sides joined by short
      /// cardinal curves for corners about 10 units across, then scales and places it.
      /// </summary>
      private void draw_roundedge(Graphics g, PlacedNode n) {
         GraphicsPath path = new GraphicsPath();
         Point[] pt = new Point[3];

         path.AddLine(10, 0, 90, 0);
         pt[0].X = 90; pt[0].Y = 0;
         pt[1].X = 97; pt[1].Y = 3;
         pt[2].X = 100; pt[2].Y = 10;
         path.AddCurve(pt, 0.7f);

         path.AddLine(100, 10, 100, 60);
         pt[0].X = 100; pt[0].Y = 60;
         pt[1].Y = 67;
         pt[2].X = 90; pt[2].Y = 70;
         path.AddCurve(pt, 0.7f);

         path.AddLine(90, 70, 10, 70);
         pt[0].X = 10; pt[0].Y = 70;
         pt[1].X = 3; pt[1].Y = 67;
         pt[2].X = 0; pt[2].Y = 60;
         path.AddCurve(pt, 0.7f);

         path.AddLine(0, 60, 0, 10);
         pt[0].X = 0; pt[0].Y = 10;
         pt[1].X = 3; pt[1].Y = 3;
         pt[2].X = 10; pt[2].Y = 0;
         path.AddCurve(pt, 0.7f);

         // Translate and Scale both prepend, so points are scaled first and then moved to the
         // node: with sym_sz 120 the shape spans 120 by 84 pixels from (n.x, n.y).
         Matrix mx = new Matrix();
         mx.Translate(n.x, n.y);
         mx.Scale(sym_sz/100.0f, sym_sz/100.0f);
         path.Transform(mx);
         g.FillPath(n.brush, path);
         g.DrawPath(n.pen, path);
      }

      private void draw_node(Graphics g, PlacedNode n) {
         // Dummy nodes only carry long edges through a layer and are never drawn.
         if (n.is_dummy == true) return;

         switch (n.type) {
            case GLCNode.Type.Rectangle:
              g.FillRectangle(n.brush, n.x, n.y, sym_sz, (int)((float)sym_sz*0.7));
              g.DrawRectangle(n.pen, n.x, n.y, sym_sz, (int)((float)sym_sz*0.7));
              break;
            case GLCNode.Type.RoundEdgeRectangle:
              draw_roundedge(g, n);
              break;
            case GLCNode.Type.Circle:
               g.FillPie(n.brush, n.x, n.y, sym_sz, sym_sz, 0, 360);
               g.DrawArc(n.pen, n.x, n.y, sym_sz, sym_sz, 0, 360);
               break;
            case GLCNode.Type.Square:
               g.FillRectangle(n.brush, n.x, n.y, sym_sz, sym_sz);
               g.DrawRectangle(n.pen, n.x, n.y, sym_sz, sym_sz);
               break;
            case GLCNode.Type.Switch: {
               g.DrawRectangle(n.pen, n.x, n.y, sym_sz, sym_sz);
               g.FillRectangle(n.brush, n.x, n.y, sym_sz, sym_sz);
               // gap is 17 at sym_sz 120; the six lines form two stepped strokes that cross in the
               // middle of the square.
               int gap = sym_sz/7;
               g.DrawLine(n.pen, n.x+gap, n.y+gap, n.x+2*gap, n.y+gap);
               g.DrawLine(n.pen, n.x+2*gap, n.y+gap, n.x+sym_sz-2*gap, n.y+sym_sz-gap);
               g.DrawLine(n.pen, n.x+sym_sz-2*gap, n.y+sym_sz-gap, n.x+sym_sz-gap, n.y+sym_sz-gap);
               g.DrawLine(n.pen, n.x+gap, n.y+sym_sz-gap, n.x+2*gap, n.y+sym_sz-gap);
               g.DrawLine(n.pen, n.x+2*gap, n.y+sym_sz-gap, n.x+sym_sz-2*gap, n.y+gap);
               g.DrawLine(n.pen, n.x+sym_sz-2*gap, n.y+gap, n.x+sym_sz-gap, n.y+gap);
               break;
            }
         }
         if (n.type != GLCNode.Type.Switch && n.label != null && n.label != "") {
            Brush blackfg = new SolidBrush(Color.Black);

            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            SizeF size;
            // The text box matches the symbol's height so the centred label sits inside the shape.
            if (n.type == GLCNode.Type.Rectangle ||
                n.type == GLCNode.Type.RoundEdgeRectangle) {
               size = new SizeF(sym_sz, (float)((float)sym_sz*0.7)); 
            } else {
               size = new SizeF(sym_sz, sym_sz);
            }
            g.DrawString(n.label, new Font("Arial",8), blackfg,
                         new RectangleF(new PointF(n.x, n.y), size),
                         sf);
         }
      }

      private void draw_edge(Graphics g, PlacedEdge e) {
         PlacedNode u = node[e.source];
         PlacedNode v = node[e.sink];
         g.DrawLine(linePen, u.x+sym_sz/2, u.y+sym_sz/2, v.x+sym_sz/2, v.y+sym_sz/2);

         // If the edge is an AND edge "wrap" it around the downstream node
         // of the other edge that makes up the AND construct
         if (e.andEdge != null) {
            // The curve is built from v and w, the sinks of the two edges, with u taken from this
            // edge's source.
            PlacedEdge ae = e.andEdge;
            Point[] points = new Point[3];

            PlacedNode w = node[ae.sink];
            // root is the y of whichever sink is higher on screen.
            int root = v.y > w.y? w.y: v.y;

            // When a sink is not the higher one, its x is shifted by a fraction of its horizontal
            // distance from u: one minus the ratio of the other sink's depth to its own, both
            // measured from u.
            int wbase = (root == w.y)? w.x: w.x + (int)((1-(double)(v.y-u.y)/(double)(w.y-u.y))*Math.Abs(u.x-w.x));
            int vbase = (root == v.y)? v.x: v.x + (int)((1-(double)(w.y-u.y)/(double)(v.y-u.y))*Math.Abs(u.x-v.x));

            // The curve's ends sit 35% and its middle 40% of the way from u's centre down to root,
            // so it bows downward between the two edges.
            int v_root_wall = sym_sz/2 + u.y + (int)(0.35*(float)(root-u.y));
            int v_root_edge = sym_sz/2 + u.y + (int)(0.40*(float)(root-u.y));

            // v_wall lies right of wbase and w_wall left of vbase by 65% of each one's horizontal
            // distance from u; w_base is their midpoint.
            int v_wall = sym_sz/2 + wbase + (int)(0.65*(float)Math.Abs(wbase-u.x));
            int w_wall = sym_sz/2 + vbase - (int)(0.65*(float)Math.Abs(vbase-u.x));
            int w_base = v_wall + (w_wall - v_wall)/2;

            points[0].X = v_wall; points[0].Y = v_root_wall;
            points[1].X = w_base; points[1].Y = v_root_edge;
            points[2].X = w_wall; points[2].Y = v_root_wall;
            g.DrawCurve(andPen, points, 0.7f);

            // second curve to make an outline border
            root = v.y > w.y? w.y: v.y;

            wbase = (root == w.y)? w.x: w.x + (int)((1-(double)(v.y-u.y)/(double)(w.y-u.y))*Math.Abs(u.x-w.x));
            vbase = (root == v.y)? v.x: v.x + (int)((1-(double)(w.y-u.y)/(double)(v.y-u.y))*Math.Abs(u.x-v.x));

            // The second pass repeats the construction with fractions 0.30 and 0.35 and a 0.7
            // horizontal factor, giving a curve slightly closer to u.
            v_root_wall = sym_sz/2 + u.y + (int)(0.30*(float)(root-u.y));
            v_root_edge = sym_sz/2 + u.y + (int)(0.35*(float)(root-u.y));

            v_wall = sym_sz/2 + wbase + (int)(0.7*(float)Math.Abs(wbase-u.x));
            w_wall = sym_sz/2 + vbase - (int)(0.7*(float)Math.Abs(vbase-u.x));
            w_base = v_wall + (w_wall - v_wall)/2;

            points[0].X = v_wall; points[0].Y = v_root_wall;
            points[1].X = w_base; points[1].Y = v_root_edge;
            points[2].X = w_wall; points[2].Y = v_root_wall;
            g.DrawCurve(andPen, points, 0.7f);
         }
      }

      // Core graph layout engine
      // - we construct an internal representation containing some extra "dummy nodes"
      //   this simplifies the crossing minimisation and edge routing.
      private void layout_graph() {
         if (node == null || node.Length == 0) return;
         // Each step needs the previous one: dummy insertion uses layer numbers, crossing
         // reduction expects every edge to span one layer, and assign_xy uses the order the sort
         // leaves in layers.
         assign_layers();
         add_dummy_nodes();
         reduce_crossings();
         assign_xy();
      }

      private void assign_layers() {
         // build simple boolean adjacency matrix
         bool[,] adj = new bool[node.Length, node.Length];
         // A repeated edge sets the same matrix cell but counts twice toward the sink's indegree.
         for (int i = 0; i < edge.Length; i++) {
            adj[edge[i].source, edge[i].sink] = true;
            node[edge[i].sink].indegree++;
         }

         // largest layer number of any node found so far
         int largest = 0;
         // do a topological sort to set the layer numbers
         for (int n = 0; n < node.Length; n++) {
            // Only nodes with no incoming edge start a search; the recursion layers each node
            // reachable from them.
            if (node[n].indegree == 0) {
               dfs_layer_number(n, adj);
               largest = Math.Max(largest, node[n].layer);
            }
         }
         // If no node has indegree zero, no layer was assigned and the graph is rejected.
         if (largest == 0) throw new Exception("graph should be acyclic");

         // Create the master layers array containing lists of vertex numbers
         layers = new ArrayList[largest];

         for (int i = 0; i < largest; i++) layers[i] = new ArrayList();
         for (int i = 0; i < node.Length; i++) layers[node[i].layer-1].Add(i);
      }
      
      /// <summary>
      /// Puts n one layer above its highest successor, so nodes without outgoing edges get layer 1:
      /// for a→b→c, c is 1, b is 2, a is 3. Results are memoised in node[].layer, where 0 means not
      /// yet set.
      /// </summary>
      private int dfs_layer_number(int n, bool[,] e) {
         // Return stored layer number if this node has already been layered
         if (node[n].layer != 0) return node[n].layer;

         int l = 0;
         for (int target = 0; target < e.GetLength(1); target++) {
            if (e[n, target] == true) {
               l = Math.Max(l, dfs_layer_number(target, e));
            }
         }
         node[n].layer = l + 1;
         return node[n].layer;
      }

      // Insert dummy nodes for edges that cross more than one layer
      private void add_dummy_nodes() {

         // build growable lists of edges and nodes for easy access
         ArrayList edgelist = new ArrayList(edge);
         ArrayList nodelist = new ArrayList(node);

         for (int i = 0; i < edgelist.Count; i++) {
            PlacedEdge oldedge = (PlacedEdge)edgelist[i];
            int su = ((PlacedNode)nodelist[oldedge.source]).layer;
            int sv = ((PlacedNode)nodelist[oldedge.sink]).layer;
            // Layers fall by one along a normal edge, so a larger gap means the edge skips layers.
            // An edge from layer 4 to 1 gets a dummy at layer 3 here; the appended dummy-to-sink
            // edge still spans two layers and is split again when the loop reaches it, leaving
            // three one-layer edges.
            if (su - sv > 1) {

               PlacedNode dummyNode = new PlacedNode();
               dummyNode.layer = su-1;
               dummyNode.indegree = 1;
               nodelist.Add(dummyNode);
               // The dummy is listed in its layer so ordering and placement treat it like any
               // other node.
               layers[dummyNode.layer-1].Add(nodelist.Count-1);

               PlacedEdge e = new PlacedEdge(nodelist.Count-1, oldedge.sink);
               edgelist.Add(e);

               // The original slot now holds the first segment, keeping the source end and any AND
               // link, while the appended edge carries the rest toward the sink.
               edgelist[i] = new PlacedEdge(oldedge.source, nodelist.Count-1);
               if (oldedge.andEdge != null) {
                  ((PlacedEdge)edgelist[i]).andEdge = oldedge.andEdge;
               }

               // Fix any andEdge references to moved edge
               for (int j = i; j < edgelist.Count; j++) {
                  // Edges that named the replaced edge as their AND partner now point to its first
                  // segment, so the AND curve stays next to the source.
                  if (((PlacedEdge)edgelist[j]).andEdge != null && 
                        ((PlacedEdge)edgelist[j]).andEdge == oldedge) {
                     ((PlacedEdge)edgelist[j]).andEdge = (PlacedEdge)edgelist[i];
                  }
               }
            }
         }

         // reconstruct new edge and node arrays
         edge = new PlacedEdge[edgelist.Count];
         // From here edge and node include the dummy entries, and all indices refer to these new
         // arrays.
         edgelist.CopyTo(edge);

         node = new PlacedNode[nodelist.Count];
         nodelist.CopyTo(node);
      }

      private void reduce_crossings() {
         bool bubbled;

         // 
         // Vertices in the first layer don't really have an ordering
         // We just enumerate them in the order we find them to give
         // them an arbitrary initial order.
         //
         ArrayList sublayer = layers[0];
         // Layer 1 keeps its input order; xpos is a node's position within its layer.
         for (int j = 0; j < sublayer.Count; j++) {
            node[(int)sublayer[j]].xpos = j;
         }

         // For the others, repeatedly move nodes to the right to try and
         // reduce the count of crossings..
         for (int i = 1; i < layers.Length; i++) {
            sublayer = layers[i];

            do {
               bubbled = false;
               for (int j = 1; j < sublayer.Count; j++) {
                  // Neighbours swap when putting the right one first gives fewer crossings with
                  // the layer below; passes repeat until one makes no swap.
                  if (crossings((int)sublayer[j], (int)sublayer[j-1]) < crossings((int)sublayer[j-1], (int)sublayer[j])) {
                     object swap = sublayer[j];
                     sublayer[j] = sublayer[j-1];
                     sublayer[j-1] = swap;
                     bubbled = true;
                  }
               }
            } while (bubbled == true);

            // We don't need to update any xpos values until we have finished
            // rearranging the current layer since "crossings" only reads the
            // xpos values of the layer below.
            for (int j = 0; j < sublayer.Count; j++) {
               node[(int)sublayer[j]].xpos = j;
            }
         }
      }

      /// <summary>
      /// Counts the edge pairs that would cross with u placed left of v: each pairing of a u edge
      /// with a v edge whose target lies left of the u edge's target. With u's target at xpos 2 and
      /// v's targets at 0 and 3, the count is 1.
      /// </summary>
      private int crossings(int u, int v) {
         int count = 0;
         if (u == v) return 0;

         for (int ei = 0; ei < edge.Length; ei++) {
            if (edge[ei].source == u) {
               int tu = edge[ei].sink;
               int tux = node[tu].xpos;
               for (int ej = 0; ej < edge.Length; ej++) {
                  if (edge[ej].source == v) {
                     int tv = edge[ej].sink;
                     int tvx = node[tv].xpos;
                     
                     if (tvx < tux) count++;
                  }
               }
            }
         }
         return count;
      }

      public int MaxX {
	 get {
	    return _MaxX;
	 }
      }
      
      public int MaxY {
	 get {
	    return _MaxY;
	 }
      }

      private void assign_xy() {

         int maxlayerpopulation = 0;

         for (int i = 0; i < layers.Length; i++) {
            if (layers[i].Count > maxlayerpopulation) 
               maxlayerpopulation = layers[i].Count;
         }

         // Width of the most populated layer: for 3 nodes at sym_sz 120 and spacing 30, 3*120 +
         // 2*30 = 420.
         int maxlayerwidth = maxlayerpopulation*sym_sz + (maxlayerpopulation-1)*sym_spacing;

         int y = 50;
         ArrayList sublayer;

         // The highest layer is placed first at y = 50, so sources are at the top and each lower
         // layer sits 150 pixels further down.
         for (int i = layers.Length-1; i >= 0; i--) {
            sublayer = layers[i];

            int layerwidth = sublayer.Count*sym_sz + (sublayer.Count-1)*sym_spacing;

            // Centres each layer on the widest one, with a 50 pixel margin: a single node beside a
            // 420-wide layer starts at 50 + 210 - 60 = 200.
            int x = 50 + maxlayerwidth/2 - layerwidth/2;
            foreach (int n in sublayer) {
               node[n].x = x;
               node[n].y = y;
               x += (sym_sz + sym_spacing);
            }

            // x is now one step past the last symbol, so _MaxX records the right end of the widest
            // layer plus one spacing.
            if (x > _MaxX)
               _MaxX = x;
            
            y += (sym_sz + sym_spacing);
         }
	 
	 // _MaxY is likewise one step below the last layer.
	 _MaxY = y;
      }

      // Internalising logical graph crucial for most things
      private void internalise() {
         // Null arrays make layout_graph and OnPaint skip their work.
         if (graph == null) {
            node = null;
            edge = null;
            return;
         }
         // Internalise the nodes
         node = new PlacedNode[graph.node.Length];
         // Each PlacedNode copies its template's fields, so later changes to the caller's nodes
         // show only once Graph is set again.
         for (int i = 0; i < node.Length; i++)
            node[i] = new PlacedNode(graph.node[i]);

         // Internalise the edges
         edge = new PlacedEdge[graph.edge.Length];
         for (int i = 0; i < edge.Length; i++)
            edge[i] = new PlacedEdge(graph.edge[i].source, graph.edge[i].sink);
         // AND links are object references in the input, so each is found by reference in
         // graph.edge and mapped to the PlacedEdge at the same index; a partner not in the array
         // stays unlinked.
         for (int i = 0; i < edge.Length; i++) {
            if (graph.edge[i].andEdge != null) {
               int index = 0;
               foreach (GLCEdge e in graph.edge) {
                  if (graph.edge[i].andEdge == e) break;
                  index++;
               }
               if (index != graph.edge.Length)
                  edge[i].andEdge = edge[index];
            }
         }
      }

      /// <summary>
      /// Adds layout state and drawing tools to a node: x and y are the pixel position of the
      /// symbol's top-left corner, layer and xpos its layer number and place within it, and
      /// indegree its count of incoming edges.
      /// </summary>
      private class PlacedNode : GLCNode {
         public bool is_dummy;
         public int x, y;
         public int indegree, layer, xpos;
         public Pen pen;
         public Brush brush;

         public PlacedNode(GLCNode n) : base(n) {
            brush = new SolidBrush(n.bgcolor);
            pen = new Pen(n.fgcolor, 1);
            is_dummy = false;
         }
	 
	 /// <summary>
	 /// Dummy nodes get no pen or brush; draw_node returns before either would be used.
	 /// </summary>
	 public PlacedNode() : base("dummy") {
	    is_dummy = true;
	 }
      }

      /// <summary>
      /// source and sink index the control's node array, including dummy entries after layout;
      /// andEdge links to the partner PlacedEdge of an AND pair.
      /// </summary>
      private class PlacedEdge {
         public int source, sink;
         public PlacedEdge andEdge = null; // Optionally specify an AND edge
      
         public PlacedEdge(int source, int sink) {
            this.source = source;
            this.sink = sink;
         }
      }

   }
}
