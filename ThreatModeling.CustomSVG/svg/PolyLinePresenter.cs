namespace ThreatModeling.CustomSVG.svg
{
	// <polyline> element, drawn and edited through its path
	public class PolyLinePresenter : ShapePresenter
	{
		// Constructor
		public PolyLinePresenter(ContainerPresenter parent,PolyLine p) :
			base(parent,p)
		{
		}
	}
}
