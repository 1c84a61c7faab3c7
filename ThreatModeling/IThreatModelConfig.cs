/*
 * Declares the abstract shape of a configuration: a list of name/value pairs for XML serialization
 * and a string-keyed indexer that XML skips.
 */
using System.Collections;
using System.Data.SqlClient;
using System.Xml.Serialization;

namespace ThreatModeling
{
	[XmlInclude(typeof(NameValuePair))]
	public abstract class IThreatModelConfig
	{
		[XmlArrayItemAttribute(typeof(NameValuePair))]
		public abstract IList NameValuePairs
		{
			get;set;
		}

		[XmlIgnore]
		public abstract object this[string key]
		{
			set;
			get;
		}
		
		public class NameValuePair
		{
			public string Name;
			public object Value;
			public NameValuePair()
			{
			}
		}
	}

}
