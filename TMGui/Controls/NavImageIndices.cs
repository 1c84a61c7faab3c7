/*
 * Numeric indices 0 through 17 naming kinds of navigation tree entries, such as threats, DFDs and
 * products.
 */
namespace TMGui.Controls
{
	public enum NavImageIndices
	{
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
		/// <summary>
		/// Shares 17 with Feature, so it marks the highest index rather than a new kind.
		/// </summary>
		Last						=17
	};
}//END NAMESPACE TMGui.Controls
