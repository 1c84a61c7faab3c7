using System;
using System.Collections;
using System.Xml.Serialization;

namespace ThreatModeling.TT
{
	/// <summary>
	/// Root element of a threat tree's node list as it is stored in one database column.
	/// </summary>
	[XmlInclude(typeof(ThreatTreeNode))]
	public class TreeWrapper
	{
		protected ArrayList _Children = new ArrayList();

		public TreeWrapper()
		{
		}

		[XmlArrayItem(typeof(ThreatTreeNode))]
		public ArrayList Children
		{
			get {return _Children;}
			set {_Children = value;}
		}
	}
}
