using System.Drawing.Drawing2D;
using ThreatModeling.CustomSVG;

namespace ThreatModeling.CustomSVG.svg
{
	///<summary>values for the 'text-anchor' property.</summary>
	public enum TextAnchor
	{
		///<summary>start</summary>
		Start,
		///<summary>middle.</summary>
		Middle,
		///<summary>end.</summary>
		End
	}
}
