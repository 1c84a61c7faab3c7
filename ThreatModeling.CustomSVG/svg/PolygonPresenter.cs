namespace ThreatModeling.CustomSVG.svg
{
	// <polygon> element, drawn and edited through its path
	public class PolygonPresenter : ShapePresenter
	{
		// Constructor
		public PolygonPresenter(ContainerPresenter parent,Polygon p) :
			base(parent,p)
		{
		}
	}
}
