namespace ThreatModeling.CustomSVG.svg
{
	// <path> element, drawn and edited through its path
	public class PathPresenter : ShapePresenter
	{
		// Constructor
		public PathPresenter(ContainerPresenter parent,Path p) :
			base(parent,p)
		{
		}
	}
}
