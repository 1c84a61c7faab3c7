/*
 * Kinds of action that a TMObjectEventArgs reports for a model object.
 */
using System;

namespace ThreatModeling
{
	public enum TMObjectAction
	{
		None,
		ObjectAdded,
		ObjectRemoved,
		ObjectChanged
	};
}
