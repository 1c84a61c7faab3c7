/*
 * Small holder types for tree nodes: a link to a document object, empty group and array marker
 * classes, and a list paired with its element type.
 */
namespace TMGui
{
	using System;
	using System.Collections;

	using ThreatModeling;


	public class TreeLink
	{
		public TMBaseDocumentObject LinkedObject;
		public TreeLink(TMBaseDocumentObject LinkedObject)
		{
			this.LinkedObject = LinkedObject;
		}
	}//END CLASS DEFINITION TreeLink


	public class TreeGroup 
	{
		public TreeGroup(){}
	}// END class TreeGroup


	public class TreeArray
	{
		public TreeArray(){}
	}// END class TreeArray


	public class TypeAndArray 
	{
		public IList Array;
		public Type ObjectType;
		/// <summary>
		/// Private, so every instance is built with a list and a type.
		/// </summary>
		private TypeAndArray(){}
		public TypeAndArray(IList Array, Type Type)
		{
			this.Array = Array;
			ObjectType = Type;
		}
	}
}
