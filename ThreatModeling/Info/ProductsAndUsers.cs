/*
 * Acts as the root of a database view: it owns the product and user lists and bubbles every change
 * up as one ObjectChanged event. The constructor hooks both ChangeListenerArrayLists, so an item
 * added to either list has co_ObjectChanged attached and loses it when removed. Any list or item
 * change reaches OnObjectChanged, which sets the Changed flag and raises the event. The merge
 * methods fold other product and user lists in by name. The path methods search the feature trees
 * depth-first to describe where a threat model lives.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Xml.Serialization;
using ThreatModeling;
using ThreatModeling.Info;

namespace ThreatModeling.Info
{
	[XmlInclude(typeof(User))]
	[XmlInclude(typeof(Product))]
	[TmTreeViewInclude(NodeImageIndex.Database,NodeType.Object,typeof(ProductsAndUsers))]
	public class ProductsAndUsers : TMBaseObject, ITMChangeableObject
	{
		[XmlArrayItemAttribute(typeof(User))]
		public ArrayList Users
		{
			get
			{
				return this._Users;
			}
		}
		[XmlArrayItemAttribute(typeof(Product))]
		[TmTreeViewInclude(NodeImageIndex.Product,NodeType.NodelessArray,typeof(Product))]
		public ArrayList Products
		{
			get
			{
				return this._Products;
			}
		}

		public string Name
		{
			set 
			{
				_Name = value;
				OnObjectChanged(new ObjectChangeEventArgs(this,"Name",_Name));
			}
			get 
			{
				return _Name;
			}
		}
		public string DatabaseServer
		{
			set 
			{
				_DatabaseServer = value;
				OnObjectChanged(new ObjectChangeEventArgs(this,"DatabaseServer",_DatabaseServer));
			}
			get
			{
				return this._DatabaseServer;
			}
		}
		public string DatabaseName
		{
			set 
			{ 
				_DatabaseName = value;
				OnObjectChanged(new ObjectChangeEventArgs(this,"DatabaseName",_DatabaseName));
			}
			get
			{
				return this._DatabaseName;
			}
		}

		protected ChangeListenerArrayList _Products = new ChangeListenerArrayList();
		protected ChangeListenerArrayList _Users = new ChangeListenerArrayList();

		protected string _Name = "Database";
		protected string _DatabaseServer = "";
		protected string _DatabaseName = "";

		public ProductsAndUsers()
		{
			_Products.Changed += new EventHandler(_Products_Changed);
			_Products.ObjectAdded +=new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectAdded);
			_Products.ObjectRemoved +=new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectRemoved);
			_Users.Changed += new EventHandler(_Users_Changed);
			_Users.ObjectAdded +=new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectAdded);
			_Users.ObjectRemoved +=new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectRemoved);
		}

		~ProductsAndUsers()
		{
			_Products.Changed -= new EventHandler(_Products_Changed);
			_Products.ObjectAdded -=new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectAdded);
			_Products.ObjectRemoved -=new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectRemoved);
			_Users.Changed -= new EventHandler(_Users_Changed);
			_Users.ObjectAdded -=new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectAdded);
			_Users.ObjectRemoved -=new ChangeListenerAddRemoveEventHandler(ArrayList_ObjectRemoved);
		}


		/// <summary>
		/// Merges one feature tree into another by name
		/// </summary>
		/// <param name="mergeTo"></param>
		/// <param name="mergeFrom"></param>
		public void MergeFeaturesByName(FeatureArea mergeTo,FeatureArea mergeFrom)
		{
			// Threat models are matched by Guid, but child features are matched by Name and merged
			// recursively. Unmatched source items are added to mergeTo. A source child whose name
			// appears twice in mergeTo is merged only into the first match.
			bool found;
			foreach (ThreatModel tmFrom in mergeFrom.ThreatModels)
			{
				found = false;
				foreach (ThreatModel tmTo in mergeTo.ThreatModels)
				{
					if (tmTo.Guid == tmFrom.Guid)
					{
						found = true;
						break;
					}
				}
				if (!found)
					mergeTo.ThreatModels.Add(tmFrom);
			}
			foreach (FeatureArea faFrom in mergeFrom.ChildFeatures)
			{
				found = false;
				foreach (FeatureArea faTo in mergeTo.ChildFeatures)
				{
					if (faTo.Name == faFrom.Name)
					{
						found = true;
						MergeFeaturesByName(faTo,faFrom);
						break;
					}
				}
				if (!found)
					mergeTo.ChildFeatures.Add(faFrom);
			}
		}
		/// <summary>
		/// Merges the products in this database with a list of other products.  Products are
		/// merged by name.  Unmatched products are added.
		/// </summary>
		/// <param name="products"></param>
		public void MergeProductsByName(ArrayList products)
		{
			bool found;
			foreach (Product productFrom in products)
			{
				found = false;
				foreach (Product productTo in _Products)
				{
					// A product with a matching name has its feature tree merged. Otherwise
					// AddProduct adds it, so a later incoming product with the same name finds
					// that one and is merged into it.
					if (productFrom.Name == productTo.Name)
					{
						found = true;
						MergeFeaturesByName(productTo.RootFeature,productFrom.RootFeature);
						break;
					}
				}
				if (!found)
					AddProduct(productFrom);
			}
		}
		/// <summary>
		/// Merges the users in this database with an IList of users in other databases.
		/// </summary>
		/// <param name="users"></param>
		public void MergeUsersByName(ArrayList users)
		{
			foreach (User userFrom in users)
			{
				// AddUser drops duplicates, so users already known by NameInDb or by domain plus
				// user name are skipped.
				AddUser(userFrom);
			}
		}

		/// <summary>
		/// Adds a product unless a product with the same name already exists.
		/// </summary>
		/// <param name="product"></param>
		public void AddProduct(Product product)
		{
			foreach (Product p in  _Products)
			{
				if (p.Name == product.Name)
				{
					// Names are compared case-sensitively, so "Tool" and "tool" are both kept.
					return; // already there
				}
			}
			_Products.Add(product);
		}
		public void RemoveProduct(Product product)
		{
			_Products.Remove(product);
		}

		public void AddUser(User user)
		{
			foreach (User t in _Users)
			{
				// A user counts as a duplicate if its NameInDb matches, or if both its domain and
				// its user name match.
				if (t.NameInDb == user.NameInDb ||
					(t.UserDomain == user.UserDomain && 
					t.UserName == user.UserName))
					return;
			}
			_Users.Add(user);
		}
		public void RemoveUser(User user)
		{
			_Users.Remove(user);
		}
		public User GetUser(string NameInDb)
		{
			foreach (User user in _Users)
			{
				if (user.NameInDb == NameInDb)
				{
					return user;
				}
			}
			// null means no user has exactly this NameInDb; with duplicates, the first one in the
			// list wins.
			return null;
		}

		/// <summary>
		/// Gets all of the milestones for a particular product
		/// </summary>
		/// <param name="Product"></param>
		/// <returns></returns>
		public ArrayList GetMilestones(string Product)
		{
			// Only the first product with this name is read; if none matches, an empty list is
			// returned rather than null.
			ArrayList alMilestones = new ArrayList();
			foreach (Product p in _Products)
			{
				if (p.Name == Product)
				{
					foreach (Milestone m in p.Milestones)
					{
						alMilestones.Add(m);
					}
					break;
				}
			}
			return alMilestones;
		}
		/// <summary>
		/// Gets the Milestone object for a given product and milestone, or null if it does not exist.
		/// </summary>
		/// <param name="Product"></param>
		/// <param name="Milestone"></param>
		/// <returns></returns>
		public Milestone GetMilestone(string Product, string Milestone)
		{
			foreach (Product p in _Products)
			{
				if (p.Name == Product)
				{
					foreach (Milestone m in p.Milestones)
					{
						if (m.Name == Milestone)
						{
							return m;
						}
					}
					// The search stops at the first product with the name, so milestones of later
					// products with the same name are never checked.
					break;
				}
			}
			return null;
		}

		public override string GetSingleLineDisplayName(int maxlen)
		{
			// The suffix appears only when both server and database name are set. Name "Database",
			// database "TM" and server "SQL1" give "Database (TM on SQL1)", which maxlen 10 cuts
			// to "Database (".
			string s = string.Copy(this._Name);
			if (this._DatabaseName != "" && this._DatabaseServer != "")
				s += " ("+ this._DatabaseName + " on "+this._DatabaseServer+")";
			if (s.Length > maxlen)
			{
				s = s.Substring(0,maxlen);
			}
			return s;
		}
		bool InternalFindThreatModelPath(FeatureArea fa,ThreatModel tm,ArrayList al)
		{
			// fa is pushed before searching and popped if nothing under it matches, so on failure
			// al is left as it was. On success al holds the chain of features from the root down,
			// then tm.
			al.Add(fa);
			foreach (ThreatModel t in fa.ThreatModels)
			{
				// Matching is by Guid, and the tm passed in is the one added, not the instance
				// found in the tree.
				if (tm.Guid == t.Guid)
				{
					al.Add(tm);
					return true;
				}
			}
			foreach (FeatureArea fachild in fa.ChildFeatures)
			{
				bool ret = InternalFindThreatModelPath(fachild,tm,al);
				if (ret == true)
				{
					return true;
				}
			}
			al.Remove(fa);
			return false;
		}
		public string GetThreatModelPathAsString(ThreatModel tm)
		{
			if (tm == null)
				return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// A null or empty name gives the prefix "Unknown DB".
			if (_Name != null && _Name != "")
				sb.Append(_Name);
			else
				sb.Append("Unknown DB");
			ArrayList al = GetThreatModelPath(tm);
			foreach (TMBaseDocumentObject tbo in al)
			{
				// Root features are left out of the text, so a model under root > "Auth" > "Login"
				// reads "Database\Auth\Login", with each part cut to 64 characters.
				if (!(tbo is FeatureArea) || !(tbo as FeatureArea).RootFeature)
				{
					sb.Append(@"\");
					sb.Append(tbo.GetSingleLineDisplayName(64));
				}
			}
			// An empty path means the model is in no product, and that gives "" instead of just
			// the database name.
			return al.Count>0?sb.ToString():"";
		}

		public ArrayList GetThreatModelPath(ThreatModel tm)
		{
			ArrayList al = new ArrayList();
			foreach (Product p in _Products)
			{
				// Every product is searched even after a hit; failed searches leave al unchanged,
				// but a model whose Guid appears under two products gets both paths joined
				// together.
				InternalFindThreatModelPath(p.RootFeature,tm,al);
			}
			return al;
		}

		private ObjectChangedEventHandler _OnObjectChanged;
		public event ObjectChangedEventHandler ObjectChanged
		{
			add { _OnObjectChanged += value; }
			remove { _OnObjectChanged -= value; }
		}
		private bool _Changed = false;
		public bool Changed
		{
			set 
			{
				// Setting this raises no event; only OnObjectChanged both sets the flag and
				// notifies.
				_Changed = value;
			}
			get
			{
				return _Changed;
			}
		}
		protected void OnObjectChanged(ObjectChangeEventArgs e)
		{
			_Changed = true;
			if (_OnObjectChanged != null)
				_OnObjectChanged(this,e);
		}
		public void RecursiveUnchanged()
		{
			_Changed = false;
			// Only products are cleared recursively; users are not visited.
			foreach (ITMChangeableObject o in _Products)
				o.RecursiveUnchanged();
		}

		private void _Products_Changed(object sender,EventArgs e)
		{
			OnObjectChanged(new ObjectChangeEventArgs(this,"Products",_Products));
		}

		private void _Users_Changed(object sender,EventArgs e)
		{
			OnObjectChanged(new ObjectChangeEventArgs(this,"Users",_Users));
		}

		private void ArrayList_ObjectAdded(object sender,ChangeListenerArrayListEventArgs e)
		{
			// support recursive event handler catchers
			if (e.Tag is ITMChangeableObject)
			{
				ITMChangeableObject tmb = e.Tag as ITMChangeableObject;
				// Items that are not ITMChangeableObject are kept in the list, but their changes
				// are not forwarded.
				tmb.ObjectChanged += new ObjectChangedEventHandler(co_ObjectChanged);
			}
		}
		private void ArrayList_ObjectRemoved(object sender,ChangeListenerArrayListEventArgs e)
		{
			// support recursive event handler catchers
			if (e.Tag is ITMChangeableObject)
			{
				ITMChangeableObject tmb = e.Tag as ITMChangeableObject;
				tmb.ObjectChanged -= new ObjectChangedEventHandler(co_ObjectChanged);
			}
		}
		private void co_ObjectChanged(object sender,ObjectChangeEventArgs e)
		{
			// The item's event args are passed on unchanged, so listeners see the original sender
			// object and property, not this container.
			OnObjectChanged(e);
		}
	}
}
