/*
 * Kinds of drawing tool; the tools here pass theirs to the Tool base constructor.
 */
namespace ThreatModeling.CustomSVG
{
	///
	/// <summary>Tool types.</summary>
	public enum ToolType
	{
		Arrow,
		Text,
		Circle,
		Curve,
		Ellipse,
		Line,
		Rectangle,
		PolyLine,
		Polygon
	};
}
