/*
 * EntryPoint is a named entry point in a threat model. Entry points nest into a tree through
 * ChildEntryPoints, and each one carries a dotted IdPath such as "2.7.3" built from its own and
 * its ancestors' ids. Trust levels are held as objects, while their guids are kept in a parallel
 * list so XML can store guids. ResolveLinks turns those guids back into TrustLevel objects from
 * the model. The entry point listens to its owning model's ObjectEvent so that trust levels
 * removed from the model are dropped. Changes in the child list are passed on as this object's
 * Changed event.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Serialization;

namespace ThreatModeling
{
	[TmDgTableName("Entry Points")]
	[TmDgColumnOrder(new string[]{"ID", "Inactive"})]
	[XmlInclude(typeof(System.Guid))]
	[TmTreeViewInclude(NodeImageIndex.EntryPoint, NodeType.Object, typeof(EntryPoint))]
	public class EntryPoint : TMBaseDocumentObject
	{
		protected ChangeListenerArrayList	_TrustLevels = new ChangeListenerArrayList();
		// Holds guids of trust levels that are not yet resolved, plus the guids of linked levels
		// that TrustLevelGuids has added. After XML deserialization this list is filled before
		// _TrustLevels, and ResolveLinks empties it as it matches guids.
		protected ArrayList					_TLGuids = new ArrayList();
		protected ChangeListenerArrayList	_ChildEntryPoints = new ChangeListenerArrayList();
		protected string					_Name = "";
		protected string					_Description = "";
		
		// Dotted path of ids from the root entry point down to this one. An empty value means the
		// path has not been built yet.
		protected string					_IdPath = "";

		// Kept as a field so the same delegate instance is attached to _TrustLevels.ObjectRemoved.
		protected ChangeListenerAddRemoveEventHandler	rHandler;
		
		public override bool HasValidSqlId
		{
			get
			{
				return(_HasValidSqlId);
			}
			set
			{
				_HasValidSqlId = value;
				OnChanged(new System.EventArgs());
			}
		}

		public override int Id { 
			get 
			{
				return base.Id;
			}
			set 
			{
				// base.Id raises Changed before the path is rebuilt, so handlers still see the old
				// IdPath.
				base.Id = value;
				FixupIdPath();
			}
		}

		[System.Xml.Serialization.XmlIgnore] 
		public string IdString 
		{
			get 
			{
				return _Id.ToString();
			}
		}

		[TmDgColumn("ID", 50, true)]
		public string IdPath 
		{
			get 
			{
				return this._IdPath;
			}
			set 
			{
				// Sets the path without raising Changed and without updating the children's paths.
				this._IdPath = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore()] 
		public override ThreatModel OwningThreatModel 
		{
			get { return(base.OwningThreatModel); }
			set 
			{
				// Unsubscribing from the old model first means that setting the owner again, as
				// each ResolveLinks call does, does not add a second subscription.
				if (OwningThreatModel != null)
				{
					OwningThreatModel.ObjectEvent -= new TMObjectEventHandler(OwningThreatModel_ObjectEvent);
				}
				base.OwningThreatModel = value;
				if (OwningThreatModel != null)
				{
					OwningThreatModel.ObjectEvent += new TMObjectEventHandler(OwningThreatModel_ObjectEvent);
				}
			}
		}

		public override System.Guid Guid 
		{
			get 
			{
				return _Guid;
			}
			set 
			{
				_Guid = value;
				OnChanged(new System.EventArgs());
			}
		}

		[TmDgColumn("Name", 120, false)]
		public string Name 
		{
			get 
			{
				return _Name;
			}
			set 
			{
				this._Name = string.Copy(value);
				OnChanged(new System.EventArgs());
			}
		}

		[TmDgColumn("Description", -2, false)]
		public string Description 
		{
			get 
			{
				return _Description;
			}
			set 
			{
				this._Description = string.Copy(value);
				OnChanged(new System.EventArgs());
			}
		}
		
		[System.Xml.Serialization.XmlIgnore()]
		[TmTreeViewInclude(NodeImageIndex.Multi, NodeType.NodelessArray, typeof(TrustLevel), "Trust Levels")]
		public IList TrustLevels 
		{
			get 
			{
				return _TrustLevels;
			}
			set 
			{
				// Items are copied into the existing list rather than replacing it, so the
				// handlers attached in the constructor stay connected. ChildEntryPoints does the
				// same. A null value throws in the foreach.
				_TrustLevels.Clear();
				foreach (object o in value) 
				{
					_TrustLevels.Add(o);
				}
			}
		}
		
		[System.Xml.Serialization.XmlArrayItem(typeof(EntryPoint))]
		[TmTreeViewInclude(NodeImageIndex.Multi, NodeType.NodelessArray, typeof(EntryPoint), "Child Entry Points")]
		public IList ChildEntryPoints 
		{
			get 
			{
				return _ChildEntryPoints;
			}
			set 
			{
				_ChildEntryPoints.Clear();
				foreach (object o in value) 
				{
					_ChildEntryPoints.Add(o);
				}
			}
		}

		[System.Xml.Serialization.XmlArrayItem(typeof(System.Guid))]
		public IList TrustLevelGuids 
		{
			get 
			{
				// The getter merges the guid of every linked trust level into _TLGuids, skipping
				// duplicates, so XML output lists each linked level. With no setter, XML
				// deserialization fills this same list through the getter.
				foreach (TMBaseDocumentObject el in _TrustLevels)
				{
					if (!_TLGuids.Contains(el.Guid))
					{
						_TLGuids.Add(el.Guid);
					}
				}
				return _TLGuids;
			}
		}

		public EntryPoint()
		{
			// Both constructors attach the same handlers. Any new constructor must do the same, or
			// IdPath and Changed propagation stop working for child entry points.
			rHandler = new ChangeListenerAddRemoveEventHandler(RemoveHandler);
			this._TrustLevels.ObjectRemoved += rHandler;
			this._ChildEntryPoints.ObjectAdded += new ChangeListenerAddRemoveEventHandler(_ChildEntryPoints_ObjectAdded);
			this._ChildEntryPoints.Changed += new EventHandler(_ChildEntryPoints_Changed);
			this._ChildEntryPoints.Handler = new EventHandler(_ChildEntryPoints_Changed);
		}

		public EntryPoint(string Name, string Description)
		{
			rHandler = new ChangeListenerAddRemoveEventHandler(RemoveHandler);
			this._Name = string.Copy(Name);
			this._Description = string.Copy(Description);
			this._TrustLevels.ObjectRemoved += rHandler;
			this._ChildEntryPoints.ObjectAdded += new ChangeListenerAddRemoveEventHandler(_ChildEntryPoints_ObjectAdded);
			this._ChildEntryPoints.Changed += new EventHandler(_ChildEntryPoints_Changed);
			this._ChildEntryPoints.Handler = new EventHandler(_ChildEntryPoints_Changed);
		}
		
		/// <summary>
		/// Get this EntryPoint state as a complete DB record.
		/// </summary>
		/// <returns>Array of SqlParameters</returns>
		public override SqlParameter[] GetAsAdd(System.Guid fk, System.Guid fk2)
		{
			ArrayList	ar = new ArrayList();
			
			ar.Add(new SqlParameter("@guid", this._Guid));
			ar.Add(new SqlParameter("@name", this._Name));
			ar.Add(new SqlParameter("@description", this._Description));
			ar.Add(new SqlParameter("@threatmodel", fk));
			ar.Add(new SqlParameter("@myid", this._Id));
			ar.Add(new SqlParameter("@inactive", this._Inactive));
			ar.Add(base.CreateOutputParameter("@id", SqlDbType.UniqueIdentifier));
			// Only this entry point's own columns are sent. Child entry points and trust levels
			// are not part of these parameters.
			return(ar.ToArray(typeof(SqlParameter)) as SqlParameter[]);
		}
		
		public static EntryPoint CreateFromRow(System.Data.DataRow r)
		{
			EntryPoint e = new EntryPoint();
			e._Name = string.Copy(r["Name"].ToString());
			e._Description = string.Copy(r["Description"].ToString());
			e._Guid = (System.Guid)r["ID"];
			e._HasValidSqlId = true;
			// Because _Id is assigned directly, FixupIdPath does not run and IdPath stays empty
			// for a loaded entry point.
			e._Id = (int)r["MyId"];
			e._Inactive = (bool)r["Inactive"];
			return(e);
		}
		
		/// <summary>
		/// Get this EntryPoint state as values to insert into a DB record.
		/// </summary>
		/// <returns>Array of SqlParameters</returns>
		public override SqlParameter[] GetAsUpdate(System.Guid fk, System.Guid fk2)
		{
			ArrayList	ar = new ArrayList();
			
			ar.Add(new SqlParameter("@id", this._Guid));
			ar.Add(new SqlParameter("@name", this._Name));
			ar.Add(new SqlParameter("@description", this._Description));
			ar.Add(new SqlParameter("@threatmodel", fk));
			ar.Add(new SqlParameter("@myid", this._Id));
			ar.Add(new SqlParameter("@inactive", this._Inactive));
			return(ar.ToArray(typeof(SqlParameter)) as SqlParameter[]);
		}

		public override void ResetGuid(bool Recurse)
		{
			base.ResetGuid (Recurse);
			if (Recurse)
			{
				// Each descendant gets a new guid too, and loses its valid SQL id.
				foreach (EntryPoint e in _ChildEntryPoints)
				{
					e.ResetGuid(Recurse);
				}
			}
		}
		
		/// <summary>
		/// Get a general string version of this object.
		/// </summary>
		/// <param name="maxlen">Useful to enforce max length for UI purposes</param>
		/// <returns>string</returns>
		public override string GetSingleLineDisplayName(int maxlen)
		{
			return(_Name);
		}
		
		public override bool ResolveLinks(ThreatModel tm)
		{
			base.ResolveLinks (tm);
			// For each trust level in the model, the first matching guid moves from _TLGuids into
			// _TrustLevels. The break is needed because the guid list is changed inside its own
			// foreach. For example, with guids {A, B} and only A in the model, A is linked, B
			// stays, and the result is false.
			foreach (TrustLevel test in tm.TrustLevels)
			{
				foreach (System.Guid id in _TLGuids)
				{
					if (test.Guid == id)
					{
						if (!_TrustLevels.Contains(test))
						{
							_TrustLevels.Add(test);
						}
						_TLGuids.Remove(id);
						break;
					}
				}
			}
			foreach (EntryPoint e in _ChildEntryPoints)
			{
				e.ResolveLinks(tm);
			}
			// True when none of this entry point's own guids are left. The children's results are
			// not combined into it.
			return(_TLGuids.Count == 0);
		}
		
		public override TMBaseDocumentObject FindObject(System.Guid g)
		{
			TMBaseDocumentObject	o;

			if (g == _Guid) return(this);
			// Searches the children depth-first, checking each child's guid and then that child's
			// own subtree.
			o = this.FindObject(_ChildEntryPoints, g);
			if (o != null) return(o);
			return(o);
		}
		
		public bool AssociateTrustLevel(TrustLevel Level)
		{
			// Adds the level without a duplicate check and always reports true.
			_TrustLevels.Add (Level);
			return(true);
		}

		public bool DisassociateTrustLevel(TrustLevel Level)
		{
			_TrustLevels.Remove (Level);
			return(true);
		}
		
		public TrustLevel[] GetAssociatedTrustLevels()
		{
			return(_TrustLevels.ToArray(typeof(TrustLevel)) as TrustLevel[]);
		}
		
		// Handles ObjectRemoved on _TrustLevels and drops the removed level's guid from _TLGuids.
		// Tags that are not TrustLevel objects are ignored.
		protected void RemoveHandler(object sender, ChangeListenerArrayListEventArgs e)
		{
			System.Guid		g = System.Guid.Empty;
			ArrayList		idPath;
			
			if (e.Tag is TrustLevel)
			{
				g = (e.Tag as TrustLevel).Guid;
				idPath = this._TLGuids;
			}
			else
			{
				return;
			}
			if (idPath.Contains(g))
			{
				idPath.Remove(g);
			}
		}
		
		private void _ChildEntryPoints_ObjectAdded(object sender, ChangeListenerArrayListEventArgs e)
		{
			if (e.Tag is EntryPoint)
			{
				EntryPoint ep = e.Tag as EntryPoint;
				// For example, parent path "2" and child Id 5 give "2.5". The child's own
				// descendants keep their previous paths.
				ep.IdPath = this.IdPath + "." + ep.Id.ToString();
			}
		}
		
		private void FixupIdPath()
		{
			// Replaces the last segment of the path with this entry point's id. For example, "2.5"
			// with Id 7 becomes "2.7", and "5" with no dot becomes "7".
			int		idx = _IdPath.LastIndexOf(".");
			
			if (idx != -1)
			{
				_IdPath = _IdPath.Substring(0, idx+1) + _Id.ToString();
			}
			else
			{
				_IdPath = _Id.ToString();
			}
			foreach (EntryPoint e in _ChildEntryPoints)
			{
				// A ".0" placeholder is appended so the child's own FixupIdPath replaces it with
				// the child's id. For example, parent "2.7" and child Id 3 give "2.7.0", then
				// "2.7.3". The recursion then continues down the tree.
				e._IdPath = _IdPath + ".0";
				e.FixupIdPath();
			}
		}
		
		private void _ChildEntryPoints_Changed(object sender, EventArgs e)
		{
			this.OnChanged(e);
		}
		
		private void ObjectRemoved(TMBaseDocumentObject o)
		{
			if (o is TrustLevel && _TrustLevels.Contains(o))
			{
				_TrustLevels.Remove (o);
			}
		}
		
		private void OwningThreatModel_ObjectEvent(object sender, TMObjectEventArgs e)
		{
			// Only removals matter here. Every other model event is ignored.
			if (e.Action != TMObjectAction.ObjectRemoved) return;
			ObjectRemoved(e.ChangedObject);
		}
		
		// Returns the direct parent of the entry point with guid g, searching depth-first below
		// this node. Returns null when g is this node itself or is not found.
		public EntryPoint FindParentEntryPoint(System.Guid g)
		{
			EntryPoint		ep;
			
			foreach (EntryPoint e in _ChildEntryPoints)
			{
				if (e._Guid == g) return(this);
				if ((ep = e.FindParentEntryPoint(g)) != null)
				{
					return(ep);
				}
			}
			return(null);
		}
		
		// Searches only the descendants, never this entry point itself, and returns the first
		// match found depth-first.
		public EntryPoint FindChildEntryPoint(System.Guid g)
		{
			EntryPoint		ep;
			
			foreach (EntryPoint e in _ChildEntryPoints)
			{
				if (e._Guid == g) return(e);
				if ((ep = e.FindChildEntryPoint(g)) != null) return(ep);
			}
			return(null);
		}
	}
}
