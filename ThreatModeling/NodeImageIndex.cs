using System;

namespace ThreatModeling
{
	/// <summary>
	/// Image-list index of a tree node. The numbering is that of TMGui.Controls.NavImageIndices;
	/// None means "use the attribute's index", and the role images follow Feature.
	/// </summary>
	public enum NodeImageIndex
	{
		None						=-1,
		ThreatModel					=0,
		Multi						=1,
		EntryPoint					=2,
		ExternalDependency			=3,
		ExternalSecurityNote		=4,
		InternalSecurityNote		=5,
		ImplementationAssumption	=6,
		Investigation				=7,
		ProtectedResource			=8,
		Threat						=9,
		TrustLevel					=10,
		UseScenario					=11,
		Vulnerability				=12,
		DFD							=13,
		ThreatTree					=14,
		Database					=15,
		Product						=16,
		Feature						=17,
		GlobalAdminRole				=18,
		ReadOnlyRole				=19,
		ReadWriteRole				=20,
		LocalAdminRole				=21
	};
}
