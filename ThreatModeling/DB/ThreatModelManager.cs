using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using ThreatModeling.Info;

namespace ThreatModeling.DB
{
	/// <summary>
	/// Session Class to allow the program to do actions based on threat models.
	/// </summary>
	public class ThreatModelManager
	{
		// The conn instance of the public class ThreatModelingDbConnection
		private ThreatModelingDbConnection _Connection=null;
		public ThreatModelingDbConnection DbConnection
        {
            get
            {
                return _Connection;
            }
        }
		public System.Data.Common.DbException LastSqlException
		{
			get
			{
				return _Connection.LastException;
			}
		}
		public string StrLastSqlException
		{
			get
			{
				return _Connection.StrLastException;
			}
		}
	
		/// <summary>
		/// A public ThreatModelManager constructor
		/// </summary>
		public ThreatModelManager()
		{
			_Connection = new ThreatModelingDbConnection();
		}


		/// <summary>
		/// A public ThreatModelManager constructor
		/// </summary>
		/// <param name="ConnectionString">mssql connection string</param>
		public ThreatModelManager(string ConnectionString)
		{
			_Connection = new ThreatModelingDbConnection(ConnectionString);
		}

		/// <summary>
		/// Public connect function.
		/// </summary>
		/// <returns>Boolean indicating success or failure.</returns>
		public bool Connect()
		{
			return _Connection.Connect();
		}



		/// <summary>
		/// A public function to add a product record to the database.
		/// </summary>
		/// <param name="p">A Product object instance.</param>
		/// <returns>Boolean indicating success or failure.</returns>
		public bool AddProduct(Product p)
		{
			SqlParameter[] spa = new SqlParameter[]{
													   new SqlParameter("@name", p.Name),
													   new SqlParameter("@description", p.Description)
												   };
			return _Connection.CallNonQueryStoredProc("TM_AddProduct", spa);
		}
		
		/// <summary>
		/// A public function to update a product record.
		/// </summary>
		/// <param name="p">A Product object instance.</param>
		/// <returns>Boolean indicating success or failure.</returns>
		public bool UpdateProduct(Product p)
		{
			SqlParameter[] spa = new SqlParameter[]{
													   new SqlParameter("@name", p.Name),
													   new SqlParameter("@description", p.Description)
												   };
			return _Connection.CallNonQueryStoredProc("TM_UpdateProduct", spa);
		}
		
		/// <summary>
		/// A public function to remove a product record.
		/// </summary>
		/// <param name="p">A Product object instance.</param>
		/// <param name="Recurse">Recursive delete toggle.</param>
		/// <returns>Boolean indicating success of failure.</returns>
		public bool RemoveProduct(Product p, bool Recurse)
		{
			if(Recurse)
			{
				try
				{
					// Recursive removal goes children first, so every child feature area and
					// threat model is deleted before the product row itself is removed.
					FeatureArea fa = this.GetRootFeatureArea(p);
					FeatureArea[] fas = (fa == null) ? new FeatureArea[0] : this.GetChildFeatureAreas(fa);
					foreach(FeatureArea fai in fas)
					{
						this.RemoveFeatureArea(fai, Recurse);
					}

					ThreatModel[] tms = this.GetThreatModels(p);
					foreach(ThreatModel tm in tms)
					{
						this.RemoveThreatModel(tm);
					}
				}
				catch(Exception)
				{
					// Any exception during the recursive pass stops the removal, so the product
					// row is left in place and false is returned.
					return false;
				}
			}

			SqlParameter[] spa = new SqlParameter[]{
													   new SqlParameter("@name", p.Name)
												   };
			return _Connection.CallNonQueryStoredProc("TM_RemoveProduct", spa);

		}

		/// <summary>
		/// A public function to remove a product record.
		/// </summary>
		/// <param name="p">A Product object instance.</param>
		/// <returns>Boolean indicating success of failure.</returns>
		public bool RemoveProduct(Product p)
		{
			// The single-argument overload always recurses.
			return this.RemoveProduct(p, true);
		}
		
		/// <summary>
		/// A public function to get all product records from the database.
		/// </summary>
		/// <returns>An array of ThreatModeling.Info.Product object instances.</returns>
		public Product[] GetProducts()
		{
			
			ArrayList al = new ArrayList();
			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetProducts", null);

			// A null data set or one with no tables gives null rather than an empty array, so
			// callers such as GetTreeFromDb must check for null.
			if(ds == null || ds.Tables.Count == 0)
			{
				return null;
			}

			foreach(System.Data.DataRow dr in ds.Tables[0].Rows)
			{
				Product tmpProduct = new Product(dr["Name"].ToString(), dr["Description"].ToString());
				al.Add(tmpProduct);
			}
			// ToArray with the element type yields a typed Product array, and an empty result
			// gives a zero-length array rather than null.
			return (Product[])al.ToArray(typeof(Product));
		}
		
		/// <summary>
		/// A public function that returns a product record from the database.
		/// </summary>
		/// <param name="Name">Product name.</param>
		/// <returns>ThreatModeling.Info.Product[] object instances.</returns>
		public Product[] GetProducts(string Name)
		{
			
			ArrayList al = new ArrayList();
			SqlParameter[] spa = new SqlParameter[]{
													   new SqlParameter("@name", Name)
												   };
			System.Data.DataSet ds = _Connection.CallDataSetStoredProc("TM_GetProducts", spa);

			if(ds == null || ds.Tables.Count == 0)
			{
				return null;
			}
			
			foreach(System.Data.DataRow dr in ds.Tables[0].Rows)
			{
				Product tmpProduct = new Product(dr["Name"].ToString(), dr["Description"].ToString());
				al.Add(tmpProduct);
			}
			return (Product[])al.ToArray(typeof(Product));
		}

		/// <summary>
		/// A protected function that synchronizes a ThreatModeling.Info.FeatureArea object instance with it's appropriately mapped database record.
		/// </summary>
		/// <param name="f">ThreatModeling.Info.FeatureArea object instance.</param>
		/// <returns>Boolean indicating success or failure.</returns>
		protected bool SyncFeatureArea(FeatureArea f)
		{
			if(f != null)
			{
				SqlParameter[] spa = new SqlParameter[]{
														   new SqlParameter("@name", f.Name),
														   new SqlParameter("@product", f.Product)
													   };
				System.Data.DataSet ds = _Connection.CallDataSetStoredProc("TM_GetFeatureAreas", spa);
				
				if(ds == null)
				{
					return false;
				}
				// When several rows match, the last row wins. When no row matches, the Guid is
				// left unchanged and true is still returned.
				foreach(System.Data.DataRow dr in ds.Tables[0].Rows)
				{
					f.Guid = ((System.Guid)dr["ID"]);
					f.HasValidSqlId = true;
					// A description already set in memory is kept and is never overwritten from
					// the database.
					if(f.Description == null)
					{
						f.Description = dr["Description"].ToString();
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// A protected function that returns a featurearea record from a provided guid.
		/// </summary>
		/// <param name="g">FeatureArea Guid.</param>
		/// <returns>ThreatModeling.Info.FeatureArea instance.</returns>
		protected FeatureArea GetFeatureArea(System.Guid g)
		{
			SqlParameter[] spa = new SqlParameter[]{
													   new SqlParameter("@id", g)
												   };
			System.Data.DataSet ds = _Connection.CallDataSetStoredProc("TM_GetFeatureAreas", spa);

			if(ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
			{
				return null;
			}
			return FeatureArea.CreateFromRow(ds.Tables[0].Rows[0]);
		}



		/// <summary>
		/// Add a feature area.
		/// </summary>
		/// <param name="NewFeature">ThreatModeling.Info.FeatureArea object instance.</param>
		/// <param name="ParentFeature">ThreatModeling.Info.FeatureArea object instance.</param>
		/// <returns></returns>
		public bool AddFeatureArea(FeatureArea NewFeature, FeatureArea ParentFeature)
		{
			// The stored procedure may hand back its own identifier through this output parameter,
			// and that value replaces the caller's Guid.
			SqlParameter newidp = this._Connection.CreateOutputParameter("@id", System.Data.SqlDbType.UniqueIdentifier);
			SqlParameter[] spa = null;
			if(ParentFeature != null)
			{
				// The parent's Guid is sent as @parentfeature, so a parent that has not yet been
				// matched to a database row is looked up by name and product first.
				if(!ParentFeature.HasValidSqlId)
				{
					SqlParameter[] lspa = new SqlParameter[]{
																new SqlParameter("@name", ParentFeature.Name),
																new SqlParameter("@product", ParentFeature.Product)
															};
					System.Data.DataSet tmpds = _Connection.CallDataSetStoredProc("TM_GetFeatureAreas", lspa);
					foreach(System.Data.DataRow dr in tmpds.Tables[0].Rows)
					{
						ParentFeature.Guid = ((System.Guid)dr["ID"]);
						ParentFeature.HasValidSqlId = true;
						if(ParentFeature.Description == null)
						{
							ParentFeature.Description = dr["Description"].ToString();
						}
					}
				}
                                    
				spa = new SqlParameter[]{
											new SqlParameter("@guid", NewFeature.Guid),
											new SqlParameter("@name", NewFeature.Name),
											new SqlParameter("@description", NewFeature.Description),
											new SqlParameter("@product", NewFeature.Product),
											new SqlParameter("@parentfeature", ParentFeature.Guid),
											newidp
										};
			}
			else
			{
				spa = new SqlParameter[]{
											new SqlParameter("@guid", NewFeature.Guid),
											new SqlParameter("@name", NewFeature.Name),
											new SqlParameter("@description", NewFeature.Description),
											new SqlParameter("@product", NewFeature.Product),
											newidp
										};
			}
			bool retVal = _Connection.CallNonQueryStoredProc("TM_SafeAddFeatureArea", spa);
			if(retVal)
			{
				// When the procedure returns no id, the Guid the caller supplied is kept and is
				// still marked as valid.
				if(!(newidp.Value is System.DBNull) && newidp.Value != null)
				{
					NewFeature.Guid = ((System.Guid)newidp.Value);
				}
				
				NewFeature.HasValidSqlId = true;

			}
			return retVal;

		}
		
		/// <summary>
		/// A public function to update a FeatureArea object instance.
		/// </summary>
		/// <param name="Feature">ThreatModeling.Info.FeatureArea object instance.</param>
		/// <returns>Boolean indicating success or failure.</returns>
		public bool UpdateFeatureArea(FeatureArea Feature)
		{
			SqlParameter[] spa = new SqlParameter[]{
													   new SqlParameter("@id", Feature.Guid),
													   new SqlParameter("@name", Feature.Name),
													   new SqlParameter("@description", Feature.Description)
												   };
			return _Connection.CallNonQueryStoredProc("TM_SafeUpdateFeatureArea", spa);

		}



		/// <summary>
		/// Returns all FeatureAreas for a product.
		/// </summary>
		/// <param name="p">ThreatModeling.Info.Product object instance.</param>
		/// <returns></returns>
		public FeatureArea[] GetFeatureAreas(Product p)
		{
			ArrayList al = new ArrayList();
			SqlParameter[] spa = new SqlParameter[]{
													   new SqlParameter("@product", p.Name)
												   };
			System.Data.DataSet ds = _Connection.CallDataSetStoredProc("TM_GetFeatureAreas", spa);

			// GetFeatureAreas runs one extra TM_GetFeatureAreaParent query per row, so its cost
			// grows with the number of feature areas.
			foreach(System.Data.DataRow dr in ds.Tables[0].Rows)
			{
				FeatureArea tmpFeature = new FeatureArea(dr["Name"].ToString(), dr["Description"].ToString());
				tmpFeature.Guid = ((System.Guid)dr["ID"]);
				tmpFeature.HasValidSqlId = true;
				tmpFeature.Product = dr["Product"].ToString();

				spa = new SqlParameter[]{
											new SqlParameter("@id", tmpFeature.Guid)
										};
				System.Data.DataSet tmpds = _Connection.CallDataSetStoredProc("TM_GetFeatureAreaParent", spa);
				// This assumes the parent query always returns at least one row, which holds even
				// for a root feature.
				tmpFeature.ParentGuid = ((System.Guid)tmpds.Tables[0].Rows[0]["ID"]);
				// IsRoot is read through its text here, where 0 means false and any other integer
				// means true.
				tmpFeature.RootFeature = ((int.Parse(dr["IsRoot"].ToString()) == 0) ? false : true);
				al.Add(tmpFeature);
			}
			return (FeatureArea[])al.ToArray(typeof(FeatureArea));
		}

		/// <summary>
		/// Returns the FeatureArea at the top of the Products feature tree.
		/// </summary>
		/// <param name="p">ThreatModeling.Info.Product object instance</param>
		/// <returns>ThreatModeling.Info.FeatureArea object instance</returns>
		public FeatureArea GetRootFeatureArea(Product p)
		{
			ArrayList al = new ArrayList();
			SqlParameter[] spa = new SqlParameter[]{
													   new SqlParameter("@product", p.Name)
												   };
			// Passing only @product to TM_GetChildFeatureAreas returns the product's top-level
			// feature; only the first row is used.
			System.Data.DataSet ds = _Connection.CallDataSetStoredProc("TM_GetChildFeatureAreas", spa);

			foreach(System.Data.DataRow dr in ds.Tables[0].Rows)
			{
				FeatureArea tmpFeature = new FeatureArea(dr["Name"].ToString(), dr["Description"].ToString());
				tmpFeature.Guid = ((System.Guid)dr["ID"]);
				tmpFeature.HasValidSqlId = true;
				tmpFeature.Product = dr["Product"].ToString();
				tmpFeature.RootFeature = true;
				al.Add(tmpFeature);
			}
			if(al.Count == 0)
			{
				return null;
			}
			return (FeatureArea)al[0];
		}

		/// <summary>
		/// A public function to return a product child feature areas.
		/// </summary>
		/// <param name="fa">ThreatModeling.Info.FeatureArea object instance</param>
		/// <returns>Returns an array of ThreatModeling.Info.FeatureArea object instances.</returns>
		public FeatureArea[] GetChildFeatureAreas(FeatureArea fa)
		{
			ArrayList al = new ArrayList();
			// Syncing first makes sure fa.Guid matches the database row before it is used as the
			// parent id.
			SyncFeatureArea(fa);
			SqlParameter[] spa = new SqlParameter[]{
													   new SqlParameter("@id", fa.Guid)
												   };
			System.Data.DataSet ds = _Connection.CallDataSetStoredProc("TM_GetChildFeatureAreas", spa);

			foreach(System.Data.DataRow dr in ds.Tables[0].Rows)
			{
				FeatureArea tmpFeature = new FeatureArea(dr["Name"].ToString(), dr["Description"].ToString());
				tmpFeature.Guid = ((System.Guid)dr["ID"]);
				tmpFeature.HasValidSqlId = true;
				tmpFeature.Product = dr["Product"].ToString();
				spa = new SqlParameter[]{
											new SqlParameter("@id", tmpFeature.Guid)
										};
				System.Data.DataSet tmpds = _Connection.CallDataSetStoredProc("TM_GetFeatureAreaParent", spa);
				tmpFeature.ParentGuid = ((System.Guid)tmpds.Tables[0].Rows[0]["ID"]);
				// Here IsRoot is cast straight to a Boolean, unlike the integer parse in
				// GetFeatureAreas.
				tmpFeature.RootFeature = ((System.Boolean)dr["IsRoot"]);
				al.Add(tmpFeature);
			}
			return (FeatureArea[])al.ToArray(typeof(FeatureArea));
		}
		
		/// <summary>
		/// A public function to remove a feature area from the database.
		/// </summary>
		/// <param name="a">ThreatModeling.Info.FeatureArea object instance.</param>
		/// <param name="Recurse">Boolean indicating whether or not to remove all underlying feature areas and threat models.</param>
		/// <returns>Boolean indicating success or failure.</returns>
        public bool RemoveFeatureArea(FeatureArea a, bool Recurse)
		{
			// Syncing gives a.Guid its database value before the children are looked up and before
			// the row is removed by id.
			SyncFeatureArea(a);
			if(Recurse)
			{
				try
				{
					FeatureArea[] fas = this.GetChildFeatureAreas(a);
					foreach(FeatureArea fai in fas)
					{
						this.RemoveFeatureArea(fai, Recurse);
					}

					ThreatModel[] tms = this.GetThreatModels(a);
					foreach(ThreatModel tm in tms)
					{
						this.RemoveThreatModel(tm);
					}
				}
				catch(Exception)
				{
					// If any child removal throws, this feature area's own row is left in place.
					return false;
				}
			}
			SqlParameter[] spa = new SqlParameter[]{
													   new SqlParameter("@id", a.Guid)
												   };
			return _Connection.CallNonQueryStoredProc("TM_SafeRemoveFeatureArea", spa);

		}

		/// <summary>
		/// A public function to remove a feature area from the database, recursively removing all child features and threat models.
		/// </summary>
		/// <param name="a">ThreatModeling.Info.FeatureArea object instance.</param>
		/// <returns>Boolean indicating success or failure.</returns>
		public bool RemoveFeatureArea(FeatureArea a)
		{
			// The single-argument overload always recurses.
			return this.RemoveFeatureArea(a, true);
		}
		
		/// <summary>
		/// Adds a ThreatModeling.Info.ThreatModel object instance to the database.
		/// </summary>
		/// <param name="f">ThreatModeling.Info.FeatureArea object instance.</param>
		/// <param name="tm">ThreatModeling.Info.ThreatModel object instance.</param>
		/// <returns>Boolean indicating success or failure.</returns>
		public bool AddThreatModel(FeatureArea f, ThreatModel tm)
		{
			// When f is null, the threat model is added with no @featurearea parameter.
			SyncFeatureArea(f);
			SqlParameter newidp = this._Connection.CreateOutputParameter("@id", System.Data.SqlDbType.UniqueIdentifier);
			SqlParameter[] spa = null;
			if(f != null)
			{
				
				spa = new SqlParameter[]{
											new SqlParameter("@guid", tm.Guid),
											new SqlParameter("@name", tm.Name),
											new SqlParameter("@product", tm.Product),
											new SqlParameter("@owner", ((tm.Owner == null) ? null : tm.Owner.NameInDb)),
											new SqlParameter("@description", tm.Description),
											new SqlParameter("@featurearea", f.Guid),
											newidp
										};
			}
			else
			{
				spa = new SqlParameter[]{
											new SqlParameter("@guid", tm.Guid),
											new SqlParameter("@name", tm.Name),
											new SqlParameter("@product", tm.Product),
											new SqlParameter("@owner", ((tm.Owner == null) ? null : tm.Owner.NameInDb)),
											new SqlParameter("@description", tm.Description),
											newidp
										};
			}
			bool retVal = _Connection.CallNonQueryStoredProc("TM_SafeAddThreatModel", spa);
			if(retVal)
			{
				// When the procedure returns no id, the Guid the caller supplied is kept and is
				// still marked as valid.
				if(!(newidp.Value is System.DBNull) && newidp.Value != null)
				{
					tm.Guid = ((System.Guid)newidp.Value);
				}
				
				tm.HasValidSqlId = true;
			}
			return retVal;
		}
		
		/// <summary>
		/// Updates a threat mode instance in the database.
		/// </summary>
		/// <param name="tm">ThreatModeling.Info.ThreatModel object instance to be updated.</param>
		/// <returns>Boolean indicating success or failure.</returns>
		public bool UpdateThreatModel(ThreatModel tm)
		{
			SqlParameter[] spa = new SqlParameter[]{
													   new SqlParameter("@id", tm.Guid),
													   new SqlParameter("@name", tm.Name),
													   new SqlParameter("@description", tm.Description),
													   new SqlParameter("@ownedby", ((tm.Owner == null || tm.Owner.NameInDb == null) ? null : tm.Owner.NameInDb)),
													   new SqlParameter("@version", tm.Version.ToString())
												   };
			return _Connection.CallNonQueryStoredProc("TM_SafeUpdateThreatModel", spa);

		}
		
		/// <summary>
		/// A public function to remove a threat model.
		/// </summary>
		/// <param name="tm">ThreatModeling.Info.ThreatModel object instance.</param>
		/// <returns>Boolean indicating success or failure.</returns>
		public bool RemoveThreatModel(ThreatModel tm)
		{
			SqlParameter[] spa = null;
			System.Guid RemoveID;
			// An object with no database id is located by product and name, and the first match is
			// the one removed.
			if(!tm.HasValidSqlId)
			{
				spa = new SqlParameter[]{
											new SqlParameter("@product", tm.Product),
											new SqlParameter("@name", tm.Name)
										};
				System.Data.DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreatModels", spa);
				if(ds.Tables[0] == null || ds.Tables[0].Rows.Count == 0)
				{
					return false;
				}

				RemoveID = (System.Guid)ds.Tables[0].Rows[0]["ID"];
			}
			else
			{
				RemoveID = tm.Guid;
			}
			
			spa = new SqlParameter[]{
										new SqlParameter("@id", RemoveID)
									};
			return _Connection.CallNonQueryStoredProc("TM_SafeRemoveThreatModel", spa);
		}

		/// <summary>
		/// A public function to return all threat models for a product.
		/// </summary>
		/// <param name="p">ThreatModeling.Info.Product object instance.</param>
		/// <returns>Returns an array of ThreatModeling.Info.ThreatModel object instances.</returns>
		public ThreatModel[] GetThreatModels(Product p)
		{
			ArrayList al = new ArrayList();
			SqlParameter[] spa = new SqlParameter[]{
													   new SqlParameter("@product", p.Name)
												   };
			System.Data.DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreatModels", spa);

			foreach(System.Data.DataRow dr in ds.Tables[0].Rows)
			{
				ThreatModel tmpTM = ThreatModel.CreateFromRow(dr);
				al.Add(tmpTM);
			}
			return (ThreatModel[])al.ToArray(typeof(ThreatModel));
		}

		/// <summary>
		/// A public function to return all ThreatModels contained by a feature.
		/// </summary>
		/// <param name="f">ThreatModeling.Info.FeatureArea object instance.</param>
		/// <returns>Returns an array of ThreatModeling.Info.ThreatModel object instances.</returns>
		public ThreatModel[] GetThreatModels(FeatureArea f)
		{
			SyncFeatureArea(f);
			ArrayList al = new ArrayList();
			SqlParameter[] spa = new SqlParameter[]{
													   new SqlParameter("@featurearea", f.Guid)
												   };
			System.Data.DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreatModels", spa);

			foreach(System.Data.DataRow dr in ds.Tables[0].Rows)
			{
				ThreatModel tmpTM = ThreatModel.CreateFromRow(dr);
				al.Add(tmpTM);
			}
			return (ThreatModel[])al.ToArray(typeof(ThreatModel));
		}
		
		/// <summary>
		/// A public function to get all threat models that a name <i>name</i>.
		/// </summary>
		/// <param name="name">ThreatModel name</param>
		/// <returns>Returns an array of ThreatModel object instances.</returns>
		public ThreatModel[] GetThreatModels(string name)
		{
			ArrayList al = new ArrayList();
			SqlParameter[] spa = new SqlParameter[]{
													   new SqlParameter("@name", name)
												   };
			System.Data.DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreatModels", spa);

			foreach(System.Data.DataRow dr in ds.Tables[0].Rows)
			{
				ThreatModel tmpTM = ThreatModel.CreateFromRow(dr);
				al.Add(tmpTM);
			}
			return (ThreatModel[])al.ToArray(typeof(ThreatModel));
		}

		/// <summary>
		/// A public function to return a threat model by guid.
		/// </summary>
		/// <param name="g">ThreatModel identifier.</param>
		/// <returns>ThreatModel object instance.</returns>
		public ThreatModel GetThreatModel(System.Guid g)
		{
			SqlParameter[] spa = new SqlParameter[]{
													   new SqlParameter("@id", g)
												   };
			
			System.Data.DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreatModels", spa);
			if(ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
			{
				return null;
			}
			return ThreatModel.CreateFromRow(ds.Tables[0].Rows[0]);
		}

		/// <summary>
		/// A public function to add threat models from the database to a ThreatModeling.Info.FeatureArea object instance.
		/// </summary>
		/// <param name="feature">ThreatModeling.Info.FeatureArea object instance.</param>
		/// <param name="Refresh">Boolean indicating whether or not to remove any feature area threat models that no longer exist in the database.</param>
		public void AddThreatModels(FeatureArea feature, bool Refresh)
		{
			ThreatModel[] tms = this.GetThreatModels(feature);
			// With Refresh set, existing objects matched by Guid are updated in place so outside
			// references stay valid, and new ones are appended.
			foreach(ThreatModel tm in tms)
			{
				if(Refresh)
				{
					ArrayList lal = feature.ThreatModels;
					bool found = false;
					foreach(ThreatModel tmi in lal)
					{
						if(tm.Guid == tmi.Guid)
						{
							tmi.Copy(tm);
							found = true;
						}
					}
					if(!found)
					{
						feature.AddThreatModel(tm);
					}
				}
				else
				{
					feature.AddThreatModel(tm);
				}
			}
			// The second pass drops the in-memory threat models whose Guid is no longer returned
			// by the database.
			if(Refresh)
			{
				// Items are removed from feature.ThreatModels, so a copy is enumerated.
				ArrayList al = new ArrayList(feature.ThreatModels);
				foreach(ThreatModel tm in al)
				{
					bool found = false;
					foreach(ThreatModel tmi in tms)
					{
						if(tmi.Guid == tm.Guid)
						{
							found = true;
						}
					}
					if(!found)
					{
						feature.RemoveThreatModel(tm);
					}
				}
			}
		}
		
		/// <summary>
		/// A public function to add all child feature areas.
		/// </summary>
		/// <param name="feature">ThreatModeling.Info.FeatureArea parent instance.</param>
		/// <param name="GetThreatModels">Boolean indicating whether or not to add threat models to the child feature areas.</param>
		/// <param name="Refresh">Boolean indicating whether or not to re-synchronize all features and child features with the database, adding new child features and deleting non existing child features.</param>
		public void AddSubFeatures(FeatureArea feature, bool GetThreatModels, bool Refresh)
		{
			FeatureArea[] tfas = this.GetChildFeatureAreas(feature);
			foreach(FeatureArea tfa in tfas)
			{
				// In refresh mode, recursion happens in the second loop so that every child
				// already in the tree is descended into, including new ones.
				if(Refresh)
				{
					ArrayList lal = feature.ChildFeatures;
					bool found = false;
					foreach(FeatureArea tfai in lal)
					{
						if(tfa.Guid == tfai.Guid)
						{
							tfai.Copy(tfa);
							found = true;
						}
					}
					if(!found)
					{
						feature.AddChildFeatureArea(tfa);
					}
				}
				else
				{
					// In load mode, each child is added and then filled depth-first with its
					// threat models and its own children.
					feature.AddChildFeatureArea(tfa);
					if(GetThreatModels)
					{
						this.AddThreatModels(tfa, Refresh);
					}
					this.AddSubFeatures(tfa, GetThreatModels, Refresh);
				}
			}
			if(Refresh)
			{
				// Items are removed from feature.ChildFeatures, so a copy is enumerated.
				ArrayList al = new ArrayList(feature.ChildFeatures);
				foreach(FeatureArea tfa in al)
				{
					if(GetThreatModels)
					{
						this.AddThreatModels(tfa, Refresh);
					}
					this.AddSubFeatures(tfa, GetThreatModels, Refresh);
					bool found = false;
					foreach(FeatureArea tfai in tfas)
					{
						if(tfai.Guid == tfa.Guid)
						{
							found = true;
						}
					}
					if(!found)
					{
						feature.RemoveChildFeatureArea(tfa);
					}
				}
			}
		}

		/// <summary>
		/// Loads a subset of threat modeling objects from the database.
		/// </summary>
		/// <param name="product">Restrict search to a specific product.</param>
		/// <param name="GetFeatures">Whether or not to get the child feature areas.</param>
		/// <param name="GetThreatModels">Whether or not to get the threat models.</param>
		/// <returns>ThreatModeling.Info.Product[] object instances.</returns>
		public Product[] GetTreeFromDb(string product, bool GetFeatures, bool GetThreatModels)
		{
			Product[] ProductTree = null;
			// A null or empty name loads every product; any other name filters by that name.
			if(product == null || product == "")
			{
				ProductTree = this.GetProducts();
			}
			else
			{
				ProductTree = this.GetProducts(product);
			}
			if(ProductTree == null)
			{
				return null;
			}
			foreach(Product p in ProductTree)
			{
				FeatureArea tmpRoot = this.GetRootFeatureArea(p);
				if(tmpRoot != null)
				{
					p.RootFeature = tmpRoot;
					if(GetFeatures)
					{
						// Passing false means a fresh load that appends without matching existing
						// items; the root's own threat models are loaded separately below.
						this.AddSubFeatures(p.RootFeature, GetThreatModels, false);
					}
					if(GetThreatModels)
					{
						this.AddThreatModels(p.RootFeature, false);
					}
				}
			}
			return ProductTree;
		}

		/// <summary>
		/// Refreshes a product and feature tree instance against what is stored in the database.  This includes adding new features that do not currently exist in the instance and deleting features that no longer exist.
		/// </summary>
		/// <param name="ProductTree">Array of ThreatModeling.Info.Product object instances to refresh.</param>
		/// <param name="GetNewProducts">Whether or not to retrieve new products that do not exist in the instance.</param>
		public void RefreshTreeFromDb(ref Product[] ProductTree, bool GetNewProducts)
		{
			ArrayList al = new ArrayList();
			Product[] tmps = null;
			tmps = this.GetProducts();
			// GetProducts can return null, in which case the tree is left as it is.
			if(tmps == null)
			{
				return;
			}
			foreach(Product tmp in tmps)
			{
				Product add = null;
				bool found = false;
				foreach(Product p in ProductTree)
				{
					// Products are matched by Name, since the product parameters carry no Guid.
					if(tmp.Name == p.Name)
					{
						found = true;
						p.Copy(tmp);
						// Only products that still exist in the database are carried into the new
						// array, so deleted products drop out of ProductTree.
						al.Add(p);
						add = p;
					}
				}
				if(!found)
				{
					if(GetNewProducts)
					{
						add = tmp;
						al.Add(tmp);
					}
				}
				if(add != null)
				{
					FeatureArea tmpRoot = add.RootFeature;
					if(tmpRoot == null)
					{
						tmpRoot = this.GetRootFeatureArea(add);
					}
					if(tmpRoot != null)
					{
						add.RootFeature = tmpRoot;
						// The whole subtree is reconciled in refresh mode, including threat
						// models, whatever flags were used for the first load.
						this.AddSubFeatures(add.RootFeature, true, true);
						this.AddThreatModels(add.RootFeature, true);
					}
				}
			}
			// The caller's array reference is replaced, so products are ordered as the database
			// returned them.
			ProductTree = (Product[])al.ToArray(typeof(Product));
		}
	}
}
