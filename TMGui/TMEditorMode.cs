/*
 * Editing modes as bit values: threat model or product editing.
 */
namespace TMGui
{
	using System.Windows.Forms;
	using System.Drawing.Imaging;
	using System.Xml.Xsl;


	public enum TMEditorMode
	{
		EditModeThreatModel	=0x0001,
		EditModeProduct		=0x0002
	};
}
