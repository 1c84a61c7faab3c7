using System;

namespace ThreatModeling
{
	public enum eTMDropTargetModifier
	{
		None,
		Move,
		Copy
	};

	/// <summary>
	/// An object that tree items can be dragged onto.
	/// </summary>
	public interface ITMDropTarget
	{
		bool CanAccept(object o, eTMDropTargetModifier Modifier);
		bool PerformDrop(object o);
	}
}
