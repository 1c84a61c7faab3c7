using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ThreatModeling.TT
{
	/// <summary>
	/// Kind of a threat tree node; the values are the tree picture's image indices.
	/// </summary>
	public enum ThreatTreeNodeKind
	{
		And			=0,
		Condition	=1,
		Mitigated	=2
	};

	/// <summary>
	/// A node of a threat tree: an AND of its children, a condition, or a mitigated condition,
	/// with its own DREAD and child nodes. It is stored inside its tree's XML, never as a row.
	/// </summary>
	[
	 XmlInclude(typeof(DREAD)),
	 TmDgTableName("Threat Tree Nodes")
	]
	public class ThreatTreeNode : TMBaseDocumentObject, ITMDropTarget
	{
		#region Member data

		protected String				_Name = "";
		protected String				_Description = "";
		protected ThreatTreeNodeKind	_Kind = ThreatTreeNodeKind.Condition;
		protected DREAD					_Dread = new DREAD();
		protected ChangeListenerArrayList	_Children = new ChangeListenerArrayList();
		protected ThreatTree			_ThreatTree = null;
		protected EventHandler		handler = null;

		#endregion

		public ThreatTreeNode()
		{
			handler = new EventHandler(ChangeHandler);
			_Dread.Changed += handler;
			_Children.ObjectAdded += new ChangeListenerAddRemoveEventHandler(Children_ObjectAdded);
			_Children.ObjectEvent += new TMObjectEventHandler(Children_ObjectEvent);
			_Children.Changed += handler;
			_Children.Handler = handler;
		}

		#region Properties

		[TmDgColumn("Name", 120, false)]
		public String			Name
		{
			get {return _Name;}
			set { _Name = value;OnChanged(new EventArgs());
				OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectChanged,null,this,"Name",value));
			}
		}

		[TmDgColumn("Description", -2, false)]
		public String			Description
		{
			get {return _Description;}
			set { _Description = value;OnChanged(new EventArgs());
				OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectChanged,null,this,"Description",value));
			}
		}

		public ThreatTreeNodeKind	Kind
		{
			get {return _Kind;}
			set { _Kind = value;OnChanged(new EventArgs());
				OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectChanged,null,this,"Kind",value));
			}
		}

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public DREAD			Dread
		{
			get {return _Dread;}
			set { _Dread = value;OnChanged(new EventArgs());
				if (value != null) value.Changed += handler;
			}
		}

		[TmTreeViewInclude(NodeImageIndex.Multi, NodeType.NodelessArray, typeof(ThreatTreeNode), "ThreatTreeNodes"),
		XmlArrayItem(Type=typeof(ThreatTreeNode))
		]
		public IList			Children {get {return _Children;} }

		/// <summary>
		/// The tree this node belongs to; set when the node is added to the tree or to a node of it.
		/// </summary>
		[XmlIgnoreAttribute]
		public ThreatTree		ThreatTree
		{
			get {return _ThreatTree;}
			set { _ThreatTree = value;
				foreach (ThreatTreeNode child in _Children) child.ThreatTree = value;}
		}

		[XmlIgnoreAttribute]
		public override ThreatModel OwningThreatModel
		{
			get { return base.OwningThreatModel;}
			set { base.OwningThreatModel = value;
				foreach (TMBaseDocumentObject child in _Children) child.OwningThreatModel = value;}
		}
		#endregion

		#region Database Stuff

		// Nodes live in their tree's XML column and have no rows of their own.
		public override SqlParameter[]		GetAsAdd(Guid fk, Guid fk2)
		{
			return new SqlParameter[0];
		}

		public override SqlParameter[] GetAsUpdate(Guid fk, Guid fk2)
		{
			return new SqlParameter[0];
		}
		#endregion

		#region TMBaseObject Members
		public override String GetSingleLineDisplayName(int maxlen)
		{
			return _Name;
		}

		public override void ResetGuid(Boolean Recurse)
		{
			base.ResetGuid(Recurse);
			if ( Recurse )
			{
				foreach ( TMBaseDocumentObject ro in _Children ) ro.ResetGuid(Recurse);
			}
		}

		/// <summary>
		/// Matches this node itself or any node below it.
		/// </summary>
		public override TMBaseDocumentObject FindObject(Guid g)
		{
			if ( g == _Guid ) return (TMBaseDocumentObject)this;
			return FindObject(_Children, g);
		}

		public override void RemoveObject(object o, Boolean Recurse)
		{
			ArrayList objectsToRemove = new ArrayList();
			foreach (TMBaseDocumentObject so in _Children)
			{
				if (so == o)
					objectsToRemove.Add(o);
				else
					so.RemoveObject(o, Recurse);
			}
			foreach (TMBaseDocumentObject so in objectsToRemove)
			{
				_Children.Remove(so);
			}
		}
		#endregion

		#region ITMDropTarget Members

		/// <summary>
		/// Takes any node that is not this node or one of its ancestors.
		/// </summary>
		public bool CanAccept(object o, eTMDropTargetModifier Modifier)
		{
			return (o is ThreatTreeNode) && !_ThreatTree.AmIChildOfYou(this, o as ThreatTreeNode);
		}

		/// <summary>
		/// Adds the node here, moving it from wherever it is in its own tree.
		/// </summary>
		public bool PerformDrop(object o)
		{
			if (o is ThreatTreeNode)
			{
				if ((o as ThreatTreeNode).ThreatTree != null) (o as ThreatTreeNode).ThreatTree.RemoveObject(o, true);
				Children.Add(o);
				return true;
			}
			return false;
		}

		#endregion

		private void ChangeHandler(object sender, EventArgs e)
		{
			this.OnChanged(e);
		}

		private void Children_ObjectAdded(object sender, ChangeListenerArrayListEventArgs e)
		{
			if (e.Tag is ThreatTreeNode)
			{
				(e.Tag as ThreatTreeNode).ThreatTree = _ThreatTree;
				// A new node below this one takes the tree's initial DREAD like one at the top.
				if (_ThreatTree != null && _ThreatTree.InitialDread != null)
				{
					(e.Tag as ThreatTreeNode).Dread.DamagePotential = _ThreatTree.InitialDread.DamagePotential;
					(e.Tag as ThreatTreeNode).Dread.AffectedUsers = _ThreatTree.InitialDread.AffectedUsers;
				}
			}
		}

		private void Children_ObjectEvent(object sender, TMObjectEventArgs e)
		{
			e.Push(sender);
			OnObjectEvent(e);
		}
	}
}
