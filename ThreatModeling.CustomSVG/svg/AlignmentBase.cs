namespace ThreatModeling.CustomSVG.svg
{
	///<summary>values for the 'dominant-baseline' and 'alignment-baseline' property.</summary>
	public enum AlignmentBase
	{
		///<summary>'auto'.</summary>
		Auto,
		///<summary>'baseline'.</summary>
		Baseline,
		///<summary>'before-edge'.</summary>
		BeforeEdge,
		///<summary>'text-before-edge'.</summary>
		TextBeforeEdge,
		///<summary>'middle'.</summary>
		Middle,
		///<summary>'after-edge'.</summary>
		AfterEdge,
		///<summary>'text-after-edge'.</summary>
		TextAfterEdge,
		///<summary>'ideographic'.</summary>
		Ideographic,
		///<summary>'alphabetic'.</summary>
		Alphabetic,
		///<summary>'hanging'.</summary>
		Hanging,
		///<summary>'mathematical'.</summary>
		Mathematical
	}
}
