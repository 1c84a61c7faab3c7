/*
 * Holds a database user's name, domain, database key and admin flag, and tracks changes to them.
 * Each property setter stores the value, sets Changed and raises ObjectChanged with the property
 * name and new value. RecursiveUnchanged clears the flag again.
 */
using System;
using System.Xml.Serialization;

namespace ThreatModeling
{
	/// <summary>
	/// A database user (or a self-register group, with the group in UserName). NameInDb is the key
	/// the database and the owner, reviewer and sign-off fields use.
	/// </summary>
	[TmTreeViewInclude(NodeImageIndex.None, NodeType.Object, typeof(User))]
	public class User : TMBaseObject, ITMChangeableObject
	{
		protected string _UserName = "";
		protected string _UserDomain = "";
		protected string _NameInDb = "";
		protected bool _IsAdmin = false;
		private bool _Changed = false;

		public User()
		{
		}

		/// <summary>
		/// Sets the fields directly, so a new user starts with Changed false and raises no event.
		/// </summary>
		public User(string UserName, string UserDomain, string NameInDb)
		{
			_UserName = UserName;
			_UserDomain = UserDomain;
			_NameInDb = NameInDb;
		}

		public string UserName
		{
			get { return _UserName; }
			set { _UserName = value; OnObjectChanged(new ObjectChangeEventArgs(this, "UserName", _UserName)); }
		}

		public string UserDomain
		{
			get { return _UserDomain; }
			set { _UserDomain = value; OnObjectChanged(new ObjectChangeEventArgs(this, "UserDomain", _UserDomain)); }
		}

		public string NameInDb
		{
			get { return _NameInDb; }
			set { _NameInDb = value; OnObjectChanged(new ObjectChangeEventArgs(this, "NameInDb", _NameInDb)); }
		}

		public bool IsAdmin
		{
			get { return _IsAdmin; }
			set { _IsAdmin = value; OnObjectChanged(new ObjectChangeEventArgs(this, "IsAdmin", _IsAdmin)); }
		}

		public override string GetSingleLineDisplayName(int maxlen)
		{
			// Example: NameInDb "abcdef" with maxlen 4 gives "abcd". A negative maxlen makes
			// Substring throw.
			string s = string.Copy(_NameInDb);
			if(s.Length>maxlen) s = s.Substring(0,maxlen);
			return s;
		}

		public event ObjectChangedEventHandler ObjectChanged;
		/// <summary>
		/// XmlIgnore keeps the change flag out of serialized output.
		/// </summary>
		[XmlIgnore]
		public bool Changed { get { return _Changed; } set { _Changed = value; } }

		protected void OnObjectChanged(ObjectChangeEventArgs e)
		{
			// The flag is set before handlers run, so a handler already sees Changed true.
			// Assigning a property its current value still marks the user changed.
			_Changed = true;
			if (ObjectChanged != null) ObjectChanged(this, e);
		}

		public void RecursiveUnchanged()
		{
			_Changed = false;
		}
	}
}
