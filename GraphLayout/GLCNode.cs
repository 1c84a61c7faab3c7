/*
 * Describes one node for the layout control: its label, shape and colours. The shorter
 * constructors chain to the full one, defaulting to a black outline on an AntiqueWhite fill and
 * then to a circle; the copy constructor copies a template's four fields.
 */
using System;
using System.Drawing;

namespace GraphLayout {

   public class GLCNode {
      /// <summary>
      /// Shapes drawn by the control's draw_node; Switch is drawn without its label.
      /// </summary>
      public enum Type {
         Circle,
         Square,
         Switch,
         Rectangle,
         RoundEdgeRectangle
      }
      public string label;
      public GLCNode.Type type;
      public Color fgcolor;
      public Color bgcolor;

      public GLCNode(string label, GLCNode.Type type, Color fg, Color bg) {
         this.label = label;
         this.type = type;
         this.fgcolor = fg;
         this.bgcolor = bg;
      }

      public GLCNode(string label, GLCNode.Type type) 
         : this(label, type, Color.Black, Color.AntiqueWhite) {}

      public GLCNode(string label) : this(label, GLCNode.Type.Circle) {}

      public GLCNode(GLCNode tmpl) {
         label = tmpl.label;
         type = tmpl.type;
         fgcolor = tmpl.fgcolor;
         bgcolor = tmpl.bgcolor;
      }
   }
}
