/*
 * Immutable event data naming an object, one of its properties and the new value; all of it is
 * fixed by the public constructor, and the private one keeps outside code from creating an empty
 * instance.
 */
using System;

namespace ThreatModeling
{
    public class ObjectChangeEventArgs : EventArgs
	{
        private object _ChangedObject = null;
        private string _PropertyName = "";
        private object _PropertyValue = null;

		public object ChangedObject { get { return _ChangedObject; } }
        public String PropertyName { get { return _PropertyName; } }
        public object PropertyValue { get { return _PropertyValue; } }

		public ObjectChangeEventArgs(object ChangedObject, string PropertyName, object PropertyValue)
		{
			this._ChangedObject = ChangedObject;
			this._PropertyName = PropertyName;
			this._PropertyValue = PropertyValue;
		}

		private ObjectChangeEventArgs()
		{
		}

	}
}
