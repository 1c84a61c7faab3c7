/*
 * A threat tree document object: a name, a description, an optional image, and a list of root
 * ThreatTreeNode children kept in a ChangeListenerArrayList. The constructor wires that list so
 * that item changes re-raise this object's Changed event, added nodes get a back-reference and
 * seeded DREAD values, and object events from the list and from each added node are relayed upward
 * with the sender pushed onto the event chain. For the database the children are stored as one XML
 * string, written by GetTreeAsXml into the add and update parameters and read back by TreeFromXml
 * in CreateFromRow. Dropping a node moves it from its former tree into this one.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;

using System.Collections;
using System.Text;
using System.IO;

using System.Xml.Serialization;       // Required for XMlSerializer
using System.Xml;

namespace ThreatModeling.TT
{
	[
	 TmTreeViewInclude( NodeImageIndex.ThreatTree, NodeType.Object, typeof(ThreatTree) ),
	 XmlInclude(typeof(System.Drawing.Size)),
	 XmlInclude(typeof(ThreatTreeNode)),
	 TmDgTableName("Threat Trees")
	]
	public class ThreatTree : TMBaseDocumentObject, ITMDropTarget
	{
		#region Member data

		protected String				_Name = null;
		protected String				_Description = null;
		protected ArrayList				_Children = null;
		protected String					_ImageFileName = null;
		private String                     _Base64Image = null;
		private Size					_ImageSize = new Size();
		private Size					_ScaleToImageSize = new Size();
		protected EventHandler		handler = null;
		/// <summary>
		/// When set, each node added later takes its DamagePotential and AffectedUsers from here;
		/// nodes already present are left as they are.
		/// </summary>
		protected DREAD _InitialDread = null;

		#endregion

		public ThreatTree()
		{
			// The handler is created before it is shared because the list both raises it on its
			// own Changed event and subscribes it to each added node's Changed event; all of this
			// wiring must be in place before any node is added, which TreeFromXml relies on.
			ChangeListenerArrayList children = new ChangeListenerArrayList();
			handler = new EventHandler(ChangeHandler);
			children.ObjectAdded += new ChangeListenerAddRemoveEventHandler(ThreatTree_ObjectAdded);
			children.ObjectEvent += new TMObjectEventHandler(ThreatTree_ObjectEvent);
			children.Changed += handler;
			children.Handler = handler;
			_Children = children;
		}

		public ThreatTree(String Name, String Description) : this()
		{
			_Name = Name;
			_Description = Description;
		}

		#region Properties

        public override System.Boolean HasValidSqlId
        {
            set
            {
                _HasValidSqlId = value;

                // Raises both the plain Changed event and a property-level ObjectEvent naming the
                // property; the Guid, Name and Description setters follow the same pattern.
                OnChanged(new EventArgs());
                OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectChanged, null, null, "HasValidSqlId", value));
            }
            get
            {
                return _HasValidSqlId;
            }

        }

		public DREAD InitialDread
		{
			get 
			{
				return _InitialDread;
			}
			set
			{
				_InitialDread = value;
			}
		}

		[TmDgColumn("ID", 50, true)]
		[XmlIgnoreAttribute]
		public String		IdString {get {return _Id.ToString();}}
		
		public override Guid Guid
		{
			get {return _Guid;}
			set { _Guid = value;OnChanged(new EventArgs());
				OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectChanged,null,null,"Guid",value));
			}
		}

		[TmDgColumn("Name", 120, false)
		]
		public String			Name
		{
			get {return _Name;}
			set { _Name = value;OnChanged(new EventArgs());
				OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectChanged,null,null,"Name",value));
					  }
		}
		
		[TmDgColumn("Description", -2, false)
		]
		public String			Description
		{
			get {return _Description;}
			set { _Description = value;OnChanged(new EventArgs());
				OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectChanged,null,null,"Description",value));
					  }
		}

		[TmTreeViewInclude(NodeImageIndex.Multi, NodeType.NodelessArray, typeof(ThreatTreeNode), "ThreatTreeNodes"),
		XmlArrayItem(Type=typeof(ThreatTreeNode))
		]
		public IList			Children {get {return _Children;} }

		public String					ImageFileName
		{
			get {return _ImageFileName;} set { _ImageFileName = value;}
		}

		public String Base64Image
		{
			get {return _Base64Image;} set { _Base64Image = value;}
		}

		public Size						ImageSize
		{
			get {return _ImageSize;}
			set { _ImageSize = value;}
		}

		public Size						ScaleToImageSize
		{
			get {return _ScaleToImageSize;}
			set { _ScaleToImageSize = value;}
		}

		[XmlIgnoreAttribute]
		public override ThreatModel OwningThreatModel
		{
			get { return base.OwningThreatModel;}
			set { base.OwningThreatModel = value;
				// Pushes the model down to every root child; how far it goes below that depends on
				// each child's own setter.
				foreach (TMBaseDocumentObject child in _Children) child.OwningThreatModel = value;}
		}
		#endregion

		#region Database Stuff

		public override SqlParameter[]		GetAsAdd(Guid fk, Guid fk2)
		{
            // Seven parameters: the last is an output @id for the procedure to fill, fk binds
            // @threat, fk2 binds @threatmodel, and the whole node tree goes into @threattree as
            // XML.
            SqlParameter[] pa = new SqlParameter[7];
			pa[0] = new SqlParameter("@guid",	_Guid);
			pa[1] = new SqlParameter("@name",		_Name);
			pa[2] = new SqlParameter("@description",	_Description);
			pa[3] = new SqlParameter("@threat", fk);
			pa[4] = new SqlParameter("@threatmodel", fk2);
			pa[5] = new SqlParameter("@threattree", GetTreeAsXml());
			pa[6] = this.CreateOutputParameter("@id", SqlDbType.UniqueIdentifier);
			return pa;
		}

		public static	ThreatTree		CreateFromRow(DataRow r)
		{
            ThreatTree pa = new ThreatTree();
			// Writes fields directly rather than through the setters, so reading a row raises no
			// property change events; it expects columns Name, Description, ID (a Guid) and
			// ThreatTree (an XML string).
			pa._Name = String.Copy(r["Name"].ToString());
			pa._Description = String.Copy(r["Description"].ToString());
			
			pa._Guid = (System.Guid)r["ID"];
			pa._HasValidSqlId = true;
			pa.TreeFromXml((String)r["ThreatTree"]);
			return pa;
		}

		public override SqlParameter[] GetAsUpdate(Guid fk, Guid fk2)
		{
			// Carries the same values as GetAsAdd, except that the Guid goes in as input @id and
			// there is no output parameter, which gives six.
			SqlParameter[]				pa = new SqlParameter[6];
			pa[0] = new SqlParameter("@id", _Guid);
			pa[1] = new SqlParameter("@name", _Name);
			pa[2] = new SqlParameter("@description", _Description);
			pa[3] = new SqlParameter("@threat", fk);
			pa[4] = new SqlParameter("@threatmodel", fk2);
			pa[5] = new SqlParameter("@threattree", GetTreeAsXml());
			return pa;
		}
		#endregion

		#region TMBaseObject Members
		public override String GetSingleLineDisplayName(int maxlen)
		{
			return _Name;
		}

		public override bool ResolveLinks(ThreatModel tm)
		{
			base.ResolveLinks(tm);
			return true;
		}

		public override void ResetGuid(Boolean Recurse)
		{
			base.ResetGuid(Recurse);
			if ( Recurse )
			{
				// Each child resets its own subtree with the same flag; without Recurse, the
				// children keep their Guids.
				foreach ( TMBaseDocumentObject ro in _Children ) ro.ResetGuid(Recurse);
			}
		}

		public override TMBaseDocumentObject FindObject(Guid g)
		{
			// Returns this object on a Guid match, otherwise the result of the base class search
			// over the root children, which may be null.
			if ( g == _Guid ) return (TMBaseDocumentObject)this;
			TMBaseDocumentObject dfd = null;

			dfd = FindObject(_Children, g);
			if ( dfd != null ) return dfd;

			return dfd;
		}
		#endregion

		protected	void		ChangeHandler(object		sender, EventArgs		e)
		{
			this.OnChanged(e);
		}

		#region Xml Tree I/O

		/// <summary>
		/// Serializes the children through a TreeWrapper.
		/// </summary>
		protected string	GetTreeAsXml()
		{
			TreeWrapper		tw = new TreeWrapper();
			tw.Children = _Children;
			XmlSerializer		xs = new XmlSerializer(typeof(TreeWrapper));
			MemoryStream			ms = new MemoryStream();
			xs.Serialize(ms, tw);
			UTF8Encoding			encoding = new UTF8Encoding();
			// GetBuffer returns the stream's whole internal buffer, which can be longer than the
			// written data, so only ms.Length bytes are decoded.
			return encoding.GetString(ms.GetBuffer(), 0, (int)ms.Length);
		}

		/// <summary>
		/// Reading adds the nodes from the XML to _Children, so they are hooked like added nodes.
		/// </summary>
		protected	void		TreeFromXml(String		tree)
		{
			UTF8Encoding encoding = new UTF8Encoding();
			Byte[] b = new Byte[encoding.GetByteCount(tree)];
			encoding.GetBytes(tree, 0, tree.Length, b, 0);
			System.IO.MemoryStream	ms = new MemoryStream(b);
			
			XmlSerializer		xs = new XmlSerializer(typeof(TreeWrapper));
			XmlReaderSettings	settings = new XmlReaderSettings();
			// Rejects any XML that carries a DTD, and with no resolver it fetches no external
			// resources while reading.
			settings.ProhibitDtd = true;
			settings.XmlResolver = null;
			TreeWrapper			tw = xs.Deserialize(XmlReader.Create(ms, settings)) as TreeWrapper;
			// Nodes are appended to whatever _Children already holds; the list is not cleared
			// first.
			foreach (ThreatTreeNode tn in tw.Children) _Children.Add(tn);
		}
		#endregion

        #region ITMDropTarget Members

        public bool CanAccept(object o, eTMDropTargetModifier Modifier)
        {
            if (  o is ThreatTreeNode)
            {
                return true;
            }
            return false;
        }

        public bool PerformDrop(object o)
        {
            if (o is ThreatTreeNode)
            {
                ThreatTreeNode tn = o as ThreatTreeNode;
                // The node is first detached from its former tree, so a drop onto its own tree
                // moves it to the end of the root list; Add then points its ThreatTree back at
                // this tree through ThreatTree_ObjectAdded.
                if (tn.ThreatTree != null) tn.ThreatTree.RemoveObject(tn, true);
                Children.Add(tn);

                return true;
            }
            return false;
        }

        #endregion

        #region object Member Overrides


        private void RemoveObject(object o, ArrayList al, Boolean Recurse)
        {
            // Matches are collected first and removed after the loop, because removing from an
            // ArrayList while enumerating it makes the enumerator throw InvalidOperationException.
            ArrayList objectsToRemove = new ArrayList();
            foreach (TMBaseDocumentObject so in al)
            {
                if (so == o)
                {
                    objectsToRemove.Add(o);
                }
                else
                {
                    // This call happens whatever the value of Recurse, which is only passed along.
                    so.RemoveObject(o, Recurse);
                }
            }

            foreach (TMBaseDocumentObject so in objectsToRemove)
            {
                // Removal goes through ChangeListenerArrayList.Remove, so the node's Changed
                // handler is unhooked and the removal events fire.
                al.Remove(so);
            }
        }


        public override void RemoveObject(object o, Boolean Recurse)
        {
            ArrayList al = null;
            al = _Children;
            RemoveObject(o, al, Recurse);
        }

        private void ThreatTree_ObjectAdded(object sender, ChangeListenerArrayListEventArgs e)
        {
            // Only a single node matches: AddRange reports the whole collection as Tag, so its
            // nodes get no back-reference or seeded DREAD values here.
            if (e.Tag is ThreatTreeNode)
            {
                (e.Tag as ThreatTreeNode).ThreatTree = this;
                if (_InitialDread != null)
                {
                    ThreatTreeNode TN = (e.Tag as ThreatTreeNode);

                    // Only these two DREAD components are seeded; the other three keep the node's
                    // own values.
                    TN.Dread.DamagePotential = _InitialDread.DamagePotential;
                    TN.Dread.AffectedUsers = _InitialDread.AffectedUsers;
                }
            }
        }

        public bool AmIChildOfYou(ThreatTreeNode Me, ThreatTreeNode You)
        {
            // True when Me lies anywhere in the subtree under You, matched by Guid.
            if (You.FindObject(Me.Guid) != null)
                return true;
            return false;
        }

        public bool IsLeafNode(ThreatTreeNode tn)
        {
            return tn.Children.Count == 0;
        }

        private void ThreatTree_ObjectEvent(object sender, TMObjectEventArgs e)
        {
            // An empty chain means the event came straight from the child list rather than being
            // relayed from inside a node, so only then is the node's own ObjectEvent subscribed on
            // add or unsubscribed on removal; relayed events pass through without rewiring.
            if (e.Action == TMObjectAction.ObjectRemoved && e.ChangedObject != null && e.ObjectChain.Count == 0)
            {
                e.ChangedObject.ObjectEvent -= new TMObjectEventHandler(ThreatTree_ChildObjectEvent);
            }
            if (e.Action == TMObjectAction.ObjectAdded && e.ChangedObject != null && e.ObjectChain.Count == 0)
            {
                e.ChangedObject.ObjectEvent += new TMObjectEventHandler(ThreatTree_ChildObjectEvent);
            }
            // The list is pushed and the event is then raised from this tree, so listeners see the
            // tree as the sender and the list at the front of the chain.
            e.Push(sender);
            OnObjectEvent(e);
        }

        private void ThreatTree_ChildObjectEvent(object sender, TMObjectEventArgs e)
        {
            // Events from a subscribed node arrive directly rather than through the list, so the
            // node itself is what gets pushed.
            e.Push(sender);
            OnObjectEvent(e);
        }

        #endregion
        #region Dread

        public void _UpdateDread(ThreatTreeNode tn, DREAD Dread, bool bD 
            , bool bR 
            , bool bE 
            , bool bA 
            , bool bDi 
            )
        {
            // Each flag picks one DREAD component to copy; for example, bD and bA true with the
            // rest false copy DamagePotential and AffectedUsers into tn and every descendant,
            // leaving the other three components alone.
            if (bD)
            {
                tn.Dread.DamagePotential = Dread.DamagePotential;
            }
            if (bR)
            {
                tn.Dread.Reproducibility = Dread.Reproducibility;
            }
            if (bE)
            {
                tn.Dread.Exploitability = Dread.Exploitability;
            }
            if (bA)
            {
                tn.Dread.AffectedUsers  = Dread.AffectedUsers;
            }
            if (bDi)
            {
                tn.Dread.Discoverability = Dread.Discoverability;
            }
            // Recursion goes depth-first through each node's Children with the same flags.
            foreach (ThreatTreeNode ctn in tn.Children)
            {
                _UpdateDread(ctn, Dread, bD
                    , bR 
                    , bE 
                    , bA 
                    , bDi 
                    );
            }
        }

        public void UpdateDread(DREAD Dread, bool bD
            , bool bR
            , bool bE
            , bool bA
            , bool bDi
            )
        {
            // Applies _UpdateDread to each root node, so the chosen components reach the whole
            // tree.
            foreach (ThreatTreeNode tn in Children)
            {
                _UpdateDread(tn, Dread, bD
                    , bR
                    , bE
                    , bA
                    , bDi
                    );
            }
        }

        #endregion
	}
}
