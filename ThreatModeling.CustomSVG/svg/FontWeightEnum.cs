namespace ThreatModeling.CustomSVG.svg
{
	///<summary>Values for the 'font-weight' property.</summary>
	public enum FontWeightEnum
	{
		///<summary>normal.</summary>
		Normal,
		///<summary>bold.</summary>
		Bold,
		///<summary>bolder.</summary>
		Bolder,
		///<summary>lighter.</summary>
		Lighter,
		///<summary>100.</summary>
		Weight100,
		///<summary>200.</summary>
		Weight200,
		///<summary>300.</summary>
		Weight300,
		///<summary>400.</summary>
		Weight400,
		///<summary>500.</summary>
		Weight500,
		///<summary>600.</summary>
		Weight600,
		///<summary>700.</summary>
		Weight700,
		///<summary>800.</summary>
		Weight800,
		///<summary>900.</summary>
		Weight900
	}
}
