using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace ThreatModeling.CustomSVG.svg
{
	///<summary>Kinds of paint specification.</summary>
	public enum PaintType
	{
		///<summary>Current color.</summary>
		Current,
		///<summary>RGB color.</summary>
		Rgb,
		///<summary>Hexidecimal color string.</summary>
		Hex,
		///<summary>Predefined color name.</summary>
		Named,
		///<summary>International Color Consortium.</summary>
		ICC,
		///<summary>Resource Location.</summary>
		URI
	}
}
