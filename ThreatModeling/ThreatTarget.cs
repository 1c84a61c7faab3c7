/*
 * Models a protected resource that nests child resources, links to trust levels and turns itself
 * into database parameters. Each resource keeps a dotted IdPath built from its ancestors' ids:
 * setting Id rebuilds it down the subtree, and adding a child extends the parent's path. Trust
 * levels are saved as guids through TrustLevelGuids and turned back into objects by ResolveLinks.
 * RemoveHandler and the subscription to the owning model's ObjectEvent keep the links and guids in
 * step with removals, and changes in child resources raise this resource's Changed.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Serialization;

namespace ThreatModeling
{
	[TmDgTableName("Protected Resources")]
	[TmDgColumnOrder(new string[]{"ID", "Inactive"})]
	[XmlInclude(typeof(System.Guid))]
	[TmTreeViewInclude(NodeImageIndex.ProtectedResource, NodeType.Object, typeof(ThreatTarget))]
	/// <summary>
	/// A protected resource (asset): the same shape as EntryPoint, with child resources and
	/// trust levels.
	/// </summary>
	public class ThreatTarget : TMBaseDocumentObject
	{
		// Linked TrustLevel objects; TrustLevels is not serialized, so they are saved only as
		// guids.
		protected ChangeListenerArrayList	_TrustLevels = new ChangeListenerArrayList();
		// Guids read from XML and not yet resolved, plus the guids of linked levels gathered
		// whenever TrustLevelGuids is read.
		protected ArrayList					_TLGuids = new ArrayList();
		protected ChangeListenerArrayList	_ChildThreatTargets = new ChangeListenerArrayList();
		protected string					_Name = "";
		protected string					_Description = "";
		
		// Dotted ids from the top resource down, such as "2.7.4"; it is empty until Id is set or
		// the resource is added as a child.
		protected string					_IdPath = "";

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
				// Unlike CreateFromRow, which sets the field directly, this setter raises Changed.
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
				// Setting the id rebuilds this IdPath and, recursively, those of all child protected
				// resources.
				base.Id = value;
				FixupIdPath();
			}
		}

		[System.Xml.Serialization.XmlIgnore] 
		public string IdString 
		{
			get 
			{
				// The plain id of this resource alone, not the dotted IdPath; it is not written to
				// XML.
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
				// Stores only this path; child paths are rebuilt only through the Id setter.
				this._IdPath = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore()] 
		public override ThreatModel OwningThreatModel 
		{
			get { return(base.OwningThreatModel); }
			set 
			{
				// The handler moves from the old model to the new one, so removals in the old
				// model stop affecting this protected resource.
				if (OwningThreatModel != null)
				{
					OwningThreatModel.ObjectEvent -= new TMObjectEventHandler(OwningThreatModel_ObjectEvent);
				}
				base.OwningThreatModel = value;
				if (OwningThreatModel != null)
				{
					// Removing with a new delegate works because delegates with the same target
					// and method compare equal.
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
				// string.Copy throws ArgumentNullException on null, so Name and Description must
				// not be set to null.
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
				// Items are copied into the existing list instead of replacing it, so the
				// ObjectRemoved handler attached in the constructor stays on the list.
				_TrustLevels.Clear();
				foreach (object o in value) 
				{
					_TrustLevels.Add(o);
				}
			}
		}
		
		[System.Xml.Serialization.XmlArrayItem(typeof(ThreatTarget))]
		[TmTreeViewInclude(NodeImageIndex.Multi, NodeType.NodelessArray, typeof(ThreatTarget), "Child Protected Resources")]
		public IList ChildThreatTargets 
		{
			get 
			{
				return _ChildThreatTargets;
			}
			set 
			{
				// The same copy keeps the ObjectAdded and Changed handlers attached to the child
				// list.
				_ChildThreatTargets.Clear();
				foreach (object o in value) 
				{
					_ChildThreatTargets.Add(o);
				}
			}
		}

		[System.Xml.Serialization.XmlArrayItem(typeof(System.Guid))]
		public IList TrustLevelGuids 
		{
			get 
			{
				// Each linked level's guid is merged in without duplicates, so serialization
				// writes both linked levels and still-unresolved guids; the added guids stay in
				// the list after reading.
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

		public ThreatTarget()
		{
			rHandler = new ChangeListenerAddRemoveEventHandler(RemoveHandler);
			this._TrustLevels.ObjectRemoved += rHandler;
			// Each added child gets its IdPath from this resource's path.
			this._ChildThreatTargets.ObjectAdded += new ChangeListenerAddRemoveEventHandler(_ChildThreatTargets_ObjectAdded);
			this._ChildThreatTargets.Changed += new EventHandler(_ChildThreatTargets_Changed);
			// The child list is both subscribed to and given a Handler, so changes in children
			// bubble up as this protected resource's Changed.
			this._ChildThreatTargets.Handler = new EventHandler(_ChildThreatTargets_Changed);
		}

		/// <summary>
		/// Get this ThreatTarget state as a complete DB record.
		/// </summary>
		/// <returns>Array of SqlParameters</returns>
		public override SqlParameter[] GetAsAdd(System.Guid fk, System.Guid fk2)
		{
			ArrayList	ar = new ArrayList();
			
			// "@guid" carries the guid, and "@id" is an output UniqueIdentifier parameter; fk is
			// the owning model's key and fk2 is not used. Trust levels and child resources are not
			// part of these parameters.
			ar.Add(new SqlParameter("@guid", this._Guid));
			ar.Add(new SqlParameter("@name", this._Name));
			ar.Add(new SqlParameter("@description", this._Description));
			ar.Add(new SqlParameter("@threatmodel", fk));
			ar.Add(new SqlParameter("@myid", this._Id));
			ar.Add(new SqlParameter("@inactive", this._Inactive));
			ar.Add(base.CreateOutputParameter("@id", SqlDbType.UniqueIdentifier));
			return(ar.ToArray(typeof(SqlParameter)) as SqlParameter[]);
		}
		
		public static ThreatTarget CreateFromRow(System.Data.DataRow r)
		{
			ThreatTarget e = new ThreatTarget();
			// Fields are set directly, so no Changed is raised and IdPath stays empty. ToString
			// turns a DBNull Name or Description into an empty string, while the casts of ID, MyId
			// and Inactive throw on a DBNull or a wrongly typed column.
			e._Name = string.Copy(r["Name"].ToString());
			e._Description = string.Copy(r["Description"].ToString());
			e._Guid = (System.Guid)r["ID"];
			e._HasValidSqlId = true;
			e._Id = (int)r["MyId"];
			e._Inactive = (bool)r["Inactive"];
			return(e);
		}
		
		/// <summary>
		/// Get this ThreatTarget state as values to insert into a DB record.
		/// </summary>
		/// <returns>Array of SqlParameters</returns>
		public override SqlParameter[] GetAsUpdate(System.Guid fk, System.Guid fk2)
		{
			ArrayList	ar = new ArrayList();
			
			// Here "@id" carries the guid itself, and there is no output parameter.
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
			// With Recurse, child resources get new guids as well; linked trust levels keep
			// theirs.
			base.ResetGuid (Recurse);
			if (Recurse)
			{
				foreach (ThreatTarget e in _ChildThreatTargets)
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
			// For each model trust level, the first matching guid is linked once and dropped from
			// _TLGuids; the break right after Remove leaves the loop before the changed
			// ArrayList's enumerator would throw InvalidOperationException.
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
			// Children are resolved too, but their results do not affect the value returned here.
			foreach (ThreatTarget e in _ChildThreatTargets)
			{
				e.ResolveLinks(tm);
			}
			// True when every stored guid found a trust level; with guids A and B and only A in
			// the model, B stays and the result is false.
			return(_TLGuids.Count == 0);
		}
		
		public override TMBaseDocumentObject FindObject(System.Guid g)
		{
			TMBaseDocumentObject	o;

			if (g == _Guid) return(this);
			// The base helper searches the child resources; the result is null when nothing
			// matches.
			o = this.FindObject(_ChildThreatTargets, g);
			if (o != null) return(o);
			return(o);
		}
		
		protected void RemoveHandler(object sender, ChangeListenerArrayListEventArgs e)
		{
			System.Guid		g = System.Guid.Empty;
			ArrayList		idPath;
			
			// Only TrustLevel removals are handled; dropping the guid means TrustLevelGuids no
			// longer writes it.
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
		
		private void _ChildThreatTargets_ObjectAdded(object sender, ChangeListenerArrayListEventArgs e)
		{
			if (e.Tag is ThreatTarget)
			{
				ThreatTarget tt = e.Tag as ThreatTarget;
				// A parent path "3" and child Id 2 give "3.2"; a parent with an empty path gives
				// ".2".
				tt.IdPath = this.IdPath + "." + tt.Id.ToString();
			}
		}
		
		private void FixupIdPath()
		{
			// Only the last segment is replaced and the prefix is kept: "2.5" with Id 7 becomes
			// "2.7", and a path without a dot becomes just the id.
			int		idx = _IdPath.LastIndexOf(".");
			
			if (idx != -1)
			{
				_IdPath = _IdPath.Substring(0, idx+1) + _Id.ToString();
			}
			else
			{
				_IdPath = _Id.ToString();
			}
			foreach (ThreatTarget e in _ChildThreatTargets)
			{
				// Each child first gets the placeholder ".0", which its own call replaces with its
				// id: "2.7.0" becomes "2.7.4".
				e._IdPath = _IdPath + ".0";
				e.FixupIdPath();
			}
		}
		
		private void _ChildThreatTargets_Changed(object sender, EventArgs e)
		{
			// A change in any child resource is passed on as this resource's Changed.
			this.OnChanged(e);
		}
		
		private void ObjectRemoved(TMBaseDocumentObject o)
		{
			// When the model removes a trust level, this protected resource drops its reference to it.
			if (o is TrustLevel && _TrustLevels.Contains(o))
			{
				_TrustLevels.Remove (o);
			}
		}
		
		private void OwningThreatModel_ObjectEvent(object sender, TMObjectEventArgs e)
		{
			// Added and changed events are ignored; only removals are passed on.
			if (e.Action != TMObjectAction.ObjectRemoved) return;
			ObjectRemoved(e.ChangedObject);
		}
		
		public ThreatTarget FindParentThreatTarget(System.Guid g)
		{
			ThreatTarget		tt;
			
			// The search is depth-first; the result is null when g is this resource's own guid or
			// is absent from the subtree.
			foreach (ThreatTarget e in _ChildThreatTargets)
			{
				// This returns the direct parent of the matching protected resource, not the match
				// itself.
				if (e._Guid == g) return(this);
				if ((tt = e.FindParentThreatTarget(g)) != null)
				{
					return(tt);
				}
			}
			return(null);
		}
		
		public ThreatTarget FindChildThreatTarget(System.Guid g)
		{
			ThreatTarget		tt;
			
			// The search is depth-first and returns the first matching descendant; this resource
			// itself is never compared.
			foreach (ThreatTarget e in _ChildThreatTargets)
			{
				if (e._Guid == g) return(e);
				if ((tt = e.FindChildThreatTarget(g)) != null) return(tt);
			}
			return(null);
		}
	}
}
