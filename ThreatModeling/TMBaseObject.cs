/*
 * TMBaseObject is the root base class. Each object gets a new guid when it is constructed, and
 * subclasses must provide a single-line display name. Image indexes default to None.
 */
using System;
using System.Data.SqlClient;


namespace ThreatModeling
{
	[Serializable()]
	public abstract class TMBaseObject
	{
		protected System.Guid	_Guid = System.Guid.NewGuid();
		
		public TMBaseObject()
		{
		}
		
		public virtual System.Guid Guid { 
			get { 
				return _Guid; 
			} 
			set { 
				_Guid = value; 
			} 
		}

		public abstract string GetSingleLineDisplayName(int maxlen);
		
		public virtual NodeImageIndex GetImageIndex()
		{
			return(NodeImageIndex.None); 
		}
		
		public virtual NodeImageIndex GetImageIndex(TMBaseObject ParentObject)
		{
			return(NodeImageIndex.None); 
		}
	}
}
