/*
 * Holds the node array and edges whose source and sink index it.
 */
namespace GraphLayout {
   public class GLCGraph {
      public GLCNode[] node;
      public GLCEdge[] edge;
      
      public GLCGraph(GLCNode[] node, GLCEdge[] edge) {
         this.node = node;
         this.edge = edge;
      }
   }
}
