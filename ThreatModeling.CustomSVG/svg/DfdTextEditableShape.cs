/*
 * Lets a shape report and set whether its text is being edited; XmlIgnore keeps that flag out of
 * serialized output.
 */
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

namespace ThreatModeling.CustomSVG.svg
{
	public interface DfdTextEditableShape
	{
		[XmlIgnoreAttribute]
		bool Editing
		{get; set;}
	}
}
