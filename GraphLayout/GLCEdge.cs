namespace GraphLayout {
   public class GLCEdge {
      /// <summary>
      /// Indices into the graph's node array, not node references.
      /// </summary>
      public int source, sink;
      public GLCEdge andEdge = null; // Optionally specify an AND edge

      public GLCEdge(int source, int sink) {
         this.source = source;
         this.sink = sink;
      }
   }
}
