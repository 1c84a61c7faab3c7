using System.Windows.Forms;
using System.Drawing;
using AxVisOcx;
using VisOcx;


using ThreatModeling.DataFlowDiagram;

using TMGui;



namespace TMGui.EditGuis
{
	/// <summary>
	/// IPelnotorControlBase represents a control that can draw the pelnotor shapes present on an entry.
	/// </summary>
	public interface IPelnotorControlBase
	{
		/// <summary>
		/// construct a Pelnotor Page from the given DFD
		/// </summary>
		void LoadDfd( TreeNode tn, TMDocumentData tmData, DFD dfd, TMGuiMainForm mainForm);
		
		/// <summary>
		/// Unload current DFD
		/// </summary>
		void UnloadDfd();

		/// <summary>
		/// Read DFD from current Pelnotor drawing
		/// </summary>
		void FlushDfd();

		/// <summary>
		/// Gives the current drawing as a Bitmap. FlushDfd, by contrast, reads the drawing back
		/// into the DFD model.
		/// </summary>
		Bitmap GetDrawingAsBitmap();

	}//END INTERFACE DECLARATION IPelnotorControlBase

}//END namespace TMGui.EditGuis
