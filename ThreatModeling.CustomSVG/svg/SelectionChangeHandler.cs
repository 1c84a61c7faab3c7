using System.Drawing.Drawing2D;

namespace ThreatModeling.CustomSVG.svg
{
	///<summary>Hook on a change in the selected objects.</summary>
	public delegate void SelectionChangeHandler(object sender);
}
