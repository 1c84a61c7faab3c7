namespace ThreatModeling.CustomSVG.svg
{
	// <tspan> or <altGlyph> element
	public class TSpanPresenter : TextPresenter
	{
		// Constructors
		public TSpanPresenter(ContainerPresenter parent,TSpan t) :
			base(parent,t)
		{
		}
	}
}
