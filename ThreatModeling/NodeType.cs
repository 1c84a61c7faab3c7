using System;

namespace ThreatModeling
{
	/// <summary>
	/// How a [TmTreeViewInclude] member shows in the tree. The object model writes Object and
	/// Array; the tree code reads the same values as Property and ListGroup.
	/// </summary>
	public enum NodeType
	{
		Object,
		Link,
		Array,
		NodelessArray,
		SimpleProperty,
		Passthrough,
		ListGroup		= Array,
		Property		= Object
	};
}
