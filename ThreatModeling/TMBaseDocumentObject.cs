/*
 * TMBaseDocumentObject is the shared base for items stored in a threat model. It adds an integer
 * id, a SQL-id flag, a dirty flag, an inactive flag and the owning model to the guid from
 * TMBaseObject. Subclasses call OnChanged from their setters, which marks the object dirty and
 * raises Changed. They also supply the insert and update parameters through GetAsAdd and
 * GetAsUpdate. FindObject, ResolveLinks, ResetGuid and Clone give a common way to search the tree,
 * reconnect after loading, and duplicate objects.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Xml;


namespace ThreatModeling
{
	[Serializable()]
	public abstract class TMBaseDocumentObject : TMBaseObject
	{
		public TMBaseDocumentObject()
		{
		}
		
		protected int			_Id = 0;
		protected bool			_HasValidSqlId = false;
		protected bool			_DocumentChanged = false;
		protected bool			_Inactive = false;
		
		protected ThreatModel	_OwningThreatModel = null;
		
		public virtual bool HasValidSqlId
		{
			get
			{
				return(_HasValidSqlId);
			}
			set
			{
				// Changed is raised only when the value actually changes. Subclasses that override
				// this raise it on every set.
				bool	OldVal = _HasValidSqlId;
				
				_HasValidSqlId = value;
				if (OldVal != value)
				{
					OnChanged(new EventArgs());
				}
			}
		}
		
		public virtual int Id 
		{ 
			get
			{
				return(_Id);
			}
			set	
			{
				_Id = value;
				OnChanged(new EventArgs());
			}
		}
		
		[System.Xml.Serialization.XmlIgnore] 
		public virtual ThreatModel OwningThreatModel 
		{
			get { return(_OwningThreatModel); }
			set	{ _OwningThreatModel = value; }
		}
		
		[TmDgColumn("Inactive", 70, true)]
		public bool Inactive 
		{
			get { return _Inactive; }
			// Setting Inactive raises no Changed event and does not mark the object dirty.
			set	{ _Inactive = value; }
		}
		
		//The event instance containing the event  
		public event TMObjectEventHandler ObjectEvent
		{
			add 
			{
				lock(this) 
				{
					ObjectEventDelegate += value;
				}
			}
			remove 
			{
				lock(this) 
				{
					ObjectEventDelegate -= value;
				}
			}
		}
		
		//protected method to raise the Object Event  
		protected virtual void OnObjectEvent(TMObjectEventArgs e)
		{
			//if anybody is alteting to this happenning  
			if(ObjectEventDelegate != null)
				ObjectEventDelegate(this, e);
		}
		
		//The event instance containing the event  
		public event EventHandler Changed
		{
			add 
			{
				lock(this) 
				{
					EventDelegate += value;
				}
			}
			remove 
			{
				lock(this) 
				{
					EventDelegate -= value;
				}
			}
		}
		
		//protected method to raise the Object Event  
		protected virtual void OnChanged(EventArgs e)
		{
			// The dirty flag is set before listeners run, so a handler that calls DocumentChanged
			// already sees true.
			_DocumentChanged = true;
			//if anybody is alteting to this happenning  
			if(EventDelegate != null)
				EventDelegate(this, e);
		}

		public bool DocumentChanged()
		{
			return(_DocumentChanged);
		}
		
		/// <summary>
		/// Clears the dirty flag directly. No event is raised for this.
		/// </summary>
		public void SetUnchanged()
		{
			_DocumentChanged = false;
		}

		public void SetChanged()
		{
			_DocumentChanged = true;
		}
		
		/// <summary>
		/// The caller reads the parameter's Value after the command runs. Subclasses use it to get
		/// the row id back on insert.
		/// </summary>
		public SqlParameter CreateOutputParameter(string name, SqlDbType t)
		{
			SqlParameter p = new SqlParameter(name, t);
			p.Direction = ParameterDirection.Output;
			return(p);
		}
		
		public abstract SqlParameter[] GetAsAdd(System.Guid fk, System.Guid fk2);
		public abstract SqlParameter[] GetAsUpdate(System.Guid fk, System.Guid fk2);

		public virtual void ResetGuid(bool Recurse)
		{
			// The new guid no longer matches any stored row, so the SQL id is marked not valid.
			// Neither field change raises Changed, and the base class ignores Recurse.
			_Guid = System.Guid.NewGuid();
			_HasValidSqlId = false;
		}
		
		protected virtual TMBaseDocumentObject FindObject(System.Collections.ArrayList al, System.Guid g)
		{
			TMBaseDocumentObject	o2;
			
			// Each element is checked, then searched through its own FindObject, giving a
			// depth-first search. An element that is not a TMBaseDocumentObject makes the foreach
			// throw InvalidCastException.
			foreach (TMBaseDocumentObject o in al)
			{
				if (o.Guid == g) return(o);
				if ((o2 = o.FindObject(g)) != null)
				{
					return(o2);
				}
			}
			return(null);
		}
		
		public virtual TMBaseDocumentObject FindObject(System.Guid g)
		{
			if (_Guid == g) return(this);
			else return(null);
		}
		
		public virtual void RemovedObject(System.Guid g)
		{
		}
		
		public virtual void RemoveObject(object o, bool Recurse)
		{
		}
		
		/// <summary>
		/// Subclasses call this first so the owner is set before they resolve their own links.
		/// </summary>
		public virtual bool ResolveLinks(ThreatModel tm)
		{
			OwningThreatModel = tm;
			return(true);
		}
		
		public virtual TMBaseDocumentObject Clone()
		{
			TMBaseDocumentObject c;
			
			// MemberwiseClone is shallow. The copy shares lists, the owning model and the private
			// event delegates with the original, so existing listeners also receive the copy's
			// events. It then gets a new guid and an unset SQL id.
			c = (TMBaseDocumentObject)this.MemberwiseClone();
			c.ResetGuid(false);
			return(c);
		}
		
		//The event delegate, that will be used to hold all listeners.  
		private TMObjectEventHandler ObjectEventDelegate;
		//The event delegate, that will be used to hold all listeners.  
		private EventHandler EventDelegate;
	}
}
