using System.Data.SqlClient;

namespace ThreatModeling.DB
{
	/// <summary>
	/// Session Class to allow the program to do actions based on threat model identifiers.
	/// </summary>
	public class ThreatModelLink
	{
		/// <summary>
		/// The conn instance of the public class ThreatModelingDbConnection
		/// </summary>
		public static ThreatModelingDbConnection _Connection;
		/// <summary>
		/// The static _Connection is shared by every instance and is never set in this class.
		/// </summary>
		public ThreatModelLink()
		{
		}
	}
}
