/*
 * Attributes that annotate document classes and properties with display metadata: data-grid table
 * names, column captions, widths, edit permission and order, combo-box choices, and how an object
 * or list appears in a tree view. They only store values; reading them through reflection and
 * acting on them happens elsewhere. TmTreeViewIncludeAttribute also resolves an object's tree
 * icon, preferring the object's own answer over its stored default.
 */
using System;

namespace ThreatModeling
{
	public class TmDgColumnAttribute : System.Attribute
	{
		private String _ColumnName = "";
		/// <summary>
		/// With only a column name, the width stays -1 and the column stays read-only unless the
		/// three-argument constructor or the ReadOnly setter says otherwise.
		/// </summary>
		private int _PreferredWidth = -1;
		private bool _ReadOnly = true;

		public TmDgColumnAttribute(String ColumnName) 
		{
			// String.Copy yields a separate string instance and throws ArgumentNullException for a
			// null name.
			this._ColumnName = String.Copy(ColumnName);
		}
		public TmDgColumnAttribute(String ColumnName, int PreferredWidth, bool ReadOnly) 
		{
			this._ColumnName = String.Copy(ColumnName);
			this._PreferredWidth = PreferredWidth;
			this._ReadOnly = ReadOnly;
		}
		public String ColumnName
		{
			get {return _ColumnName;}
			set {_ColumnName = value;}
		}
		public int PreferredWidth
		{
			get {return _PreferredWidth;}
			set {_PreferredWidth = value;}
		}
		public bool ReadOnly
		{
			get {return _ReadOnly;}
			set {_ReadOnly = value;}
		}

	}
	public class TmDgTableNameAttribute : System.Attribute
	{
		
		private String _TableName = "";
		
		
		public TmDgTableNameAttribute(String TableName) 
		{
			this._TableName = String.Copy(TableName);
		}
		public String TableName
		{
			get {return _TableName;}
			set {_TableName = value;}
		}
		

	}
	public class TmDgColumnOrderAttribute : System.Attribute
	{
		private String[] _Order = null;
		
		public TmDgColumnOrderAttribute(params String[] Ordering) 
		{
			// The params array is kept as given, not copied, so when a caller passes an array
			// explicitly, later writes to that array show through Ordering.
			this._Order = Ordering;
		}
		public String[] Ordering
		{
			get {return _Order;}
			set {_Order = value;}
		}
		

	}
	public class TmDgComboBoxColumnAttribute : TmDgColumnAttribute
	{
		/// <summary>
		/// Left null unless assigned through ComboValues; neither constructor fills it.
		/// </summary>
		private object[] _comboValues;

		public TmDgComboBoxColumnAttribute(String ColumnName) : base(ColumnName)
		{
		}
		public TmDgComboBoxColumnAttribute(String ColumnName, int PreferredWidth, bool ReadOnly) : base (ColumnName, PreferredWidth, ReadOnly)
		{
		}

		public object[] ComboValues
		{
			get {return _comboValues;}
			set {_comboValues = value;}
		}

	}

	public class TmTreeViewIncludeAttribute : System.Attribute
	{
		/// <summary>
		/// The defaults are no image, NodeType.Object, no object type, a null group and an empty
		/// list name; each constructor overwrites only the fields it takes.
		/// </summary>
		private NodeImageIndex		_ImageIndex = NodeImageIndex.None;
		private NodeType			_IncludeNodeType = NodeType.Object;
		private Type				_ObjectType = null;
        private String              _Group = null;
        private String              _ListName = "";

		public TmTreeViewIncludeAttribute(NodeImageIndex ii) 
		{
			this._ImageIndex = ii;
		}
		public TmTreeViewIncludeAttribute(NodeImageIndex ii, NodeType nt) 
		{
			this._ImageIndex = ii;
			this._IncludeNodeType = nt;
		}
		public TmTreeViewIncludeAttribute(NodeImageIndex ii, NodeType nt, System.Type ot) 
		{
			this._ImageIndex = ii;
			this._IncludeNodeType = nt;
			this._ObjectType = ot;
		}
        public TmTreeViewIncludeAttribute(NodeImageIndex ii, NodeType nt, System.Type ot, String list)
        {
            this._ImageIndex = ii;
            this._IncludeNodeType = nt;
            this._ObjectType = ot;
            this._ListName = list;
        }

        public TmTreeViewIncludeAttribute(NodeImageIndex ii, String group)
        {
            this._ImageIndex = ii;
            this._Group = group;
        }
        public TmTreeViewIncludeAttribute(NodeImageIndex ii, String group, NodeType nt)
        {
            this._ImageIndex = ii;
            this._IncludeNodeType = nt;
            this._Group = group;
        }
        public TmTreeViewIncludeAttribute(NodeImageIndex ii, String group, NodeType nt, System.Type ot)
        {
            this._ImageIndex = ii;
            this._IncludeNodeType = nt;
            this._ObjectType = ot;
            this._Group = group;
        }
        public TmTreeViewIncludeAttribute(NodeImageIndex ii, String group, NodeType nt, System.Type ot, String list)
        {
            this._ImageIndex = ii;
            this._IncludeNodeType = nt;
            this._ObjectType = ot;
            this._Group = group;
            this._ListName = list;
        }

		/// <summary>
		/// IsLink, IsArray and IsObject each test for one NodeType, so a NodelessArray node answers
		/// false to all three.
		/// </summary>
		public bool IsLink		{get {return _IncludeNodeType == NodeType.Link;}}
		public bool IsArray		{get {return _IncludeNodeType == NodeType.Array;}}
		/// <summary>
		/// Compares against NodeType.Object, so IsObject is true only for object nodes.
		/// </summary>
		public bool IsObject		{get {return _IncludeNodeType == NodeType.Object;}}

		public Type ObjectType		{get {return _ObjectType;}
			set {_ObjectType = value;}}
		public NodeType IncludeNodeType		{get {return _IncludeNodeType;}
					set {_IncludeNodeType = value;}}
		public NodeImageIndex ImageIndex		{get {return _ImageIndex;}
				set {_ImageIndex = value;}}
        public String Group { get { return _Group; } set { _Group = value; } }
        public String ListName { get { return _ListName; } set { _ListName = value; } }

        /// <summary>
        /// The object's own image index wins; the attribute's index is used only when the object
        /// answers NodeImageIndex.None.
        /// </summary>
        public NodeImageIndex GetObjectIndex(TMBaseObject o) 
		{
            if (o.GetImageIndex() != NodeImageIndex.None)
            {
                return o.GetImageIndex();
            }
            return _ImageIndex;
		}
        /// <summary>
        /// Three-level fallback: first the index the object gives for this parent, then its
        /// parent-independent index, then the attribute's; for example, a parent-specific None and
        /// a general ThreatTree index yield ThreatTree.
        /// </summary>
        public NodeImageIndex GetObjectIndex(TMBaseObject o, TMBaseObject ParentObject)
        {
            if (o.GetImageIndex(ParentObject) != NodeImageIndex.None)
            {
                return o.GetImageIndex(ParentObject);
            }
            if (o.GetImageIndex() != NodeImageIndex.None)
            {
                return o.GetImageIndex();
            }
            return _ImageIndex;
        }
	}
}
