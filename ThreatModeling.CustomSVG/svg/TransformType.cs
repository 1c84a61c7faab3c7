namespace ThreatModeling.CustomSVG.svg
{
	/**
	<summary>
			<para>Values for the SVG transform type.</para>
			<para>Reference: http://www.w3.org/TR/SVG11/coords.html</para></summary>
		*/
	public enum TransformType
	{
		///<summary>no transform.</summary>
		None,
		///<summary>Translate.</summary>
		Translate,
		///<summary>Scale.</summary>
		Scale,
		///<summary>Rotate.</summary>
		Rotate,
		///<summary>ShearX.</summary>
		ShearX,
		///<summary>ShearY.</summary>
		ShearY,
		///<summary>Matrix.</summary>
		Matrix
	}
}
