/*
 * Delegate types for tree-object action events, change-listener list adds and removes, and object
 * changes.
 */
using System;

namespace ThreatModeling
{
	public delegate void TMObjectEventHandler(object sender, TMObjectEventArgs e);
	public delegate void ChangeListenerAddRemoveEventHandler(object sender, ChangeListenerArrayListEventArgs e);
	public delegate void ObjectChangedEventHandler(object sender, ObjectChangeEventArgs e);
}
