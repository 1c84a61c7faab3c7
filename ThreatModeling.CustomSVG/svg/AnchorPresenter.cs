namespace ThreatModeling.CustomSVG.svg
{
	// <a> element
	public class AnchorPresenter : ContainerPresenter
	{
		// Constructors
		public AnchorPresenter(ContainerPresenter parent,Anchor a) :
			base(parent,a)
		{
		}
	}
}
