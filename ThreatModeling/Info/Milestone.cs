/*
 * Represents a named milestone tied to a product name, using the same set-then-notify property
 * pattern as the other changeable objects, along with SQL parameter and row mapping. It has no
 * child objects, so its dirty flag is cleared on its own.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;

namespace ThreatModeling.Info
{
	public class Milestone : TMBaseDocumentObject, ITMChangeableObject
	{
      protected string _Name;
      protected string _Product;
      private bool _Changed = false;

      public Milestone()
      {}

      /// <summary>
      /// string.Copy throws on a null name, while the product string is stored as given.
      /// </summary>
      public Milestone(string Name, string Product)
      {
         _Name = string.Copy(Name);
         _Product = Product;
      }

      public string Name
      {
         get { return _Name; }
         set { _Name = value; OnObjectChanged(new ObjectChangeEventArgs(this, "Name", _Name)); }
      }

      public string Product
      {
         get { return _Product; }
         set { _Product = value; OnObjectChanged(new ObjectChangeEventArgs(this, "Product", _Product)); }
      }
      
      public override Guid Guid
      {
         get { return base.Guid; }
         set { base.Guid = value; OnObjectChanged(new ObjectChangeEventArgs(this, "Guid", base.Guid)); }
      }
   
      public override string GetSingleLineDisplayName(int maxlen)
      {
         string s = string.Copy(_Name);
         if(s.Length>maxlen) s = s.Substring(0,maxlen);
         return s;
      }

      /// <summary>
      /// Runs the base resolution but reports success whatever the base returned.
      /// </summary>
      public override bool ResolveLinks(ThreatModel tm)
      {
         base.ResolveLinks(tm);
         return true;
      }

      public override NodeImageIndex GetImageIndex()
      {
         return base.GetImageIndex();
      }

      /// <summary>
      /// Three insert parameters and, unlike FeatureArea, no output parameter for the id.
      /// </summary>
      public override SqlParameter[] GetAsAdd(Guid fk, Guid fk2)
      {
         SqlParameter[] ra = new SqlParameter[3];
         ra[0] = new SqlParameter("@guid", _Guid);
         ra[1] = new SqlParameter("@name", _Name);
         ra[2] = new SqlParameter("@product", _Product);
         return ra;
      }

      /// <summary>
      /// ToString turns a DBNull name or product into an empty string; fields are set directly, so
      /// no change event fires and the object starts clean.
      /// </summary>
      public static Milestone CreateFromRow(DataRow r)
      {
         Milestone m = new Milestone();
         m._Name = r["Name"].ToString();
         m._Product = r["Product"].ToString();
         m._Guid = (Guid)r["ID"];
         m._HasValidSqlId = true;
         return m;
      }

      public override SqlParameter[] GetAsUpdate(Guid fk, Guid fk2)
      {
         return new SqlParameter[0];
      }

      public event ObjectChangedEventHandler ObjectChanged;
      bool ITMChangeableObject.Changed { get { return _Changed; } set { _Changed = value; } }

      protected void OnObjectChanged(ObjectChangeEventArgs e)
      {
         _Changed = true;
         if (ObjectChanged != null) ObjectChanged(this, e);
      }

      /// <summary>
      /// Only clears this object's own flag, as a milestone holds no children.
      /// </summary>
      public void RecursiveUnchanged() 
      {
         _Changed = false;
      }
   }
}
