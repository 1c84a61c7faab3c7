namespace TMGui.EditGuis
{
	/// <summary>
	/// Each value is used as an image index, so renumbering changes which picture a node shows.
	/// </summary>
	public enum TtImageIndices
	{
		And					=0,
		Condition			=1,
		Mitigated			=2,
		Threat				=3
	};
}//END namespace TMGui.EditGuis
