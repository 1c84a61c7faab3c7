/*
 * Keeps a WinForms TreeView in step with a threat-model object graph by reflection, and adds a
 * data grid that reports Tab past its last cell and Escape while editing. UpdateTree owns the root
 * node and hands off to UpdateNodeObject. That method refreshes a node's text, tag and icon, then
 * reads each public property marked with TmTreeViewIncludeAttribute and, by the attribute's node
 * type, reuses or creates child, group or list nodes and recurses. UpdateNodelessArray reconciles
 * collections. Existing nodes are matched by tag or text rather than rebuilt, so repeated calls
 * edit the tree in place, and reflection results are cached in static tables shared by all calls.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Principal;
using System.Security.Cryptography;

using Microsoft.Win32;


using GraphLayout;

using ThreatModeling;

namespace TMGui
	{
	/// <summary>
	/// Data grid that, while Editing is true, raises AddNewItem on Tab from the very last cell and
	/// StopEditing on Escape, then lets the base grid handle the key as usual.
	/// </summary>
	class TMDataGrid: DataGrid
		{
		protected bool _Editing = false;

		public bool Editing
			{
			get{return _Editing;}
			set{_Editing = value;}
			}

		/// <summary>
		/// Raised before the base grid handles the Tab, so a handler that appends a row runs before
		/// the grid moves the current cell.
		/// </summary>
		public event EventHandler AddNewItem;
		protected virtual void OnNewItem(EventArgs e)
			{
			if(AddNewItem!=null)
				AddNewItem(this, e);
			}
		public event EventHandler StopEditing;
		protected virtual void OnStopEditing(EventArgs e)
			{
			if(StopEditing!=null)
				StopEditing(this, e);
			}

		/// <summary>
		/// Outside editing mode, and for any key other than Tab or Escape, this only defers to the
		/// base grid.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
			{
			if(Editing)
				{
				if(keyData == Keys.Tab)
					{
					// Needs DataSource to be an IList and a first table style to exist. With 3
					// rows and 4 column styles, AddNewItem fires only at row 2, column 3.
					if( this.CurrentCell.RowNumber == ((this.DataSource as IList).Count-1))
						{
						if(this.CurrentCell.ColumnNumber == (this.TableStyles[0] as DataGridTableStyle).GridColumnStyles.Count-1)
							OnNewItem(new EventArgs());
						}
					return base.ProcessDialogKey(keyData);
					}
				if(keyData == Keys.Escape)
					{
					OnStopEditing(new EventArgs());
					return base.ProcessDialogKey(keyData);
					}
				}
			return base.ProcessDialogKey(keyData);
			}
		}

	/// <summary>
	/// Static helpers that build and refresh tree nodes from objects by reading
	/// TmTreeViewIncludeAttribute on their types and properties.
	/// </summary>
	class GuiLink
		{
		/// <summary>
		/// Shared by both GetTreeViewAttribute overloads: keys are either "DeclaringType::Property"
		/// or a type's full name. A miss is stored as a null value, and Contains checks the key, so
		/// reflection runs once per key.
		/// </summary>
		private static Hashtable _CustomAttributes = new Hashtable();
		private static Hashtable _PropertyInfos = new Hashtable();

		private static string GetNameString(System.Reflection.PropertyInfo pInfo)
			{
			return pInfo.DeclaringType.FullName.ToString() + "::" + pInfo.Name;
			}
		/// <summary>
		/// Property arrays are cached by type full name, so later lookups skip reflection.
		/// </summary>
		private static System.Reflection.PropertyInfo[] GetPropertyInfo(Type t)
			{
			if(_PropertyInfos.Contains(t.FullName))
				return (System.Reflection.PropertyInfo[])_PropertyInfos[t.FullName];
			System.Reflection.PropertyInfo[] pi = t.GetProperties();
			_PropertyInfos.Add(t.FullName, pi);
			return pi;
			}
		public static TmTreeViewIncludeAttribute GetTreeViewAttribute(System.Reflection.PropertyInfo pInfo)
			{
			string s = GetNameString(pInfo);
			if(_CustomAttributes.Contains(s))
				{
				return (TmTreeViewIncludeAttribute)_CustomAttributes[s];
				}
			// The attribute type must match exactly; a subclass of TmTreeViewIncludeAttribute is
			// not recognised.
			foreach(Attribute a in Attribute.GetCustomAttributes(pInfo))
				{
				if(a.GetType() == typeof(TmTreeViewIncludeAttribute))
					{
					TmTreeViewIncludeAttribute t = (TmTreeViewIncludeAttribute)a;
					_CustomAttributes.Add(s, t);
					return t;
					}
				}
			_CustomAttributes.Add(s, null);
			return null;
			}

		public static TmTreeViewIncludeAttribute GetTreeViewAttribute(object o)
			{
			Type t = o.GetType();
			string s = t.FullName;
			if(_CustomAttributes.Contains(s))
				{
				return (TmTreeViewIncludeAttribute)_CustomAttributes[s];
				}
			foreach(Attribute a in Attribute.GetCustomAttributes(t))
				{
				if(a.GetType() == typeof(TmTreeViewIncludeAttribute))
					{
					TmTreeViewIncludeAttribute ta = (TmTreeViewIncludeAttribute)a;
					_CustomAttributes.Add(s, ta);
					return ta;
					}
				}
			_CustomAttributes.Add(s, null);
			return null;
			}
		/// <summary>
		/// Passes an empty leaf list, so no type stops the recursion.
		/// </summary>
		public static void UpdateTree(TreeView tv, TMBaseObject root, bool clear, bool HideInactive)
			{
			UpdateTree(tv, root, clear, new ArrayList(), HideInactive);
			}
		public static void UpdateTree(TreeView tv, TMBaseObject root, bool clear, ArrayList LeafTypes, bool HideInactive)
			{
			// BeginUpdate suspends redrawing until the EndUpdate in finally, which runs even if
			// reflection or a display-name call throws.
			tv.BeginUpdate();
			try
				{
				if(clear == true)
					tv.Nodes.Clear();
				if(root != null)
					{
					// Only the first top-level node is used; if it shows a different root the
					// whole tree is rebuilt.
					if(tv.Nodes.Count > 0 && tv.Nodes[0].Tag != root)
						tv.Nodes.Clear();
					TreeNode tn;
					if(tv.Nodes.Count>0)
						tn = tv.Nodes[0];
					else
						{
						tn = new TreeNode();
						tv.Nodes.Add(tn);
						}
					// The root node gets full processing, including its own text, tag and icon.
					UpdateNodeObject(tn, root, LeafTypes, HideInactive);
					tn.Expand();
					}
				}
			finally
				{
				tv.EndUpdate();
				}
			}

		/// <summary>
		/// Reconciles the children of tn with the list in t. Nodes whose tag is exactly
		/// t.ObjectType and that are hidden or no longer listed are removed; each visible item then
		/// gets a node, reused if one is already tagged with it, else appended. For list [A, B] and
		/// child nodes tagged [A, C], C is removed, A is reused and B is added. Nodes tagged with
		/// other types are left alone.
		/// </summary>
		public static void UpdateNodelessArray(TreeNode tn, TypeAndArray t, ArrayList LeafTypes, bool HideInactive)
			{
			ArrayList thingsToDelete = new ArrayList(); // nodes in the tree that are no longer in the object data
			TreeNode newNode = null;
			// Removals are collected first because a node collection cannot change while it is
			// enumerated.
			foreach(TreeNode node in tn.Nodes)
				{
				if(node.Tag.GetType() == t.ObjectType)
					{
					bool found = false;
					TMBaseDocumentObject dobj;
					dobj = node.Tag as TMBaseDocumentObject;
					// With HideInactive set, an inactive item is never marked found, so its node
					// is removed even if the list still holds it.
					if(HideInactive == false ||  dobj == null || dobj.Inactive == false)
						{
						foreach(object o in t.Array)
							{
							if(node.Tag == o)
								{
								found = true;
								}
							}
						}
					if(found == false)
						thingsToDelete.Add(node);
					}
				}
			foreach(TreeNode node in thingsToDelete)
				{
				tn.Nodes.Remove(node);
				}

			foreach(object o in t.Array)
				{
				TMBaseDocumentObject d;
				d = o as TMBaseDocumentObject;
				if(HideInactive == false || d == null || d.Inactive == false)
					{
					bool found = false;
					// Matching is by reference; if several nodes carry the same tag, the last one
					// is reused.
					foreach(TreeNode node in tn.Nodes)
						{
						if(node.Tag == o)
							{
							newNode = node;
							found = true;
							}
						}
					if(found == false)
						{
						newNode = new TreeNode();
						tn.Nodes.Add(newNode);
						}
					UpdateNodeObject(newNode, o, LeafTypes, HideInactive);
					}
				}
			}

		public static void UpdateNodeObject(TreeNode tn, object root, ArrayList LeafTypes, bool HideInactive)
			{
			UpdateNodeObject(tn, root, LeafTypes, true, HideInactive);
			}

		/// <summary>
		/// Refreshes only this node's text, tag and icon, with no children; null arguments make it
		/// a no-op. Each value is written only when it differs from the current one.
		/// </summary>
		public static void UpdateNodeObject(TreeNode tn, object root)
			{
			TmTreeViewIncludeAttribute tviAttr = null;
			if(tn == null || root == null) return;
			string newText = (root as TMBaseObject).GetSingleLineDisplayName(64);
			if(tn.Text != newText)
				tn.Text = newText;
			if(tn.Tag != root) tn.Tag = root;

			tviAttr = GetTreeViewAttribute(root);
			if(tviAttr != null)
				{
				
				int newImageIndex = (int)tviAttr.GetObjectIndex(root as TMBaseObject);
				if(tn.ImageIndex != newImageIndex)
					tn.ImageIndex = newImageIndex;
				if(tn.SelectedImageIndex != newImageIndex)
					tn.SelectedImageIndex = newImageIndex;
				}
			}

		/// <summary>
		/// UpdateNode false keeps this node's own text, tag and icon, so a property's contents can
		/// be merged into an existing node.
		/// </summary>
		public static void UpdateNodeObject(TreeNode tn, object root, ArrayList LeafTypes, bool UpdateNode, bool HideInactive)
			{
			TmTreeViewIncludeAttribute tviAttr = null;

			if(UpdateNode)
				{
				string newText = (root as TMBaseObject).GetSingleLineDisplayName(64);
				if(tn.Text != newText)
					tn.Text = newText;
				if(tn.Tag != root) tn.Tag = root;

				tviAttr = GetTreeViewAttribute(root);
				if(tviAttr != null)
					{
					
					int newImageIndex = (int)tviAttr.GetObjectIndex(root as TMBaseObject);
					if(tn.ImageIndex != newImageIndex)
						tn.ImageIndex = newImageIndex;
					if(tn.SelectedImageIndex != newImageIndex)
						tn.SelectedImageIndex = newImageIndex;
					}
				}
			Type t = root.GetType();
			// Types in LeafTypes show as a node but their properties are never expanded.
			if(LeafTypes.Contains(t))
				return;
			System.Reflection.PropertyInfo[] pis = GetPropertyInfo(t);
			foreach(System.Reflection.PropertyInfo pi in pis)
				{
				tviAttr = GetTreeViewAttribute(pi);
				if(tviAttr != null)
					{
					bool found = false;
					TreeNode userNode = null;
					TreeNode groupNode = null;
					object o = null;
					TypeAndArray ta = null;
					// Properties without the attribute are skipped, and unknown node types do
					// nothing.
					switch(tviAttr.IncludeNodeType)
						{
						case NodeType.ListGroup:
							// With a Group, the list node sits under a group node found by its
							// text or created and tagged with a TreeGroup; without one it sits
							// directly under tn.
							if(tviAttr.Group != null)
								{
								found = false;
								foreach(TreeNode childNode in tn.Nodes)
									{
									if(childNode.Text == tviAttr.Group)
										{
										found = true;
										groupNode = childNode;
										break;
										}
									}
								if(found == false)
									{
									groupNode = new TreeNode();
									groupNode.Text = tviAttr.Group;
									groupNode.Tag = new TreeGroup();
									groupNode.ImageIndex = (int)NodeImageIndex.Multi;
									groupNode.SelectedImageIndex = (int)NodeImageIndex.Multi;
									tn.Nodes.Add(groupNode);
									}
								}
							else
								groupNode = tn;
							found = false;
							foreach(TreeNode childNode in groupNode.Nodes)
								{
								if(childNode.Text == tviAttr.ListName)
									{
									found = true;
									userNode = childNode;
									ta = userNode.Tag as TypeAndArray;
									break;
									}
								}
							// A list node is found by its text, and an existing one keeps the
							// TypeAndArray it was created with; only a new node reads the
							// property's list.
							if(found == false)
								{
								userNode = new TreeNode();
								userNode.Text = tviAttr.ListName;
								ta = new TypeAndArray((IList)pi.GetValue(root, null), tviAttr.ObjectType);
								userNode.Tag = ta;
								userNode.ImageIndex = (int)NodeImageIndex.Multi;
								userNode.SelectedImageIndex = (int)NodeImageIndex.Multi;
								groupNode.Nodes.Add(userNode);
								}
							UpdateNodelessArray(userNode, ta, LeafTypes, HideInactive);
							break;
						// List items become direct children of tn, with no list or group node
						// between.
						case NodeType.NodelessArray:
							UpdateNodelessArray(tn, new TypeAndArray((IList)pi.GetValue(root, null), tviAttr.ObjectType), LeafTypes, HideInactive);
							break;
						// Keeps at most one child for the property's value: the first child whose
						// tag fits the property type is reused, or removed if the value is null or
						// a hidden inactive object.
						case NodeType.SimpleProperty:
							o = pi.GetValue(root, null);
							foreach(TreeNode childNode in tn.Nodes)
								{
								// A child node is matched to this property when its Tag is an
								// instance of the declared property type, subclasses included.
								if(pi.PropertyType.IsInstanceOfType(childNode.Tag))
									{
									TMBaseDocumentObject d;
									d = o as TMBaseDocumentObject;
									if(HideInactive && d != null && d.Inactive)
										{
										tn.Nodes.Remove(childNode);
										break;
										}
									if(pi.GetValue(root, null) == null)
										{
										tn.Nodes.Remove(childNode);
										break;
										}
									userNode = childNode;
									found = true;
									break;
									}
								}
							// Nothing is added for a null or hidden value, and a removed child is
							// not replaced.
							TMBaseDocumentObject d2;
							d2 = o as TMBaseDocumentObject;
							if(HideInactive && d2 != null && d2.Inactive)
								{
								break;
								}
							if(pi.GetValue(root, null) == null) break;
							if(found == false)
								{
								userNode = new TreeNode();
								tn.Nodes.Add(userNode);
								}
							o = pi.GetValue(root, null);
							UpdateNodeObject(userNode, o, LeafTypes, HideInactive);
							break;
						// The property's value is merged into this same node without renaming it;
						// the fourth argument is UpdateNode, passed here as false.
						case NodeType.Passthrough:
							if ((o = pi.GetValue(root, null)) == null) break;
							// UpdateNode is false, so this node keeps its own text, tag and icon,
							// and HideInactive is passed on to the value's subtree.
							UpdateNodeObject(tn, o, LeafTypes, false, HideInactive);
							break;
						// Same as SimpleProperty, except the loop does not stop at a match, so the
						// last child whose tag fits the property type is reused.
						case NodeType.Property:
							o = pi.GetValue(root, null);
							foreach(TreeNode childNode in tn.Nodes)
								{
								if(pi.PropertyType.IsInstanceOfType(childNode.Tag))
									{
									TMBaseDocumentObject d;
									d = o as TMBaseDocumentObject;
									if(HideInactive && d != null && d.Inactive)
										{
										tn.Nodes.Remove(childNode);
										break;
										}
									if(pi.GetValue(root, null) == null)
										{
										tn.Nodes.Remove(childNode);
										break;
										}
									userNode = childNode;
									found = true;
									}
								}
							TMBaseDocumentObject d3;
							d3 = o as TMBaseDocumentObject;
							// A node is created only for a visible, non-null value; an existing
							// node is then refreshed and expanded recursively.
							if(HideInactive == false || d3 == null || d3.Inactive == false)
								{
								if(found == false && pi.GetValue(root, null) != null)
									{
									userNode = new TreeNode();
									tn.Nodes.Add(userNode);
									}
								if((o = pi.GetValue(root, null)) != null)
									UpdateNodeObject(userNode, o, LeafTypes, HideInactive);
								}
							break;
						default:
							break;
						}
					}
				}
			}

		}
	}
