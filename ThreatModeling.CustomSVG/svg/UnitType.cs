using System.Drawing.Drawing2D;

namespace ThreatModeling.CustomSVG.svg
{
	/**
	<summary>
			<para>enumeration values for SVG units of measure.</para>
			<para>Reference: http://www.w3.org/TR/SVG11/coords.html</para></summary>
		*/
	public enum UnitType
	{
		///<summary>font size.</summary>
		em,
		///<summary>x-height.</summary>
		ex,
		///<summary>pixel.</summary>
		px,
		///<summary>typographic point.</summary>
		pt,
		///<summary>pica.</summary>
		pc,
		///<summary>centimeter.</summary>
		cm,
		///<summary>millimeter.</summary>
		mm,
		///<summary>inch.</summary>
		@in,
		///<summary>percent of current unit.</summary>
		percent
	}
}
