using System;

namespace ThreatModeling
{
	/// <summary>
	/// An object whose edits raise ObjectChanged and set Changed, so that they bubble up to the
	/// lists and objects that hold it.
	/// </summary>
	public interface ITMChangeableObject
	{
		event ObjectChangedEventHandler ObjectChanged;
		bool Changed { get; set; }
		void RecursiveUnchanged();
	}
}
