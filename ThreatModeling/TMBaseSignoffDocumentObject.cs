/*
 * TMBaseSignoffDocumentObject adds sign-off state to the document-object base: a date, the signing
 * user and a flag. The flag starts false and the user starts null.
 */
using System;
using System.Data.SqlClient;


namespace ThreatModeling
{
	[Serializable()]
	public abstract class TMBaseSignoffDocumentObject : TMBaseDocumentObject
	{
		public TMBaseSignoffDocumentObject()
		{
		}
		
		protected System.DateTime	_SignedOffDate;
		protected User				_SignedOffBy = null;
		protected bool				_SignedOff = false;
		
		public bool SignOff(User SignedOffBy)
		{
			return(false);
		}

		public bool SignOff(User SignedOffBy, System.DateTime SignedOffDate)
		{
			return(false);
		}

		public bool Invalidate()
		{
			return(false);
		}
	}
}
