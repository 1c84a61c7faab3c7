/*
 * Models one node in a tree of feature areas, holding child feature areas and threat models and
 * mapping itself to database rows and SQL parameter arrays. Each property setter stores its value
 * and then calls OnObjectChanged, which marks the object dirty and raises ObjectChanged. Both
 * child lists are wired so that list-level changes, and edits to changeable items inside them, are
 * re-raised here. A change deep in the tree therefore bubbles up through each ancestor, while
 * RecursiveUnchanged walks the same tree to clear the flags.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

namespace ThreatModeling.Info
{
   [TmTreeViewInclude(NodeImageIndex.Feature, NodeType.Object, typeof(FeatureArea))]
	public class FeatureArea : TMBaseDocumentObject, ITMChangeableObject
   {
      protected string _Name = null;
      protected string _Description = null;
      /// <summary>
      /// Starts as a fresh random GUID rather than Guid.Empty; only the ParentGuid setter and Copy
      /// replace it, and neither parameter builder sends it.
      /// </summary>
      protected Guid _ParentGuid = Guid.NewGuid();
      protected string _Product = null;
      /// <summary>
      /// Both lists share the add and remove handlers below, but each has its own Changed handler,
      /// so the raised event names the list that changed.
      /// </summary>
      protected ChangeListenerArrayList _ChildFeatures = new ChangeListenerArrayList();
      protected ChangeListenerArrayList _ThreatModels = new ChangeListenerArrayList();
      protected bool _ProductRoot = false;
      private bool _Changed = false;

		public FeatureArea(string Name, string Description)
		{
			_Name = Name;
         _Description = Description;
         // The same six subscriptions are made in both constructors; without them, adds, removals
         // and edits inside the lists would not mark this area changed.
         _ChildFeatures.Changed += new EventHandler(_ChildFeatures_Changed);
         _ChildFeatures.ObjectAdded += new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectAdded);
         _ChildFeatures.ObjectRemoved += new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectRemoved);
         _ThreatModels.Changed += new EventHandler(_ThreatModels_Changed);
         _ThreatModels.ObjectAdded += new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectAdded);
         _ThreatModels.ObjectRemoved += new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectRemoved);
		}

      public FeatureArea()
      {
         _ChildFeatures.Changed += new EventHandler(_ChildFeatures_Changed);
         _ChildFeatures.ObjectAdded += new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectAdded);
         _ChildFeatures.ObjectRemoved += new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectRemoved);
         _ThreatModels.Changed += new EventHandler(_ThreatModels_Changed);
         _ThreatModels.ObjectAdded += new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectAdded);
         _ThreatModels.ObjectRemoved += new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectRemoved);
      }

      ~FeatureArea()
      {
         _ChildFeatures.Changed -= new EventHandler(_ChildFeatures_Changed);
         _ChildFeatures.ObjectAdded -= new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectAdded);
         _ChildFeatures.ObjectRemoved -= new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectRemoved);
         _ThreatModels.Changed -= new EventHandler(_ThreatModels_Changed);
         _ThreatModels.ObjectAdded -= new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectAdded);
         _ThreatModels.ObjectRemoved -= new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectRemoved);
      }


      [XmlArrayItem(typeof(FeatureArea))]
      [TmTreeViewInclude(NodeImageIndex.Feature, NodeType.NodelessArray, typeof(FeatureArea))]
      public ArrayList ChildFeatures { get { return _ChildFeatures; } }
      [XmlArrayItem(typeof(ThreatModel))]
      [TmTreeViewInclude(NodeImageIndex.ThreatModel, NodeType.NodelessArray, typeof(ThreatModel))]
      public ArrayList ThreatModels { get { return _ThreatModels; } }
      /// <summary>
      /// Typed snapshot for callers; ArrayList.ToArray throws InvalidCastException if any item is
      /// not a FeatureArea. Ignored by XML serialization so the children are written only once,
      /// through ChildFeatures.
      /// </summary>
      [XmlIgnore]
      public FeatureArea[] AChildFeatures { get { return (FeatureArea[])_ChildFeatures.ToArray(typeof(FeatureArea)); } }
      [XmlIgnore]
      public ThreatModel[] AThreatModels { get { return (ThreatModel[])_ThreatModels.ToArray(typeof(ThreatModel)); } }
      public override bool HasValidSqlId
      {
         get { return _HasValidSqlId; }
         set { _HasValidSqlId = value; OnObjectChanged(new ObjectChangeEventArgs(this, "HasValidSqlId", _HasValidSqlId)); }
      }
      public override Guid Guid
      {
         get { return base.Guid; }
         set { base.Guid = value; OnObjectChanged(new ObjectChangeEventArgs(this, "Guid", base.Guid)); }
      }
      public Guid ParentGuid
      {
         get { return _ParentGuid; }
         set { _ParentGuid = value; OnObjectChanged(new ObjectChangeEventArgs(this, "ParentGuid", _ParentGuid)); }
      }
      public string Name
      {
         get { return _Name; }
         set { _Name = value; OnObjectChanged(new ObjectChangeEventArgs(this, "Name", _Name)); }
      }
      public string Description
      {
         get { return _Description; }
         set { _Description = value; OnObjectChanged(new ObjectChangeEventArgs(this, "Description", _Description)); }
      }
      public string Product
      {
         get { return _Product; }
         set { _Product = value; OnObjectChanged(new ObjectChangeEventArgs(this, "Product", _Product)); }
      }

      public override int Id
      {
         get { return base.Id; }
         set { base.Id = value; OnObjectChanged(new ObjectChangeEventArgs(this, "Id", base.Id)); }
      }

      public bool RootFeature
      {
         get { return _ProductRoot; }
         set { _ProductRoot = value; OnObjectChanged(new ObjectChangeEventArgs(this, "RootFeature", _ProductRoot)); }
      }

      /// <summary>
      /// Overwrites the scalar fields by direct casts, so a DBNull in Name, Description, Product,
      /// ID or IsRoot throws. ParentGuid, HasValidSqlId and both lists are left as they were, and
      /// no change event is raised.
      /// </summary>
      public void FillFromRow(DataRow dr)
      {
         _Name = string.Copy((string)dr["Name"]);        
         _Description = string.Copy((string)dr["Description"]);
         _Guid = (Guid)dr["ID"];
         _Product = string.Copy((string)dr["Product"]);
         _ProductRoot = (bool)dr["IsRoot"];
      }

      /// <summary>
      /// Copies the scalar fields, including both GUIDs, but not the child lists; string.Copy
      /// throws if the source's Name, Description or Product is null.
      /// </summary>
      public void Copy(FeatureArea fa)
      {
         _Name = string.Copy(fa._Name);        
         _Description = string.Copy(fa._Description);
         _Guid = fa._Guid;
         _ParentGuid = fa._ParentGuid;
         _Product = string.Copy(fa._Product);
         _ProductRoot = fa._ProductRoot;
      }

      public void AddChildFeatureArea(FeatureArea feature)
      {
         _ChildFeatures.Add(feature);
      }

      public void RemoveChildFeatureArea(FeatureArea feature)
      {
         _ChildFeatures.Remove(feature);
      }

      public void AddThreatModel(ThreatModel model)
      {
         _ThreatModels.Add(model);
      }

      public void RemoveThreatModel(ThreatModel model)
      {
         _ThreatModels.Remove(model);
      }


      public override SqlParameter[] GetAsAdd(Guid fk, Guid fk2)
      {
         SqlParameter[] ra = new SqlParameter[6];
         ra[0] = new SqlParameter("@guid", _Guid);
         ra[1] = new SqlParameter("@name", _Name);
         ra[2] = new SqlParameter("@description", _Description);
         ra[3] = new SqlParameter("@product", _Product);
         ra[4] = new SqlParameter("@isroot", _ProductRoot);
         ra[5] = CreateOutputParameter("@id", SqlDbType.UniqueIdentifier);
         return ra;
      }

      /// <summary>
      /// Uses ToString for the text columns, so a DBNull becomes an empty string, and marks the id
      /// as valid because the data came from the database. Fields are set directly, so the new
      /// object starts with its dirty flag clear.
      /// </summary>
      public static FeatureArea CreateFromRow(DataRow r)
      {
         FeatureArea fa = new FeatureArea();
         fa._Name = string.Copy(r["Name"].ToString());
         fa._Description = string.Copy(r["Description"].ToString());
         fa._Product = string.Copy(r["Product"].ToString());
         fa._Guid = (Guid)r["ID"];
         fa._HasValidSqlId = true;
         fa._ProductRoot = (bool)r["IsRoot"];
         return fa;
      }

      public override SqlParameter[] GetAsUpdate(Guid fk, Guid fk2)
      {
         SqlParameter[] ra = new SqlParameter[5];
         ra[0] = new SqlParameter("@id", _Guid);
         ra[1] = new SqlParameter("@name", _Name);
         ra[2] = new SqlParameter("@description", _Description);
         ra[3] = new SqlParameter("@isroot", _ProductRoot);
         ra[4] = new SqlParameter("@product", _Product);
         return ra;
      }

      /// <summary>
      /// Truncates the name to maxlen characters, e.g. "Networking" with maxlen 4 gives "Netw"; a
      /// null name or a negative maxlen makes it throw.
      /// </summary>
      public override string GetSingleLineDisplayName(int maxlen)
      {
         string s = string.Copy(_Name);
         if(s.Length>maxlen) s = s.Substring(0,maxlen);
         return s;
      }

      /// <summary>
      /// A feature area has no links to resolve, so this always reports success.
      /// </summary>
      public override bool ResolveLinks(ThreatModel tm)
      {
         return true;
      }

      public event ObjectChangedEventHandler ObjectChanged;
      bool ITMChangeableObject.Changed { get { return _Changed; } set { _Changed = value; } }

      /// <summary>
      /// Sets the flag before raising the event so handlers already see the object as changed.
      /// </summary>
      protected void OnObjectChanged(ObjectChangeEventArgs e)
      {
         _Changed = true;
         if (ObjectChanged != null) ObjectChanged(this, e);
      }

      /// <summary>
      /// Clears this flag and then every descendant's; each item in both lists must implement
      /// ITMChangeableObject or the foreach cast throws.
      /// </summary>
      public void RecursiveUnchanged()
      { 
         _Changed = false;
         foreach (ITMChangeableObject cmo in _ChildFeatures) cmo.RecursiveUnchanged();
         foreach (ITMChangeableObject cmo in _ThreatModels) cmo.RecursiveUnchanged();
      }

      private void _ChildFeatures_Changed(object sender, EventArgs e) { OnObjectChanged(new ObjectChangeEventArgs(this, "ChildFeatures", _ChildFeatures)); }
      private void _ThreatModels_Changed(object sender, EventArgs e) { OnObjectChanged(new ObjectChangeEventArgs(this, "ThreatModels", _ThreatModels)); }

      /// <summary>
      /// Shared by both lists: when the added tag is a changeable object, its ObjectChanged is
      /// hooked to co_ObjectChanged.
      /// </summary>
      private void ArrayList_ObjectAdded(object sender, ChangeListenerArrayListEventArgs e)
      {
         if (e.Tag is ITMChangeableObject)
         {
            ITMChangeableObject co = e.Tag as ITMChangeableObject;
            co.ObjectChanged += new ObjectChangedEventHandler(co_ObjectChanged);
         }
      }
      /// <summary>
      /// Removing a newly created delegate works because delegates with the same target and method
      /// compare equal, so the hook added on insert is taken off.
      /// </summary>
      private void ArrayList_ObjectRemoved(object sender, ChangeListenerArrayListEventArgs e)
      {
         if (e.Tag is ITMChangeableObject)
         {
            ITMChangeableObject co = e.Tag as ITMChangeableObject;
            co.ObjectChanged -= new ObjectChangedEventHandler(co_ObjectChanged);
         }
      }
      /// <summary>
      /// Forwards the child's arguments unchanged with this area as sender, so an edit two levels
      /// down reaches the top with the original object and property name still in the arguments.
      /// </summary>
      private void co_ObjectChanged(object sender, ObjectChangeEventArgs e) { OnObjectChanged(e); }
   }
}
