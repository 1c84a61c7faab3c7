/*
 * An ArrayList that reports each mutation it overrides through a TMObjectEventArgs on ObjectEvent
 * and through Changed, and, for single-item Add, Insert and Remove, also through ObjectAdded or
 * ObjectRemoved. Each override lets the base list do its work first and then raises its events.
 * OnChanged also sets a dirty flag, which DocumentChanged reports until SetUnchanged clears it.
 * When Handler is set, single-item additions subscribe it to an added TMBaseDocumentObject's
 * Changed event and single-item removals unsubscribe it, so the list's owner also hears edits made
 * inside its items.
 */
using System;
using System.Collections;

namespace ThreatModeling
{
    public class ChangeListenerArrayList : ArrayList
	{
		protected bool _DocumentChanged = false;

        /// <summary>
        /// Add and Insert subscribe this to each added TMBaseDocumentObject's Changed event, and
        /// Remove and RemoveAt unsubscribe it; items already in the list when it is assigned are
        /// never subscribed.
        /// </summary>
        public EventHandler Handler = null;

	    public ChangeListenerArrayList() {}

		public event TMObjectEventHandler ObjectEvent;
		
		protected virtual void OnObjectEvent ( TMObjectEventArgs e )
		{
            if (ObjectEvent != null)
            {
                ObjectEvent(this, e);
            }
		}



        public event EventHandler Changed;
        protected   virtual     void    OnChanged(EventArgs     e)
	    {
	        // The flag is set before subscribers run, so a handler that calls DocumentChanged
	        // already sees true.
	        _DocumentChanged = true;
            if (Changed != null)
            {
                Changed(this, e);
            }
	    }
	
		public bool DocumentChanged()
		{
			return _DocumentChanged;
		}

        public void SetUnchanged()
		{
			_DocumentChanged = false;
		}

	    public void SetChanged() {_DocumentChanged = true; }

		public event ChangeListenerAddRemoveEventHandler ObjectAdded;
		protected virtual void OnObjectAdded(ChangeListenerArrayListEventArgs e)
		{
            if (ObjectAdded != null)
            {
                ObjectAdded(this, e);
            }
		}

        public event ChangeListenerAddRemoveEventHandler ObjectRemoved;
		protected virtual void OnObjectRemoved(ChangeListenerArrayListEventArgs e)
		{
            if (ObjectRemoved != null)
            {
                ObjectRemoved(this, e);
            }
		}

		public override object this[int index]
		{
			get
			{
				return base[index];
			}
			set
			{
				base[index] = value;
				OnChanged(new EventArgs());
			}
		}

		public override int Add(object v)
		{
			int i = base.Add(v);
			
			// ChangedObject is the item only when it is a TMBaseDocumentObject and null otherwise;
			// PropertyValue always carries the raw item, so a plain object still reaches
			// listeners.
			OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectAdded,null,v is TMBaseDocumentObject?v as TMBaseDocumentObject:null,"",v));

			if ( v is TMBaseDocumentObject && Handler != null ) (v as TMBaseDocumentObject).Changed += Handler;
			OnChanged(new EventArgs());
			OnObjectAdded(new ChangeListenerArrayListEventArgs(v));
			return i;
		}

		public override void AddRange(ICollection c) 
		{
			
			base.AddRange(c);
			// Range operations report the whole collection as one value with no ChangedObject, and
			// subscribe Handler to none of the items.
			OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectAdded,null,null,"",c));
			OnChanged(new EventArgs());
			OnObjectAdded(new ChangeListenerArrayListEventArgs(c));
		}

		public override void Clear()
		{
			
			base.Clear();
			OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectRemoved,null,null,"",null));
			OnChanged(new EventArgs());

		}

		public override void Insert(int index, object v)
		{
			
			base.Insert(index, v);
			OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectAdded,null,v is TMBaseDocumentObject?v as TMBaseDocumentObject:null,"",v));
			if ( v is TMBaseDocumentObject && Handler != null ) (v as TMBaseDocumentObject).Changed += Handler;
			OnChanged(new EventArgs());
			OnObjectAdded(new ChangeListenerArrayListEventArgs(v));
		}

		public override void InsertRange(int index, ICollection c)
		{
			
			base.InsertRange(index, c);
			OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectAdded,null,null,"",c));
			OnChanged(new EventArgs());

		}

		public override void Remove(object obj)
		{
			
			base.Remove(obj);
			OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectRemoved,null,obj is TMBaseDocumentObject?obj as TMBaseDocumentObject:null,"",obj));
			if ( obj is TMBaseDocumentObject && Handler != null ) (obj as TMBaseDocumentObject).Changed -= Handler;
			OnChanged(new EventArgs());
			OnObjectRemoved(new ChangeListenerArrayListEventArgs(obj));
		}

		public override void RemoveAt(int index)
		{
			// Read before base.RemoveAt because afterwards the index names the following item, or
			// is out of range if this was the last one.
			object obj = this[index];
			OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectRemoved,null,obj is TMBaseDocumentObject?obj as TMBaseDocumentObject:null,"",obj));
			if ( obj is TMBaseDocumentObject && Handler != null ) (obj as TMBaseDocumentObject).Changed -= Handler;
			base.RemoveAt(index);
			OnChanged(new EventArgs());
		}

		public override void RemoveRange(int index, int count)
		{
			
			base.RemoveRange(index, count);
			OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectRemoved,null,null,"",null));
			OnChanged(new EventArgs());

		}

		public override void SetRange(int index, ICollection c)
		{
			
			base.SetRange(index, c);
			OnObjectEvent(new TMObjectEventArgs(TMObjectAction.ObjectAdded,null,null,"",null));
			OnChanged(new EventArgs());
        }
	}

    public class ChangeListenerArrayListEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the single added or removed item, or, for AddRange, the whole collection that was
        /// passed in.
        /// </summary>
        public object Tag;

        public ChangeListenerArrayListEventArgs(object Tag) { this.Tag = Tag; }
    }
}
