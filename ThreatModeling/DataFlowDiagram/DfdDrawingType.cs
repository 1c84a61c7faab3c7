using System;

namespace ThreatModeling.DataFlowDiagram
{
	/// <summary>
	/// The editor and format of a DFD; stored by value in the database and by name in XML.
	/// The report code names the same values Native, MetaFile and EnhancedMetaFile.
	/// </summary>
	public enum DfdDrawingType
	{
		CustomSvgDfd		= 0,
		PelnotorDfd			= 1,
		PelnotorOther		= 2,
		Native				= CustomSvgDfd,
		MetaFile			= PelnotorDfd,
		EnhancedMetaFile	= PelnotorOther
	};
}
