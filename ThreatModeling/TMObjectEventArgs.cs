/*
 * Event data describing an action on a threat-model object, filled in partly by whichever
 * constructor is used, plus a chain of the objects the event passed through while being relayed
 * upward. Relays call Push before re-raising, so the same instance travels from its source to the
 * outermost listener.
 */
using System;
using System.Collections;
namespace ThreatModeling
{
    public class TMObjectEventArgs : EventArgs
    {
        /// <summary>
        /// Created empty for every instance, so a Count of 0 means no relay has pushed anything
        /// yet; ThreatTree relies on this to recognise events raised directly by its child list.
        /// </summary>
        private IList _ObjectChain = new ArrayList();

        private ThreatModel _ThreatModel = null;
        private TMBaseDocumentObject _ChangedObject = null;
        private string _PropertyName = "";
        private object _PropertyValue = null;
        private IList _ChangedList = null;

        private TMObjectAction _Action = TMObjectAction.None;

        /// <summary>
        /// Inserts at the front, so pushes by A and then B leave the chain as [B, A], with the
        /// outermost relay first.
        /// </summary>
        public void Push(object o) { _ObjectChain.Insert(0, o); }
        public IList ObjectChain { get { return _ObjectChain; } }
        public ThreatModel ThreatModel { get { return _ThreatModel; } set { _ThreatModel = value; } }
        public TMBaseDocumentObject ChangedObject { get { return _ChangedObject; } set { _ChangedObject = value; } }
        public String PropertyName { get { return _PropertyName; } set { _PropertyName = value; } }
        public object PropertyValue { get { return _PropertyValue; } set { _PropertyValue = value; } }
        public IList ChangedList { get { return _ChangedList; } set { _ChangedList = value; } }
        public TMObjectAction Action { get { return _Action; } set { _Action = value; } }

        /// <summary>
        /// Fields that a constructor does not take keep their defaults: a null model, object and
        /// list, an empty PropertyName, a null value, and TMObjectAction.None.
        /// </summary>
        public TMObjectEventArgs(TMObjectAction Action, ThreatModel ThreatModel, TMBaseDocumentObject ChangedObject, string PropertyName, object PropertyValue)
        {
            this._Action = Action;
            this._ThreatModel = ThreatModel;
            this._ChangedObject = ChangedObject;
            this._PropertyName = PropertyName;
            this._PropertyValue = PropertyValue;
        }

        public TMObjectEventArgs(TMObjectAction Action, TMBaseDocumentObject ChangedObject, IList ChangedList)
        {
            this._Action = Action;
            this._ChangedObject = ChangedObject;
            this._ChangedList = ChangedList;
        }

        public TMObjectEventArgs(TMObjectAction Action, TMBaseDocumentObject ChangedObject, string PropertyName, object PropertyValue)
        {
            this._Action = Action;
            this._ChangedObject = ChangedObject;
            this._PropertyName = PropertyName;
            this._PropertyValue = PropertyValue;
        }

        public TMObjectEventArgs(TMObjectAction Action, ThreatModel ThreatModel, TMBaseDocumentObject ChangedObject, IList ChangedList)
        {
            this._Action = Action;
            this._ThreatModel = ThreatModel;
            this._ChangedObject = ChangedObject;
            this._ChangedList = ChangedList;
            // Setting	PropertyName, PropertyValue is optional
        }

        public TMObjectEventArgs(TMObjectAction Action)
        {
            this._Action = Action;
        }

        private TMObjectEventArgs() { }
    }
}
