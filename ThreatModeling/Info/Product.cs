/*
 * Represents a product as a name, description and milestone list plus a root FeatureArea, created
 * in each constructor and flagged as root, that holds the product's top-level feature areas and
 * threat models. ThreatModels and ChildFeatures simply expose the root's lists, so code that adds
 * to them changes the root feature area itself. Milestones follow the same change-forwarding
 * pattern as FeatureArea's lists: list changes and edits to contained changeable milestones raise
 * this product's ObjectChanged.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using System.Collections;

namespace ThreatModeling.Info
{
   /// <summary>
   /// Lets the XML serializer recognise FeatureArea and Milestone instances reached through this
   /// product.
   /// </summary>
   [XmlInclude(typeof(FeatureArea))]
   [XmlInclude(typeof(Milestone))]
   [TmTreeViewInclude(NodeImageIndex.Product, NodeType.Object, typeof(Product))]
	public class Product : TMBaseObject, ITMChangeableObject
   {
      protected string _Name = null;
      protected string _Description = null;
      protected FeatureArea _RootFeature = null;
      protected ChangeListenerArrayList _Milestones = new ChangeListenerArrayList();
      private bool _Changed = false;
		public Product(string Name, string Description)
		{
			_Name = Name;
         _Description = Description;
         // Product and RootFeature are set through the root's property setters, so the new root
         // already has its own dirty flag set.
         _RootFeature = new FeatureArea();
         _RootFeature.Product = Name;
         _RootFeature.RootFeature = true;
         _Milestones.Changed += new EventHandler(_Milestones_Changed);
         _Milestones.ObjectAdded += new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectAdded);
         _Milestones.ObjectRemoved += new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectRemoved);
		}

      /// <summary>
      /// Unlike the named constructor, this leaves the root feature's Product unset.
      /// </summary>
      public Product()
      {
         _RootFeature = new FeatureArea();
         _RootFeature.RootFeature = true;
         _Milestones.Changed += new EventHandler(_Milestones_Changed);
         _Milestones.ObjectAdded += new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectAdded);
         _Milestones.ObjectRemoved += new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectRemoved);
      }

      ~Product()
      {
         _Milestones.Changed -= new EventHandler(_Milestones_Changed);
         _Milestones.ObjectAdded -= new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectAdded);
         _Milestones.ObjectRemoved -= new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectRemoved);
      }


      [XmlArrayItem(typeof(Milestone))]
      public ArrayList Milestones { get { return _Milestones; } }
      /// <summary>
      /// Not serialized here, since these lists are reached through the RootFeature property; after
      /// RootFeature is replaced, these getters return the new root's lists.
      /// </summary>
      [XmlIgnore]
      [TmTreeViewInclude(NodeImageIndex.ThreatModel, NodeType.NodelessArray, typeof(ThreatModel))]
      public ArrayList ThreatModels { get { return _RootFeature.ThreatModels; } }
      [XmlIgnore]
      [TmTreeViewInclude(NodeImageIndex.Feature, NodeType.NodelessArray, typeof(FeatureArea))]
      public ArrayList ChildFeatures { get { return _RootFeature.ChildFeatures; } }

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
      public FeatureArea RootFeature
      {
         get { return _RootFeature; }
         set { _RootFeature = value; OnObjectChanged(new ObjectChangeEventArgs(this, "RootFeature", _RootFeature)); }
      }

      public override Guid Guid
      {
         get { return base.Guid; }
         set { base.Guid = value; OnObjectChanged(new ObjectChangeEventArgs(this, "Guid", base.Guid)); }
      }

      /// <summary>
      /// Reads only the name and description; ToString turns DBNull into an empty string, and no
      /// change event fires.
      /// </summary>
      public void FillFromRow(DataRow dr)
      {
         _Name = string.Copy(dr["Name"].ToString());        
         _Description = string.Copy(dr["Description"].ToString());
      }

      /// <summary>
      /// Copies just the name and description and throws if either is null on the source.
      /// </summary>
      public void Copy(Product p)
      {
         _Name = string.Copy(p._Name);        
         _Description = string.Copy(p._Description);
      }

      public override string GetSingleLineDisplayName(int maxlen)
      {
         string s = string.Copy(_Name);
         if(s.Length>maxlen) s = s.Substring(0,maxlen);
         return s;
      }

      public event ObjectChangedEventHandler ObjectChanged;
      /// <summary>
      /// Public here, unlike the explicit implementations in FeatureArea and Milestone.
      /// </summary>
      public bool Changed { get { return _Changed; } set { _Changed = value; } }

      protected void OnObjectChanged(ObjectChangeEventArgs e)
      {
         _Changed = true;
         if (ObjectChanged != null) ObjectChanged(this, e);
      }

      /// <summary>
      /// Clears this flag and each milestone's; every milestone item must implement
      /// ITMChangeableObject or the foreach cast throws.
      /// </summary>
      public void RecursiveUnchanged()
      { 
         _Changed = false;
         foreach (ITMChangeableObject cmo in _Milestones) cmo.RecursiveUnchanged();
      }

      private void _Milestones_Changed(object sender, EventArgs e) { OnObjectChanged(new ObjectChangeEventArgs(this, "Milestones", _Milestones)); }
      /// <summary>
      /// Hooks an added milestone's ObjectChanged so its edits are re-raised by co_ObjectChanged;
      /// ArrayList_ObjectRemoved takes the same hook off.
      /// </summary>
      private void ArrayList_ObjectAdded(object sender, ChangeListenerArrayListEventArgs e)
      {
         if (e.Tag is ITMChangeableObject)
         {
            ITMChangeableObject co = e.Tag as ITMChangeableObject;
            co.ObjectChanged += new ObjectChangedEventHandler(co_ObjectChanged);
         }
      }
      private void ArrayList_ObjectRemoved(object sender, ChangeListenerArrayListEventArgs e)
      {
         if (e.Tag is ITMChangeableObject)
         {
            ITMChangeableObject co = e.Tag as ITMChangeableObject;
            co.ObjectChanged -= new ObjectChangedEventHandler(co_ObjectChanged);
         }
      }
      private void co_ObjectChanged(object sender, ObjectChangeEventArgs e) { OnObjectChanged(e); }
   }
}
