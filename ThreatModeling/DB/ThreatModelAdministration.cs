/*
 * Maps an in-memory threat-modeling tree onto stored procedure calls made through one
 * ThreatModelingDbConnection held in _Connection. The tree holds products, feature areas, threat
 * models and milestones, and the class also handles users, roles and access grants. Methods that
 * store changes open a transaction, run one non-query procedure, and commit when it returns true
 * or roll back when it returns false. Reads run a dataset procedure and build Info objects from
 * the rows of its first table. The tree methods build or merge an object tree from those reads,
 * going down from each product's root feature area into child areas and threat models. The upload
 * methods go the other way: they read the database tree once, compare it with a caller's tree by
 * Guid or name, add or update what is missing, and report any failure as a false result while
 * carrying on.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using ThreatModeling.Info;

namespace ThreatModeling.DB
{
	/// <summary>
	/// The only state is _Connection. Procedures that store changes are each wrapped in
	/// BeginTransaction, then EndTransaction or RollbackTransaction on that connection; lookups run
	/// without a transaction.
	/// </summary>
	public class ThreatModelAdministration 
	{
		/// <summary>
		/// Returns the same connection object this instance uses, so work a caller does on it
		/// shares connection state with the calls made here.
		/// </summary>
		public ThreatModelingDbConnection	DbConnection
		{
			get
			{
				return _Connection;
			}
		}

		/// <summary>
		/// Most methods report failure only as false. The exception behind it, if the connection
		/// recorded one, is read here, or as text through StrLastSqlException.
		/// </summary>
		public System.Data.Common.DbException	LastSqlException
		{
			get
			{
				return _Connection.LastException;
			}
		}

		public string								StrLastSqlException
		{
			get
			{
				return _Connection.StrLastException;
			}
		}

		/// <summary>
		/// Assigned once in a constructor and cleared only by the finalizer.
		/// </summary>
		private	ThreatModelingDbConnection	_Connection = null;


		public ThreatModelAdministration() 
		{
			_Connection = new ThreatModelingDbConnection();
		}

		public ThreatModelAdministration(string ConnectionString) 
		{
			_Connection = new ThreatModelingDbConnection(ConnectionString);
		}

		/// <summary>
		/// The given connection is stored as is, so several administration objects can share one
		/// connection.
		/// </summary>
		public ThreatModelAdministration(ThreatModelingDbConnection Connection) 
		{
			_Connection = Connection;
		}


		/// <summary>
		/// Only drops the reference; nothing here disconnects, so closing the connection is left to
		/// Disconnect.
		/// </summary>
		~ThreatModelAdministration() 
		{
			_Connection = null;
		}

		/// <summary>
		/// Connect and Disconnect return the connection's own result unchanged.
		/// </summary>
		public bool Connect()
		{
			return _Connection.Connect();
		}


		public bool Disconnect()
		{
			return _Connection.Disconnect();
		}


		/************************************** Products ***********************************************************/

		/// <summary>
		/// Adds a product, which represents the next level beyond the root.  
		/// Within each product should be FeatureArea nodes, and could have
		/// threat model nodes.
		/// </summary>
		public bool AddProduct(Product p)
		{
			// The transaction is opened before the procedure is chosen, so both branches run
			// inside it.
			bool							RetVal = false;

			_Connection.BeginTransaction();

			// With a root feature attached, one procedure creates the product and its root feature
			// area together, using the root's name, product and client-side Guid. Without one,
			// only the product row is added.
			if (((Product)p).RootFeature != null)
			{
				SqlParameter[] Parms = new SqlParameter[5];

				Parms[0] = new SqlParameter("@name", ((Product)p).Name);
				Parms[1] = new SqlParameter("@description", ((Product)p).Description);
				Parms[2] = new SqlParameter("@faname", ((Product)p).RootFeature.Name);
				Parms[3] = new SqlParameter("@faproduct", ((Product)p).RootFeature.Product);
				Parms[4] = new SqlParameter("@faguid", ((Product)p).RootFeature.Guid);

				RetVal = _Connection.CallNonQueryStoredProc( "TM_AddProductWithRootFeatureArea", Parms);
			}
			else
			{
				SqlParameter[] Parms = new SqlParameter[2];

				Parms[0] = new SqlParameter("@name", ((Product)p).Name);
				Parms[1] = new SqlParameter("@description", ((Product)p).Description);

				RetVal = _Connection.CallNonQueryStoredProc( "TM_AddProduct", Parms);
			}

			// On success the product is committed first. Only then, if no root feature was
			// supplied, is the root that the database now holds read back by product name;
			// RootFeature stays null when there is none.
			if (RetVal == false)
			{
				_Connection.RollbackTransaction();
			}
			else
			{
				_Connection.EndTransaction();
				if (((Product)p).RootFeature == null)
				{
					((Product)p).RootFeature = GetRootFeatureArea((Product)p);
				}
			}

			return RetVal;
		}		


		/// <summary>
		/// Sends only the name and description. Like RemoveProduct and GetMilestones, it refers to
		/// the product by name alone.
		/// </summary>
		public bool UpdateProduct(Product p)
		{
			bool							RetVal = false;

			_Connection.BeginTransaction();

			SqlParameter[] Parms = new SqlParameter[2];

			Parms[0] = new SqlParameter("@name", ((Product)p).Name);
			Parms[1] = new SqlParameter("@description", ((Product)p).Description);

			RetVal = _Connection.CallNonQueryStoredProc( "TM_UpdateProduct", Parms);

			if (RetVal == false)
			{
				_Connection.RollbackTransaction();
			}
			else
			{
				_Connection.EndTransaction();
			}

			return RetVal;
		}		


		public bool RemoveProduct(Product p, bool Recurse)
		{
			// With Recurse, dependants go first, in this order: each child feature area of the
			// root (removed depth-first), the threat models directly under the root, then the
			// product's milestones. The product row is removed last. Each of those removals
			// commits its own transaction, so an exception here returns false with earlier
			// removals already kept. The false results of those calls are not checked.
			if (Recurse)
			{
				try
				{
					ArrayList		FeatureAreas;

					FeatureArea		rfa = GetRootFeatureArea((Product)p);

					// When the product has no root feature area, the feature and threat model
					// steps are skipped, and only milestones are removed before the product.
					if (rfa != null)
					{
						// get all the feature areas
						FeatureAreas = GetChildFeatureAreas(rfa);

						// remove each child feature area, recursively
						foreach (FeatureArea fa in FeatureAreas)
						{
							RemoveFeatureArea(fa, Recurse);
						}

						ArrayList	ThreatModels;

						ThreatModels = GetThreatModels(rfa);
						foreach (ThreatModel tm in ThreatModels)
						{
							RemoveThreatModel(tm);
						}
					}

					//now get the milestones and remove each
					ArrayList	Milestones;

					Milestones = GetMilestones((Product)p);
					foreach (Milestone m in Milestones)
					{
						RemoveMilestone(m);
					}

				}
				catch(Exception Ex)
				{
					return false;
				}			
			}

			bool		RetVal = true;

			// The product row is removed in its own transaction, separate from the dependant
			// removals above.
			_Connection.BeginTransaction();

			if (RetVal)
			{
				SqlParameter[] Parms = new SqlParameter[1];

				Parms[0] = new SqlParameter("@name", ((Product)p).Name);

				RetVal = _Connection.CallNonQueryStoredProc( "TM_RemoveProduct", Parms);
			}

			if (RetVal == false)
			{
				_Connection.RollbackTransaction();
			}
			else
			{
				_Connection.EndTransaction();
			}

			return RetVal;
		}


		/// <summary>
		/// The default removal is recursive.
		/// </summary>
		public bool RemoveProduct(Product p)
		{
			return RemoveProduct(p, true);
		}

		public ArrayList GetProducts()
		{
			return GetProducts(null);
		}


		public ArrayList GetProducts(string Name)
		{
			bool			Ok = true;
			ArrayList		retval = new ArrayList();

			SqlParameter[] Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@name", Name);
			DataSet			ds =_Connection.CallDataSetStoredProc( "TM_GetProducts", Parms);

			// No dataset, no table and an empty table all give an empty list, never null.
			if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
				Ok = false;
      
			if (!Ok)
				retval.Clear();
			else
			{
				foreach (DataRow dr in ds.Tables[0].Rows)
				{			
					// Only name and description come from each row; root feature area and
					// milestones are loaded separately by the tree methods.
					Product	p = new Product(dr["Name"].ToString(), dr["Description"].ToString());
					retval.Add(p);
				}
			}

			return retval;
		}


		/************************************** Custom Config ***********************************************************/

		public bool AddCustomConfig(ThreatModel tm, String ConfigData)
		{
			// Config data is keyed by the threat model's Guid, so the threat model must already
			// hold the Guid the database knows.
			bool							RetVal = false;
			
			_Connection.BeginTransaction();

			SqlParameter[] Parms = new SqlParameter[2];

			Parms[0] = new SqlParameter("@threatmodel", tm.Guid);
			Parms[1] = new SqlParameter("@configdata", ConfigData);

			RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeAddCustomConfig", Parms);

			if (RetVal == false)
			{
				_Connection.RollbackTransaction();
			}
			else
			{
				_Connection.EndTransaction();
			}

			return RetVal;
		}

	
		public bool UpdateCustomConfig(ThreatModel tm, String ConfigData)
		{
			bool							RetVal = false;

			_Connection.BeginTransaction();

			SqlParameter[] Parms = new SqlParameter[2];

			Parms[0] = new SqlParameter("@threatmodel", tm.Guid);
			Parms[1] = new SqlParameter("@configdata", ConfigData);

			RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeUpdateCustomConfig", Parms);

			if (RetVal == false)
			{
				_Connection.RollbackTransaction();
			}
			else
			{
				_Connection.EndTransaction();
			}

			return RetVal;
		}


		public bool RemoveCustomConfig(ThreatModel tm)
		{
			// Removal takes only the threat model's Guid.
			bool		RetVal = true;

			_Connection.BeginTransaction();

			if (RetVal)
			{
				SqlParameter[] Parms = new SqlParameter[1];

				Parms[0] = new SqlParameter("@threatmodel", tm.Guid);

				RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeRemoveCustomConfig", Parms);
			}

			if (RetVal == false)
			{
				_Connection.RollbackTransaction();
			}
			else
			{
				_Connection.EndTransaction();
			}

			return RetVal;
		}
	


		/// <summary>
		/// Returns null when no row comes back. Otherwise it returns the ConfigData column of the
		/// first row, and a DBNull value there makes the String cast throw InvalidCastException.
		/// </summary>
		public string GetCustomConfig(ThreatModel tm)
		{
			bool			Ok = true;

			SqlParameter[]	Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@threatmodel", tm.Guid);
			DataSet			ds =_Connection.CallDataSetStoredProc( "TM_SafeGetCustomConfig", Parms);

			if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
				Ok = false;
      
			if (!Ok)
				return null;
			else
				return (String)ds.Tables[0].Rows[0]["ConfigData"];
		}


		/************************************** Milestones ***********************************************************/

		public bool AddMilestone(Milestone m)
		{
			// The milestone is sent with its client-side Guid, its name and its owning product's
			// name.
			bool							RetVal = false;

			_Connection.BeginTransaction();

			SqlParameter[] Parms = new SqlParameter[3];

			Parms[0] = new SqlParameter("@name", m.Name);
			Parms[1] = new SqlParameter("@product", m.Product);
			Parms[2] = new SqlParameter("@guid", m.Guid);

			RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeAddMilestone", Parms);

			if (RetVal == false)
			{
				_Connection.RollbackTransaction();
			}
			else
			{
				// HasValidSqlId is set only on success and before the commit, marking the Guid as
				// one the database holds.
				m.HasValidSqlId = true;
				_Connection.EndTransaction();
			}

			return RetVal;
		}


		public bool RemoveMilestone(Milestone m)
		{
			bool		RetVal = true;

			_Connection.BeginTransaction();

			if (RetVal)
			{
				SqlParameter[] Parms = new SqlParameter[1];

				// The milestone's Guid is passed as the @id parameter.
				Parms[0] = new SqlParameter("@id", m.Guid);

				RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeRemoveMilestone", Parms);
			}

			if (RetVal == false)
			{
				_Connection.RollbackTransaction();
			}
			else
			{
				_Connection.EndTransaction();
			}

			return RetVal;
		}
	


		public ArrayList GetMilestones(Product p)
		{
			bool			Ok = true;
			ArrayList		retval = new ArrayList();

			SqlParameter[] Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@product", p.Name);
			DataSet			ds =_Connection.CallDataSetStoredProc( "TM_GetMilestones", Parms);

			// Unlike GetProducts, an empty table is not treated as failure, but the outcome is the
			// same: no rows give an empty list, never null.
			if (ds == null || ds.Tables.Count == 0)
				Ok = false;
      
			if (!Ok)
				retval.Clear();
			else
			{
				foreach (DataRow dr in ds.Tables[0].Rows)
				{			
					Milestone	m = Milestone.CreateFromRow(dr);
					retval.Add(m);
				}
			}

			return retval;
		}


		/// <summary>
		/// Looks up the feature area by its name and product and fills in
		/// its id and, when missing, its description
		/// </summary>
		protected bool SyncFeatureArea(FeatureArea f)
		{
			// A null f returns true with nothing looked up. When several rows match, each
			// overwrites Guid in turn and the last row wins. When none match, Ok stays true and f
			// is unchanged, so a true result does not prove the area exists. Description is filled
			// only when it is null, so a local edit is kept.
			bool			Ok = true;

			if (f != null)
			{
				SqlParameter[]	Parms = new SqlParameter[2];

				Parms[0] = new SqlParameter("@name", f.Name);
				Parms[1] = new SqlParameter("@product", f.Product);
				DataSet			ds =_Connection.CallDataSetStoredProc( "TM_GetFeatureAreas", Parms);

				if (ds == null || ds.Tables == null || ds.Tables.Count < 1)
					Ok = false;

				if (Ok)
				{
					foreach (DataRow dr in ds.Tables[0].Rows)
					{			
						f.Guid = (Guid)dr["ID"];
						f.HasValidSqlId = true;
						if (f.Description == null)
							f.Description = dr["Description"].ToString();
					}
				}
			}

			return Ok;
		}

		/// <summary>
		/// Looks up by id alone and builds the area from the first row with
		/// FeatureArea.CreateFromRow; returns null when nothing matches.
		/// </summary>
		protected FeatureArea GetFeatureArea(System.Guid g)
		{
			bool			Ok = true;

			SqlParameter[]	Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@id", g);
			DataSet			ds =_Connection.CallDataSetStoredProc( "TM_GetFeatureAreas", Parms);

			if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
				Ok = false;
      
			if (!Ok)
				return null;
			else
				return FeatureArea.CreateFromRow(ds.Tables[0].Rows[0]);
		}

		public bool AddFeatureArea(FeatureArea NewFeature, FeatureArea ParentFeature)
		{
			bool							RetVal = true;
			// One output parameter object goes into whichever array is built, so its Value can be
			// read after the call.
			SqlParameter					IdParam = _Connection.CreateOutputParameter("@id", SqlDbType.UniqueIdentifier);
			SqlParameter[]					Parms = null;

			// create the arrays
			if (ParentFeature != null)
			{
				// get it's ID first, then add it
				if (ParentFeature.HasValidSqlId == false)
				{
					// A parent not yet known to the database is resolved by name and product with
					// the same lookup as SyncFeatureArea, outside the transaction. This lookup
					// never runs for a parent that already has a valid id.
					SqlParameter[]	pParms = new SqlParameter[2];

					pParms[0] = new SqlParameter("@name", ParentFeature.Name);
					pParms[1] = new SqlParameter("@product", ParentFeature.Product);
					DataSet			ds =_Connection.CallDataSetStoredProc( "TM_GetFeatureAreas", pParms);

					// No matching parent sets RetVal false, so the insert is skipped, but the
					// transaction below is still opened and then rolled back.
					if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
						RetVal = false;

					if (RetVal)
					{
						foreach (DataRow dr in ds.Tables[0].Rows)
						{			
							ParentFeature.Guid = (Guid)dr["ID"];
							ParentFeature.HasValidSqlId = true;
							if (ParentFeature.Description == null)
								ParentFeature.Description = dr["Description"].ToString();
						}
					}
				}

				// The parent is linked by its Guid, which the lookup above may just have filled
				// in.
				Parms = new SqlParameter[6];

				Parms[0] = new SqlParameter("@guid", NewFeature.Guid);
				Parms[1] = new SqlParameter("@name", NewFeature.Name);
				Parms[2] = new SqlParameter("@description", NewFeature.Description);
				Parms[3] = new SqlParameter("@product", NewFeature.Product);
				Parms[4] = new SqlParameter("@parentfeature", ParentFeature.Guid);
				Parms[5] = IdParam;
			}
			else
			{
				// With no parent, the @parentfeature parameter is left out of the call.
				Parms = new SqlParameter[5];
				Parms[0] = new SqlParameter("@guid", NewFeature.Guid);
				Parms[1] = new SqlParameter("@name", NewFeature.Name);
				Parms[2] = new SqlParameter("@description", NewFeature.Description);
				Parms[3] = new SqlParameter("@product", NewFeature.Product);
				Parms[4] = IdParam;
			}

			_Connection.BeginTransaction();

			if (RetVal)
			{
				RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeAddFeatureArea", Parms);
			}

			if (RetVal)
			{
				// The database may return its own id. When it does, that id replaces the client
				// Guid; otherwise the Guid that was sent is kept. HasValidSqlId is set either way
				// once the call succeeds.
				if (!(IdParam.Value is DBNull) && IdParam.Value != null)
				{
					NewFeature.Guid = (System.Guid)IdParam.Value;
				}
				NewFeature.HasValidSqlId = true;
			}

			if (RetVal == false)
			{
				_Connection.RollbackTransaction();
			}
			else
			{
				_Connection.EndTransaction();
			}

			return RetVal;
		}		


		public bool UpdateFeatureArea(FeatureArea Feature)
		{
			bool							RetVal = false;
			
			_Connection.BeginTransaction();

			// Sends only Guid, name and description; product and parent are not part of the call.
			SqlParameter[] Parms = new SqlParameter[3];

			Parms[0] = new SqlParameter("@id", Feature.Guid);
			Parms[1] = new SqlParameter("@name", Feature.Name);
			Parms[2] = new SqlParameter("@description", Feature.Description);

			RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeUpdateFeatureArea", Parms);

			if (RetVal == false)
			{
				_Connection.RollbackTransaction();
			}
			else
			{
				_Connection.EndTransaction();
			}

			return RetVal;
		}		


		public ArrayList GetFeatureAreas(Product p)
		{
			ArrayList		retval = new ArrayList();

			SqlParameter[] Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@product", p.Name);
			DataSet			ds =_Connection.CallDataSetStoredProc( "TM_GetFeatureAreas", Parms);
      
			// The dataset is not checked for null, so a failed read throws NullReferenceException
			// instead of giving an empty list.
			foreach (DataRow dr in ds.Tables[0].Rows)
			{			
				FeatureArea		f = new FeatureArea(dr["Name"].ToString(), dr["Description"].ToString());
				f.Guid = (Guid)dr["ID"];
				f.HasValidSqlId = true;
				f.Product = dr["Product"].ToString();

				// Each area costs one more procedure call to fetch its parent, so N areas mean N+1
				// calls. A parent result with no rows makes Rows[0] throw.
				Parms = new SqlParameter[1];

				Parms[0] = new SqlParameter("@id", f.Guid);
				DataSet	r =_Connection.CallDataSetStoredProc( "TM_GetFeatureAreaParent", Parms);
			
				f.ParentGuid = (Guid)r.Tables[0].Rows[0]["ID"];
				// IsRoot is read as text and parsed as an integer: "0" gives false and any other
				// integer gives true.
				f.RootFeature = (int.Parse(dr["IsRoot"].ToString()) == 0 ? false : true) ;
				retval.Add(f);
			}

			return retval;
		}


		public FeatureArea GetRootFeatureArea(Product p)
		{
			ArrayList		retval = new ArrayList();

			SqlParameter[] Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@product", p.Name);
			DataSet			ds =_Connection.CallDataSetStoredProc( "TM_GetChildFeatureAreas", Parms);

			foreach (DataRow dr in ds.Tables[0].Rows)
			{			
				FeatureArea		f = new FeatureArea(dr["Name"].ToString(), dr["Description"].ToString());
				f.Guid = (Guid)dr["ID"];
				f.HasValidSqlId = true;
				f.Product = dr["Product"].ToString();
				f.RootFeature = true;
				retval.Add(f);
			}

			if (retval.Count == 0)
				return null;
			return (FeatureArea)retval[0];
		}


		public ArrayList GetChildFeatureAreas(FeatureArea fa)
		{
			// Syncing first fills in the Guid of an area known only by name and product, which the
			// @id lookup below needs.
			SyncFeatureArea(fa);

			ArrayList		retval = new ArrayList();

			SqlParameter[]	Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@id", fa.Guid);
			DataSet			ds =_Connection.CallDataSetStoredProc( "TM_GetChildFeatureAreas", Parms);

			foreach (DataRow dr in ds.Tables[0].Rows)
			{			
				FeatureArea		f = new FeatureArea(dr["Name"].ToString(), dr["Description"].ToString());
				f.Guid = (Guid)dr["ID"];
				f.HasValidSqlId = true;
				f.Product = dr["Product"].ToString();
				// Children take the parent's Guid directly instead of a separate parent lookup,
				// unlike GetFeatureAreas.
				f.ParentGuid = fa.Guid;
				// Here IsRoot is cast straight to bool, so the column must arrive as a boolean
				// value.
				f.RootFeature = (bool)dr["IsRoot"];
				retval.Add(f);
			}

			return retval;
		}


		public bool RemoveFeatureArea(FeatureArea a, bool Recurse)
		{
			// Synced before anything else so that the recursion and the final removal both use the
			// database Guid.
			SyncFeatureArea(a);

			// Removal is depth-first: all child areas and their subtrees, then this area's threat
			// models, then the area itself, each step committing on its own. An exception while
			// removing dependants returns false before this area is touched. False results from
			// the child calls are not checked.
			if (Recurse)
			{
				try
				{
					ArrayList		ChildFeatures;

					// get all the feature areas
					ChildFeatures = GetChildFeatureAreas(a);

					// remove each child feature area, recursively
					foreach (FeatureArea f in ChildFeatures)
					{
						RemoveFeatureArea(f, Recurse);
					}

					ArrayList	ThreatModels;

					ThreatModels = GetThreatModels(a);
					foreach (ThreatModel tm in ThreatModels)
					{
						RemoveThreatModel(tm);
					}
				}
				catch(Exception Ex)
				{
					return false;
				}			
			}

			bool	RetVal = false;
			
			_Connection.BeginTransaction();

			SqlParameter[] Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@id", a.Guid);

			RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeRemoveFeatureArea", Parms);

			if (RetVal == false)
			{
				_Connection.RollbackTransaction();
			}
			else
			{
				_Connection.EndTransaction();
			}

			return RetVal;
		}


		public bool RemoveFeatureArea(FeatureArea a)
		{
			return RemoveFeatureArea(a, true);
		}


		public bool AddThreatModel(FeatureArea f, ThreatModel tm)
		{
			// The sync fills f's Guid from the database before it is sent as @featurearea. With f
			// null, that parameter is left out.
			SyncFeatureArea(f);

			SqlParameter					PlistIdParam = _Connection.CreateOutputParameter("@id", SqlDbType.UniqueIdentifier);
			SqlParameter[]					Parms = null;

			if (f != null)
			{
				Parms = new SqlParameter[7];

				Parms[0] = new SqlParameter("@guid", tm.Guid);
				Parms[1] = new SqlParameter("@name", tm.Name);
				Parms[2] = new SqlParameter("@product", tm.Product);
				// The owner is sent by its NameInDb, or as null when there is no owner.
				Parms[3] = new SqlParameter("@owner", (tm.Owner == null ? null : tm.Owner.NameInDb));
				Parms[4] = new SqlParameter("@description", tm.Description);
				Parms[5] = new SqlParameter("@featurearea", f.Guid);
				Parms[6] = PlistIdParam;
			}
			else
			{
				Parms = new SqlParameter[6];

				Parms[0] = new SqlParameter("@guid", tm.Guid);
				Parms[1] = new SqlParameter("@name", tm.Name);
				Parms[2] = new SqlParameter("@product", tm.Product);
				Parms[3] = new SqlParameter("@owner", (tm.Owner == null ? null : tm.Owner.NameInDb));
				Parms[4] = new SqlParameter("@description", tm.Description);
				Parms[5] = PlistIdParam;
			}

			bool	RetVal = false;

			_Connection.BeginTransaction();

			RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeAddThreatModel", Parms);

			if (RetVal)
			{
				// The commit happens before the output id is read. A returned id replaces tm.Guid,
				// so callers holding the old Guid must read it again.
				_Connection.EndTransaction();
				if (!(PlistIdParam.Value is DBNull) && PlistIdParam.Value != null)
				{
					tm.Guid = (System.Guid)PlistIdParam.Value;
				}
				tm.HasValidSqlId = true;
			}
			else
			{
				_Connection.RollbackTransaction();
			}

			return RetVal;
		}		


		public bool UpdateThreatModel(ThreatModel tm)
		{
			bool				RetVal = false;

			_Connection.BeginTransaction();

			SqlParameter[]		Parms = new SqlParameter[5];

			Parms[0] = new SqlParameter("@id", tm.Guid);
			Parms[1] = new SqlParameter("@name", tm.Name);
			Parms[2] = new SqlParameter("@description", tm.Description);
			// @ownedby is null when there is no owner or the owner has no NameInDb; @version
			// carries tm.Version.
			Parms[3] = new SqlParameter("@ownedby", (tm.Owner == null || tm.Owner.NameInDb == null) ? null : tm.Owner.NameInDb);
			Parms[4] = new SqlParameter("@version", tm.Version);

			RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeUpdateThreatModel", Parms);

			if (RetVal)
			{
				_Connection.EndTransaction();
			}
			else
			{
				_Connection.RollbackTransaction();
			}

			return RetVal;
		}

		public bool RemoveThreatModel(ThreatModel tm)
		{
			SqlParameter[]	Parms = null;
			Guid			g;
			DataSet			ds;

			// A threat model not yet marked as stored is found by product and name, outside the
			// transaction, and the first match's id is used. With no match the method returns
			// false without opening a transaction.
			if (tm.HasValidSqlId == false)
			{
				Parms = new SqlParameter[2];

				Parms[0] = new SqlParameter("@product", tm.Product);
				Parms[1] = new SqlParameter("@name", tm.Name);
				ds = _Connection.CallDataSetStoredProc( "TM_GetThreatModels", Parms);

				if (ds.Tables[0] == null || ds.Tables[0].Rows.Count == 0)
				{
					return false;
				}
				g = (Guid)ds.Tables[0].Rows[0]["ID"];
			}
			else
				g = tm.Guid;

			Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@id", g);

			bool	RetVal = false;
			
			_Connection.BeginTransaction();

			RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeRemoveThreatModel", Parms);

			if (RetVal)
			{
				_Connection.EndTransaction();
			}
			else
			{
				_Connection.RollbackTransaction();
			}

			return RetVal;
		}

		/// <summary>
		/// Three overloads call the same procedure, each with a different single filter: product
		/// name, feature area Guid, or threat model name. Which rows match is decided by the
		/// procedure.
		/// </summary>
		public ArrayList	GetThreatModels(Product p)
		{
			ArrayList		retval = new ArrayList();

			SqlParameter[]	Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@product", p.Name);
			DataSet			ds =_Connection.CallDataSetStoredProc( "TM_GetThreatModels", Parms);
      
			foreach (DataRow dr in ds.Tables[0].Rows)
			{			
				ThreatModel	tm = ThreatModel.CreateFromRow(dr);

				retval.Add(tm);
			}

			return retval;
		}


		public ArrayList	GetThreatModels(FeatureArea f)
		{
			// Synced first so that f.Guid is the database id used as the filter.
			SyncFeatureArea(f);

			ArrayList		retval = new ArrayList();

			SqlParameter[]	Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@featurearea", f.Guid);
			DataSet			ds =_Connection.CallDataSetStoredProc( "TM_GetThreatModels", Parms);
      
			foreach (DataRow dr in ds.Tables[0].Rows)
			{			
				ThreatModel	tm = ThreatModel.CreateFromRow(dr);

				retval.Add(tm);
			}

			return retval;
		}


		public ArrayList	GetThreatModels(string name)
		{
			ArrayList		retval = new ArrayList();

			SqlParameter[]	Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@name", name);
			DataSet			ds =_Connection.CallDataSetStoredProc( "TM_GetThreatModels", Parms);
      
			foreach (DataRow dr in ds.Tables[0].Rows)
			{			
				ThreatModel	tm = ThreatModel.CreateFromRow(dr);

				retval.Add(tm);
			}

			return retval;
		}


		/// <summary>
		/// Returns the first row for the id, or null when nothing matches.
		/// </summary>
		public ThreatModel	GetThreatModel(Guid g)
		{
			SqlParameter[]	Parms = new SqlParameter[1];
			DataSet			ds;

			Parms[0] = new SqlParameter("@id", g);
			ds = _Connection.CallDataSetStoredProc( "TM_GetThreatModels", Parms);

			if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
				return null;
			
			return ThreatModel.CreateFromRow(ds.Tables[0].Rows[0]);
		}

		
		/// <summary>
		/// Merges the database's threat models for a feature area into feature.ThreatModels.
		/// Without Refresh every model is appended, so calling twice lists each one twice. With
		/// Refresh, local models are matched by Guid and updated in place with Copy, so existing
		/// references stay valid; unknown ones are added and local ones the database no longer has
		/// are removed. Example: with local {A, B} and database {B, C}, B is copied and C added,
		/// giving {A, B, C}; then A is removed, leaving {B, C}.
		/// </summary>
		public void			AddThreatModels(FeatureArea feature, bool Refresh)
		{
			ArrayList	tms = this.GetThreatModels(feature);

			foreach (ThreatModel tm in tms)
			{
				if (Refresh)
				{
					ArrayList		LocalModels = feature.ThreatModels;
					bool		Found = false;

					foreach (ThreatModel t in LocalModels)
					{
						if (tm.Guid == t.Guid)
						{
							t.Copy(tm);
							Found = true;
						}
					}

					if (!Found)
					{
						feature.AddThreatModel(tm);
					}
				}
				else
				{
					feature.AddThreatModel(tm);
				}
			}

			// remove any that don't belong (in case refreshing)
			if (Refresh)
			{
				// Iterates a snapshot so that RemoveThreatModel can change feature.ThreatModels
				// without breaking the enumeration.
				ArrayList		LocalModels = new ArrayList(feature.ThreatModels);
				bool			Found;

				foreach (ThreatModel t in LocalModels)
				{
					Found = false;
					foreach (ThreatModel tm in tms)
					{
						if (tm.Guid == t.Guid)
						{
							Found = true;
						}
					}

					if (!Found)
					{
						feature.RemoveThreatModel(t);
					}
				}
			}
		}


		/// <summary>
		/// Builds or merges the child feature areas under feature, recursing through the whole
		/// subtree. When GetThreatModels is set, it also loads each child's threat models. Matching
		/// and removal by Guid follow the same rules as AddThreatModels.
		/// </summary>
		public void	AddSubFeatures(FeatureArea feature, bool GetThreatModels, bool Refresh)
		{
			ArrayList		features = this.GetChildFeatureAreas(feature);

			foreach (FeatureArea f in features)
			{
				// In refresh mode nothing recurses in this loop. All recursion happens in the pass
				// below, which also reaches the children added here.
				if (Refresh)
				{
					ArrayList		LocalFeatures = feature.ChildFeatures;
					bool		Found = false;

					foreach (FeatureArea c in LocalFeatures)
					{
						if (f.Guid == c.Guid)
						{
							c.Copy(f);
							Found = true;
						}
					}

					if (!Found)
					{
						feature.AddChildFeatureArea(f);
					}
				}
				else
				{
					// Without Refresh, each child is added and then filled at once: threat models
					// first, then its own children.
					feature.AddChildFeatureArea(f);

					if (GetThreatModels)
					{
						this.AddThreatModels(f, Refresh);
					}

					this.AddSubFeatures(f, GetThreatModels, Refresh);
				}
			}

			if (Refresh)
			{
				// The snapshot covers every local child, including ones about to be removed. Each
				// one is therefore refreshed recursively, with its database queries, before the
				// check that may drop it.
				ArrayList		LocalFeatures = new ArrayList(feature.ChildFeatures);
				bool			Found;

				foreach (FeatureArea c in LocalFeatures)
				{
					if (GetThreatModels)
					{
						this.AddThreatModels(c, Refresh);
					}

					this.AddSubFeatures(c, GetThreatModels, Refresh);

					Found = false;
					foreach (FeatureArea f in features)
					{
						if (f.Guid == c.Guid)
						{
							Found = true;
						}
					}

					if (!Found)
					{
						feature.RemoveChildFeatureArea(c);
					}
				}
			}
		}


		/// <summary>
		/// A null or empty product name loads every product; any other name is passed to
		/// GetProducts as a filter.
		/// </summary>
		public ArrayList GetTreeFromDb(string product, bool GetFeatures, bool GetThreatModels)
		{
			ArrayList	ProductTree = null;

			if (product == null || product == "")
			{
				ProductTree = this.GetProducts();
			}
			else
			{
				ProductTree = this.GetProducts(product);
			}

			if (ProductTree == null)
				return null;

			FeatureArea	rfa;

			foreach (Product p in ProductTree)
			{
				rfa = this.GetRootFeatureArea(p);
				// A product with no root feature area is returned with RootFeature as GetProducts
				// built it.
				if (rfa != null)
				{
					p.RootFeature = rfa;
				
					// AddSubFeatures loads threat models for all descendants when asked, but never
					// the root's own; those come from the call below. With GetFeatures false and
					// GetThreatModels true, only the root's threat models are loaded.
					if (GetFeatures)
					{
						this.AddSubFeatures(p.RootFeature, GetThreatModels, false);
					}

					if (GetThreatModels)
					{
						this.AddThreatModels(p.RootFeature, false);
					}
				}
			}

			return ProductTree;
		}



		/// <summary>
		/// Refreshes a caller-owned product tree in place from the database. Products are matched
		/// by Name. A matched local product is updated with Copy and kept, so references to it stay
		/// valid. Database products missing locally are added only when GetNewProducts is true.
		/// Local products the database no longer has are dropped, because the list is rebuilt from
		/// NewTree.
		/// </summary>
		public void RefreshTreeFromDb(ArrayList ProductTree, bool GetNewProducts)
		{
			// since this is a Refresh, we don't want to stop after the first product
			ArrayList	NewTree = new ArrayList();
			ArrayList	DbProductTree = null;

			DbProductTree = this.GetProducts();

			foreach (Product p in DbProductTree)
			{
				// determine if we have this product already, so we don't repeat
				// if we do already the know about it, then refresh it.  If it is missing
				// then we need to determine if we should add it from the database.
				Product		tp = null;
				bool		Found = false;

				// Every local product with the same name is updated and added, so duplicate names
				// in the local list stay duplicated.
				foreach (Product t in ProductTree)
				{
					if (p.Name == t.Name)
					{
						Found = true;
						t.Copy(p);
						NewTree.Add(t);
						tp = t;
					}
				}

				if (!Found)
				{
					if (GetNewProducts)
					{
						tp = p;
						NewTree.Add(p);
					}
				}

				if (tp != null)
				{
					// Now process the data.  It's either an existing product that needs to be
					// refreshed or a new product that needs to be added with all of its features
					FeatureArea	rfa = tp.RootFeature;

					// An existing local root feature area is reused so that its subtree is merged
					// rather than replaced. Only a product without one has it read from the
					// database.
					if (rfa == null)
					{
						rfa = this.GetRootFeatureArea(tp);
					}

					// get it!!!
					if (rfa != null)
					{
						tp.RootFeature = rfa;
						// Refresh mode merges the whole subtree and its threat models. The second
						// call handles the threat models attached to the root itself, which
						// AddSubFeatures does not touch.
						this.AddSubFeatures(tp.RootFeature, true, true);
						this.AddThreatModels(tp.RootFeature, true);
					}
				}
			}

			// now we want to remove any milestone from products
			foreach (Product p in NewTree)
			{
				// query the database and return all milestones holding this projects name
				ArrayList	Milestones;

				// Milestones are not merged: each product's list is cleared and refilled from the
				// database, so local milestone objects are replaced.
				Milestones = this.GetMilestones(p);

				// remove all existing milestones
				p.Milestones.Clear();

				// add all of these instead
				foreach (Milestone m in Milestones)
				{
					p.Milestones.Add(m);
				}
			}

			// clear the original in case items from the DB are no longer present
			ProductTree.Clear();

			// now merge back with the app tree
			ProductTree.AddRange(NewTree);
		}

	
		/// <summary>
		/// Uploads the threat models of one local feature area that the database copy lacks,
		/// matching by Guid against DbFeature. A null DbFeature makes every local model count as
		/// missing. Missing ones are added under Feature, and existing ones are updated only when
		/// UpdateExisting is set. A failure is recorded but does not stop the loop: with three
		/// models where the second fails, all three are still tried and the result is false.
		/// </summary>
		public bool UploadMissingThreatModelNodes(FeatureArea Feature, FeatureArea DbFeature, bool UpdateExisting)
		{
			bool	RetVal = true;
			bool	RetVal2 = false;

			ArrayList	DbThreatModels = new ArrayList();

			if (DbFeature != null)
			{
				DbThreatModels = DbFeature.ThreatModels;
			}

			// this should always be a valid node since we've been passed the feature area as a parent
			foreach (ThreatModel tm in Feature.ThreatModels)
			{
				bool	ThreatModelFound = false;
				foreach (ThreatModel d in DbThreatModels)
				{
					if (d.Guid == tm.Guid)
					{
						ThreatModelFound = true;
						break;
					}
				}

				if (ThreatModelFound == false)
				{
					// AddThreatModel may replace tm.Guid with the id the database returns.
					RetVal2 = this.AddThreatModel(Feature, tm);

					if (RetVal2 == false)
					{
						RetVal = false;
					}
				}
				else if (UpdateExisting)
				{
					RetVal2 = this.UpdateThreatModel(tm);

					if (RetVal2 == false)
					{
						RetVal = false;
					}
				}					
			}

			return RetVal;
		}

		/// <summary>
		/// Walks the local child areas of Feature depth-first, adding or updating each one and then
		/// recursing into it. Feature itself is not added or updated here.
		/// </summary>
		public bool UploadMissingFeatureAreaNodes(FeatureArea Feature, FeatureArea DbFeature, bool UpdateExisting)
		{
			bool	RetVal = true;
			bool	RetVal2 = false;

			ArrayList	DbChildFeatures = new ArrayList();

			if (DbFeature != null)
			{
				DbChildFeatures = DbFeature.ChildFeatures;
			}

			foreach (ThreatModeling.Info.FeatureArea fa in Feature.ChildFeatures)
			{
				bool	FeatureFound = false;
				FeatureArea	DbChild = null;

				foreach (ThreatModeling.Info.FeatureArea dfa in DbChildFeatures)
				{
					if (dfa.Guid == fa.Guid)
					{
						DbChild = dfa;
						FeatureFound = true;
						break;
					}
				}

				// A newly added child has no database counterpart, so DbChild stays null and the
				// recursion below treats its whole subtree as missing.
				if (FeatureFound == false)
				{
					// Adding the child first sets its HasValidSqlId. When it becomes the parent in
					// the recursive call, AddFeatureArea then links grandchildren by its Guid
					// instead of looking it up by name.
					RetVal2 = this.AddFeatureArea(fa, Feature);

					if (RetVal2 == false)
					{
						RetVal = false;
					}
				}
				else if (UpdateExisting)
				{
					RetVal2 = this.UpdateFeatureArea(fa);

					if (RetVal2 == false)
					{
						RetVal = false;
					}
				}					

				RetVal2 = this.UploadMissingFeatureAreaNodes(fa, DbChild, UpdateExisting);

				if (RetVal2 == false)
				{
					RetVal = false;
				}

				RetVal2 = this.UploadMissingThreatModelNodes(fa, DbChild, UpdateExisting);

				if (RetVal2 == false)
				{
					RetVal = false;
				}
			}

			return RetVal;
		}

		/// <summary>
		/// Milestones are matched by Guid and only ever added, never updated.
		/// </summary>
		public bool UploadMissingMilestoneNodes(Product Product, Product DbProduct)
		{
			bool		RetVal = true;
			bool		RetVal2 = false;

			ArrayList	DbMilestones = new ArrayList();

			if (DbProduct != null)
			{
				DbMilestones = DbProduct.Milestones;
			}

			foreach (Milestone m in Product.Milestones)
			{
				bool	Found = false;

				foreach (Milestone ms in DbMilestones)
				{
					if (ms.Guid == m.Guid)
					{
						Found = true;
						break;
					}
				}

				// if the milestone wasn't found
				if (Found == false)
				{
					// The milestone is tied to the local product's name before it is sent.
					m.Product = Product.Name;
					RetVal2 = this.AddMilestone(m);

					if (RetVal2 == false)
					{
						RetVal = false;
					}
				}
			}

			return RetVal;
		}

		/// <summary>
		/// Uploads a whole local product tree. The database tree, with features and threat models,
		/// is read once before any change, so comparisons use that state and not what this run has
		/// added. Products are matched by Name. A missing product is added together with its root
		/// feature area, and then its milestones and feature subtree are uploaded. Any failure
		/// makes the result false while the remaining products are still processed.
		/// </summary>
		public bool UploadMissingProductNodes(ArrayList Products, bool UpdateExisting)
		{
			bool		RetVal = true;
			bool		RetVal2 = false;

			ArrayList	DbProducts = null;

			// GetTreeFromDb does not call GetMilestones, so each DbProduct.Milestones holds only
			// what the Product constructor gives it.
			DbProducts = this.GetTreeFromDb(null, true, true);

			if (DbProducts == null)
			{
				DbProducts = new ArrayList();
			}

			foreach (Product np in Products)
			{
				bool	ProductFound = false;
				Product	DbProduct = null;

				foreach (Product dnp in DbProducts)
				{
					if (dnp.Name == np.Name)
					{
						DbProduct = dnp;
						ProductFound = true;
						break;
					}
				}

				if (ProductFound == false)
				{
					RetVal2 = this.AddProduct(np);

					if (RetVal2 == false)
					{
						RetVal = false;
					}
				}
				else if (UpdateExisting)
				{
					RetVal2 = this.UpdateProduct(np);

					if (RetVal2 == false)
					{
						RetVal = false;
					}
				}	

				RetVal2 = this.UploadMissingMilestoneNodes(np, DbProduct);
					
				if (RetVal2 == false)
				{
					RetVal = false;
				}

				// A product that was just added has no database counterpart, so its whole feature
				// subtree is uploaded as missing.
				RetVal2 = this.UploadMissingFeatureAreaNodes(np.RootFeature, (ProductFound ? DbProduct.RootFeature : null), UpdateExisting);

				if (RetVal2 == false)
				{
					RetVal = false;
				}
			}

			return RetVal;
		}

    
		/// <summary>
		/// The user is stored with user name, domain and NameInDb; the other user methods refer to
		/// it by NameInDb alone.
		/// </summary>
		public bool	AddUser(User user)
		{
			bool							RetVal = false;
			
			_Connection.BeginTransaction();

			SqlParameter[] Parms = new SqlParameter[3];

			Parms[0] = new SqlParameter("@username", user.UserName);
			Parms[1] = new SqlParameter("@userdomain", user.UserDomain);
			Parms[2] = new SqlParameter("@nameindb", user.NameInDb);

			RetVal = _Connection.CallNonQueryStoredProc( "TM_AddConfiguredUser", Parms);

			if (RetVal)
			{
				_Connection.EndTransaction();
			}
			else
			{
				_Connection.RollbackTransaction();
			}

			return RetVal;
		}


		public bool	RemoveUser(User user)
		{
			bool			RetVal = false;
			
			_Connection.BeginTransaction();

			SqlParameter[]  Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@nameindb", user.NameInDb);

			RetVal = _Connection.CallNonQueryStoredProc( "TM_RemoveConfiguredUser", Parms);

			if (RetVal)
			{
				_Connection.EndTransaction();
			}
			else
			{
				_Connection.RollbackTransaction();
			}

			return RetVal;
		}
	

		/// <summary>
		/// Returns null when no user matches. Otherwise it builds the user from the first row and
		/// asks the database separately whether that user is an admin.
		/// </summary>
		public User	GetUser(string NameInDb)
		{
			SqlParameter[]		Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@nameindb", NameInDb);
			DataSet				ds =_Connection.CallDataSetStoredProc( "TM_GetConfiguredUsers", Parms);

			if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
				return null;

			DataRow	dr = ds.Tables[0].Rows[0];

			User	u = new User(dr["UserName"].ToString(), dr["UserDomain"].ToString(),
				dr["NameInDb"].ToString());
      
			bool	IsAdmin = false;

			// The result of the admin check is ignored; after a failed check IsAdmin stays false.
			IsUserAdmin(u, ref IsAdmin);
			u.IsAdmin = IsAdmin;

			return u;
		}

		/// <summary>
		/// Passes no parameters. Returns null when the read fails but an empty list when it
		/// succeeds with no rows. Each user costs one more call for the admin check.
		/// </summary>
		public ArrayList GetUsers()
		{
			ArrayList			retval = new ArrayList();
			DataSet				ds = _Connection.CallDataSetStoredProc( "TM_GetConfiguredUsers", null);

			if (ds == null || ds.Tables == null || ds.Tables.Count < 1)
				return null;

			foreach (DataRow dr in ds.Tables[0].Rows)
			{			
				User		u = new User(dr["UserName"].ToString(), dr["UserDomain"].ToString(),
					dr["NameInDb"].ToString());
      
				bool		IsAdmin = false;

				IsUserAdmin(u, ref IsAdmin);
				u.IsAdmin = IsAdmin;

				retval.Add(u);
			}

			return retval;
		}


		/// <summary>
		/// Merges the database's users into the caller's list in place, matched by NameInDb. A
		/// matched local user has only IsAdmin updated; its other fields stay as they were. Unknown
		/// database users are appended. With DeleteMissing, local users the database lacks are
		/// removed. Returns false only when the read fails, and then Users is untouched.
		/// </summary>
		public bool RefreshUsers(ArrayList Users, bool DeleteMissing)
		{
			ArrayList			dbusers = new ArrayList();
			DataSet				ds = _Connection.CallDataSetStoredProc( "TM_GetConfiguredUsers", null);

			if (ds == null || ds.Tables == null || ds.Tables.Count < 1)
				return false;

			foreach (DataRow dr in ds.Tables[0].Rows)
			{			
				User		u = new User(dr["UserName"].ToString(), dr["UserDomain"].ToString(),
					dr["NameInDb"].ToString());
      
				bool		IsAdmin = false;

				IsUserAdmin(u, ref IsAdmin);
				u.IsAdmin = IsAdmin;

				dbusers.Add(u);
			}

			// now step through our internal list
			foreach (User du in dbusers)
			{
				bool	Found = false;
				foreach (User u in Users)
				{
					if (u.NameInDb == du.NameInDb)
					{
						u.IsAdmin = du.IsAdmin;
						Found = true;
						break;
					}
				}

				if (Found == false)
				{
					Users.Add(du);
				}
			}

			// if we need to delete missing
			if (DeleteMissing == true)
			{
				// now step through our internal list again
				ArrayList	ToDelete = new ArrayList();

				// Users to delete are collected first and removed afterwards, because removing
				// from Users inside the foreach over it would make the ArrayList enumerator throw
				// InvalidOperationException.
				foreach (User u in Users)
				{
					bool	Found = false;

					foreach (User du in dbusers)
					{
						if (du.NameInDb == u.NameInDb)
						{
							Found = true;
							break;
						}
					}
					
					if (Found == false)
					{
						ToDelete.Add(u);
					}
				}

				// remove deleted users
				foreach (User u in ToDelete)
				{
					Users.Remove(u);
				}
			} 

			return true;
		}


		/// <summary>
		/// The return value says whether the procedure call succeeded; the admin flag comes back
		/// through isadmin. isadmin is set false first so that it is defined even on failure. No
		/// transaction is opened.
		/// </summary>
		public bool IsUserAdmin(User user, ref bool isadmin)
		{
			bool		RetVal = false;
			isadmin = false;

			SqlParameter	r = _Connection.CreateOutputParameter("@result", System.Data.SqlDbType.Bit);
			SqlParameter[]  Parms = new SqlParameter[2];

			Parms[0] = new SqlParameter("@nameindb", user.NameInDb);
			Parms[1] = r;

			RetVal = _Connection.CallNonQueryStoredProc( "TM_IsUserAdmin", Parms);

			// A DBNull in the output parameter would make the bool cast throw
			// InvalidCastException.
			if (RetVal)
				isadmin = (bool)r.Value;
			else
				isadmin = false;

			return RetVal;
		}
				  


		public bool	GrantAdmin(User user)
		{
			bool			RetVal = false;
			
			_Connection.BeginTransaction();

			SqlParameter[]  Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@nameindb", user.NameInDb);

			RetVal = _Connection.CallNonQueryStoredProc( "TM_AddUserToAdmins", Parms);

			// The local flag changes only after the procedure succeeds, before the commit.
			if (RetVal)
			{
				user.IsAdmin = true;
			}

			if (RetVal)
			{
				_Connection.EndTransaction();
			}
			else
			{
				_Connection.RollbackTransaction();
			}

			return RetVal;
		}


		public bool	RevokeAdmin(User user)
		{
			bool			RetVal = false;
			
			_Connection.BeginTransaction();

			SqlParameter[]  Parms = new SqlParameter[1];

			Parms[0] = new SqlParameter("@nameindb", user.NameInDb);

			RetVal = _Connection.CallNonQueryStoredProc( "TM_RemoveUserFromAdmins", Parms);

			// As in GrantAdmin, the local flag is cleared only after the procedure succeeds.
			if (RetVal)
			{
				user.IsAdmin = false;
			}

			if (RetVal)
			{
				_Connection.EndTransaction();
			}
			else
			{
				_Connection.RollbackTransaction();
			}

			return RetVal;
		}

		/// <summary>
		/// Returns null when the read fails or yields no rows. With several rows, the last row's
		/// description wins.
		/// </summary>
		protected string GetRoleDescription(string role)
		{
			string		RetVal = null;
			SqlParameter[]	Parms = new SqlParameter[1];
			DataSet			ds;

			Parms[0] = new SqlParameter("@name", role);
			ds = _Connection.CallDataSetStoredProc( "TM_GetRoleDescription", Parms);
	
			if (ds == null || ds.Tables == null || ds.Tables.Count < 1)
				return null;

			foreach (DataRow dr in ds.Tables[0].Rows)
			{			
				RetVal = dr["Description"].ToString();
			}

			return RetVal;
		}


		/// <summary>
		/// Lists the users who are direct members of the role, making one more call per user for
		/// the admin flag.
		/// </summary>
		public ArrayList GetUsersInRole(Role role)
		{
			ArrayList			retval = new ArrayList();
			SqlParameter[]		Parms = new SqlParameter[1];
			DataSet				ds;
  
			Parms[0] = new SqlParameter("@role", role.Name);
			ds = _Connection.CallDataSetStoredProc( "TM_GetRoleMembers", Parms);

			if (ds == null || ds.Tables == null || ds.Tables.Count < 1)
				return null;

			foreach (DataRow dr in ds.Tables[0].Rows)
			{			
				User			u = new User(dr["UserName"].ToString(), dr["UserDomain"].ToString(), dr["NameInDb"].ToString());

				bool			IsAdmin = false;

				IsUserAdmin(u, ref IsAdmin);
				u.IsAdmin = IsAdmin;

				retval.Add(u);
			}

			return retval;
		}

		/// <summary>
		/// Lists the roles that are members of the given role, reading each one's type flags with
		/// another call.
		/// </summary>
		public ArrayList GetRolesInRole(Role role)
		{
			ArrayList		retval = new ArrayList();

			SqlParameter[]		Parms = new SqlParameter[1];
			DataSet				ds;

			Parms[0] = new SqlParameter("@role", role.Name);
			ds = _Connection.CallDataSetStoredProc( "TM_GetRoleMemberRoles", Parms);

			if (ds == null || ds.Tables == null || ds.Tables.Count < 1)
				return null;

			foreach (DataRow dr in ds.Tables[0].Rows)
			{			
				Role		r = new Role(dr["Name"].ToString(), dr["Description"].ToString());

				GetRoleType(r);

				retval.Add(r);
			}

			return retval;
		}

		/// <summary>
		/// Reads three bit outputs describing the role. On failure the role's flags are left as
		/// they were, and a DBNull in any output would make its bool cast throw.
		/// </summary>
		protected void GetRoleType(Role role)
		{
			SqlParameter	IsAdmin = _Connection.CreateOutputParameter("@admin", System.Data.SqlDbType.Bit);
			SqlParameter	IsReadOnly = _Connection.CreateOutputParameter("@readonly", System.Data.SqlDbType.Bit);
			SqlParameter	IsReadWrite = _Connection.CreateOutputParameter("@readwrite", System.Data.SqlDbType.Bit);
			SqlParameter[]	Parms = new SqlParameter[4];

			Parms[0] = new SqlParameter("@name", role.Name);
			Parms[1] = IsAdmin;
			Parms[2] = IsReadOnly;
			Parms[3] = IsReadWrite;

			bool	RetVal = _Connection.CallNonQueryStoredProc( "TM_GetRoleType", Parms);

			if (RetVal == true)
			{
				role.IsAdminRole = (bool)IsAdmin.Value;
				role.IsReadOnlyRole = (bool)IsReadOnly.Value;
				role.IsReadWriteRole = (bool)IsReadWrite.Value;
			}
		}

		/// <summary>
		/// Picks the single filter parameter by the object's runtime type: a threat model or
		/// feature area by Guid, a product by name. Any other type, or a failed read, returns null,
		/// which FillPermissions passes on.
		/// </summary>
		public ArrayList GetRoles(object o)
		{
			ArrayList		retval = new ArrayList();

			SqlParameter		Parms = null;
           
			if (o is ThreatModel)
			{
				Parms = new SqlParameter("@threatmodel", ((ThreatModel)o).Guid);
			}
			else if (o is FeatureArea)
			{
				Parms = new SqlParameter("@featurearea", ((FeatureArea)o).Guid);
			}
			else if (o is Product)
			{
				Parms = new SqlParameter("@product", ((Product)o).Name);
			}
			else
				return null;

			DataSet				ds;

			ds = _Connection.CallDataSetStoredProc( "TM_GetRoles", new SqlParameter[] {Parms});

			if (ds == null || ds.Tables == null || ds.Tables.Count < 1)
				return null;

			foreach (DataRow dr in ds.Tables[0].Rows)
			{			
				Role		r = new Role(dr["Name"].ToString(), dr["Description"].ToString());

				GetRoleType(r);

				retval.Add(r);
			}

			return retval;
		}


		/// <summary>
		/// The wrappers from here on pick the object kind (feature area or threat model) and access
		/// level (read-only or read-write) for the protected overloads below.
		/// </summary>
		public ArrayList GetRoUsersInInFeatureArea(FeatureArea fa)
		{
			return GetUsersInRole(fa, null, true, false);
		}


		public ArrayList GetRwUsersInInFeatureArea(FeatureArea fa)
		{
			return GetUsersInRole(fa, null, false, true);
		}


		public ArrayList GetRoUsersInInThreatModel(ThreatModel tm)
		{
			return GetUsersInRole(null, tm, true, false);
		}


		public ArrayList GetRwUsersInInThreatModel(ThreatModel tm)
		{
			return GetUsersInRole(null, tm, false, true);
		}


		public ArrayList GetRoRolesInInFeatureArea(FeatureArea fa)
		{
			return GetRolesInRole(fa, null, true, false);
		}


		public ArrayList GetRwRolesInInFeatureArea(FeatureArea fa)
		{
			return GetRolesInRole(fa, null, false, true);
		}


		public ArrayList GetRoRolesInInThreatModel(ThreatModel tm)
		{
			return GetRolesInRole(null, tm, true, false);
		}


		public ArrayList GetRwRolesInInThreatModel(ThreatModel tm)
		{
			return GetRolesInRole(null, tm, false, true);
		}


		protected ArrayList GetUsersInRole(FeatureArea fa, ThreatModel tm, bool ro, bool rw)
		{
			ArrayList			retval = new ArrayList();
			SqlParameter		Parms = null;
           
			if (fa != null)
			{
				if (ro)
					Parms = new SqlParameter("@ro_featurearea", fa.Guid);
				else if (rw)
					Parms = new SqlParameter("@rw_featurearea", fa.Guid);
			}
			else if (tm != null)
			{
				if (ro)
					Parms = new SqlParameter("@ro_threatmodel", tm.Guid);
				else if (rw)
					Parms = new SqlParameter("@rw_threatmodel", tm.Guid);
			}

			DataSet				ds;

			ds = _Connection.CallDataSetStoredProc( "TM_GetRoleMembers", new SqlParameter[] {Parms});

			if (ds == null || ds.Tables == null || ds.Tables.Count < 1)
				return null;

			foreach (DataRow dr in ds.Tables[0].Rows)
			{			
				User			u = new User(dr["UserName"].ToString(), dr["UserDomain"].ToString(), dr["NameInDb"].ToString());

				bool			IsAdmin = false;

				IsUserAdmin(u, ref IsAdmin);
				u.IsAdmin = IsAdmin;

				retval.Add(u);
			}

			return retval;
		}
	   

		/// <summary>
		/// Chooses the parameter the same way as GetUsersInRole, but asks for member roles and
		/// reads each role's type flags.
		/// </summary>
		protected ArrayList GetRolesInRole(FeatureArea fa, ThreatModel tm, bool ro, bool rw)
		{
			ArrayList		retval = new ArrayList();
			SqlParameter		Parms = null;
           
			if (fa != null)
			{
				if (ro)
					Parms = new SqlParameter("@ro_featurearea", fa.Guid);
				else if (rw)
					Parms = new SqlParameter("@rw_featurearea", fa.Guid);
			}
			else if (tm != null)
			{
				if (ro)
					Parms = new SqlParameter("@ro_threatmodel", tm.Guid);
				else if (rw)
					Parms = new SqlParameter("@rw_threatmodel", tm.Guid);
			}

			DataSet				ds;

			ds = _Connection.CallDataSetStoredProc( "TM_GetRoleMemberRoles", new SqlParameter[] {Parms});

			if (ds == null || ds.Tables == null || ds.Tables.Count < 1)
				return null;

			foreach (DataRow dr in ds.Tables[0].Rows)
			{			
				Role		r = new Role(dr["Name"].ToString(), dr["Description"].ToString());

				GetRoleType(r);

				retval.Add(r);
			}

			return retval;
		}


	
		/// <summary>
		/// Membership is set by role name and the user's NameInDb.
		/// </summary>
		public bool	AddUserToRole(User user, Role r)
		{
			bool			RetVal = false;
			
			_Connection.BeginTransaction();

			SqlParameter[]  Parms = new SqlParameter[2];

			Parms[0] = new SqlParameter("@role", r.Name);
			Parms[1] = new SqlParameter("@nameindb", user.NameInDb);

			RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeAddUserToRole", Parms);

			if (RetVal)
			{
				_Connection.EndTransaction();
			}
			else
			{
				_Connection.RollbackTransaction();
			}

			return RetVal;
		}	   

	
		public bool	RemoveUserFromRole(User user, Role r)
		{
			bool			RetVal = false;
			
			_Connection.BeginTransaction();

			SqlParameter[]  Parms = new SqlParameter[2];

			Parms[0] = new SqlParameter("@role", r.Name);
			Parms[1] = new SqlParameter("@nameindb", user.NameInDb);

			RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeRemoveUserFromRole", Parms);

			if (RetVal)
			{
				_Connection.EndTransaction();
			}
			else
			{
				_Connection.RollbackTransaction();
			}

			return RetVal;
		}
	
		/// <summary>
		/// The threat model's database id is looked up again by product and name before the
		/// transaction opens, ignoring tm.Guid and HasValidSqlId. With no match it returns false
		/// without opening one. ReadOnly then picks the read-only or read-write procedure.
		/// </summary>
		public bool	GrantAccessToThreatModel(User user, ThreatModel tm, bool ReadOnly)
		{
			SqlParameter[]  Parms = new SqlParameter[2];

			Parms = new SqlParameter[2];

			Parms[0] = new SqlParameter("@product", tm.Product);
			Parms[1] = new SqlParameter("@name", tm.Name);
			DataSet			ds = _Connection.CallDataSetStoredProc( "TM_GetThreatModels", Parms);

			if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count == 0)
			{
				return false;
			}
			Guid	tmguid = (Guid)ds.Tables[0].Rows[0]["ID"];

			Parms = new SqlParameter[2];

			Parms[0] = new SqlParameter("@id", tmguid);
			Parms[1] = new SqlParameter("@nameindb", user.NameInDb);

			bool	RetVal = false;
			
			_Connection.BeginTransaction();

			if (ReadOnly)
			{
				RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeAddUserToThreatModelRO", Parms);
			}
			else
			{
				RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeAddUserToThreatModelRW", Parms);
			}

			if (RetVal)
			{
				_Connection.EndTransaction();
			}
			else
			{
				_Connection.RollbackTransaction();
			}

			return RetVal;
		}	

	
		/// <summary>
		/// Uses the same lookup as GrantAccessToThreatModel; a single procedure removes the user's
		/// access whatever its level.
		/// </summary>
		public bool	RevokeAccessToThreatModel(User user, ThreatModel tm)
		{
			SqlParameter[]  Parms = new SqlParameter[2];

			Parms = new SqlParameter[2];

			Parms[0] = new SqlParameter("@product", tm.Product);
			Parms[1] = new SqlParameter("@name", tm.Name);
			DataSet			ds = _Connection.CallDataSetStoredProc( "TM_GetThreatModels", Parms);

			if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count == 0)
			{
				return false;
			}
			Guid	tmguid = (Guid)ds.Tables[0].Rows[0]["ID"];

			Parms = new SqlParameter[2];

			Parms[0] = new SqlParameter("@id", tmguid);
			Parms[1] = new SqlParameter("@nameindb", user.NameInDb);

			bool	RetVal = false;
			
			_Connection.BeginTransaction();

			RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeRemoveUserFromThreatModel", Parms);

			if (RetVal)
			{
				_Connection.EndTransaction();
			}
			else
			{
				_Connection.RollbackTransaction();
			}

			return RetVal;
		}

	
		/// <summary>
		/// Uses fa.Guid as is, with no sync, so fa must already hold the id the database knows.
		/// </summary>
		public bool	GrantAccessToFeatureArea(User user, FeatureArea fa, bool ReadOnly)
		{
			SqlParameter[]  Parms = new SqlParameter[2];
			bool			RetVal = false;

			Parms = new SqlParameter[2];

			Parms[0] = new SqlParameter("@id", fa.Guid);
			Parms[1] = new SqlParameter("@nameindb", user.NameInDb);

			RetVal = false;
			
			_Connection.BeginTransaction();


			if (ReadOnly)
			{
				RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeAddUserToFeatureAreaRO", Parms);
			}
			else
			{
				RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeAddUserToFeatureAreaRW", Parms);
			}

			if (RetVal)
			{
				_Connection.EndTransaction();
			}
			else
			{
				_Connection.RollbackTransaction();
			}

			return RetVal;
		}	

	
		public bool	RevokeAccessToFeatureArea(User user, FeatureArea fa)
		{
			SqlParameter[]  Parms = new SqlParameter[2];
			bool			RetVal = false;

			Parms = new SqlParameter[2];

			Parms[0] = new SqlParameter("@id", fa.Guid);
			Parms[1] = new SqlParameter("@nameindb", user.NameInDb);

			RetVal = false;
			
			_Connection.BeginTransaction();

			RetVal = _Connection.CallNonQueryStoredProc( "TM_SafeRemoveUserFromFeatureArea", Parms);

			if (RetVal)
			{
				_Connection.EndTransaction();
			}
			else
			{
				_Connection.RollbackTransaction();
			}

			return RetVal;
		}
	


		/// <summary>
		/// Access to a product is access to its root feature area. A product with no root makes fa
		/// null, and GrantAccessToFeatureArea then throws NullReferenceException reading fa.Guid.
		/// </summary>
		public bool	GrantAccessToProduct(User user, Product p, bool ReadOnly)
		{
			FeatureArea		fa = this.GetRootFeatureArea(p);

			return this.GrantAccessToFeatureArea(user, fa, ReadOnly);
		}	

	
		public bool	RevokeAccessToProduct(User user, Product p)
		{
			FeatureArea		fa = this.GetRootFeatureArea(p);

			return this.RevokeAccessToFeatureArea(user, fa);
		}


		/// <summary>
		/// Dispatches on the runtime type of o. For a Role, access means role membership and
		/// ReadOnly is ignored; an unsupported type returns false.
		/// </summary>
		public bool	GrantAccess(User user, object o, bool ReadOnly)
		{
			bool			RetVal;

			if (o is Product)
			{
				FeatureArea		fa = this.GetRootFeatureArea((Product)o);
				RetVal = this.GrantAccessToFeatureArea(user, fa, ReadOnly);
			}
			else if (o is FeatureArea)
			{
				RetVal = this.GrantAccessToFeatureArea(user, (FeatureArea)o, ReadOnly);
			}
			else if (o is ThreatModel)
			{
				RetVal = this.GrantAccessToThreatModel(user, (ThreatModel)o, ReadOnly);
			}
			else if (o is Role)
			{
				RetVal = this.AddUserToRole(user, (Role)o);
			}
			else
				RetVal = false;

			return RetVal;
		}	

	
		public bool	RevokeAccess(User user, object o)
		{
			bool			RetVal;

			if (o is Product)
			{
				FeatureArea		fa = this.GetRootFeatureArea((Product)o);
				RetVal = this.RevokeAccessToFeatureArea(user, fa);
			}
			else if (o is FeatureArea)
			{
				RetVal = this.RevokeAccessToFeatureArea(user, (FeatureArea)o);
			}
			else if (o is ThreatModel)
			{
				RetVal = this.RevokeAccessToThreatModel(user, (ThreatModel)o);
			}
			else if (o is Role)
			{
				RetVal = this.RemoveUserFromRole(user, (Role)o);
			}
			else
				RetVal = false;

			return RetVal;
		}
	

		/// <summary>
		/// Registers a group by passing the User's UserName and UserDomain as the group name and
		/// domain.
		/// </summary>
		public bool	AddSelfRegisterGroup(User u)
		{
			SqlParameter[]  Parms = new SqlParameter[3];
			bool			RetVal = false;

			Parms = new SqlParameter[3];

			Parms[0] = new SqlParameter("@groupname", u.UserName);
			Parms[1] = new SqlParameter("@groupdomain", u.UserDomain);
			Parms[2] = new SqlParameter("@nameindb", u.NameInDb);

			RetVal = false;
			
			_Connection.BeginTransaction();

			RetVal = _Connection.CallNonQueryStoredProc( "TM_AddSelfRegisterGroup", Parms);

			if (RetVal)
			{
				_Connection.EndTransaction();
			}
			else
			{
				_Connection.RollbackTransaction();
			}

			return RetVal;
		}	

	
		/// <summary>
		/// Removes the group by NameInDb alone.
		/// </summary>
		public bool	RemoveSelfRegisterGroup(User u)
		{
			SqlParameter[]  Parms = new SqlParameter[1];
			bool			RetVal = false;

			Parms[0] = new SqlParameter("@nameindb", u.NameInDb);

			RetVal = false;
			
			_Connection.BeginTransaction();

			RetVal = _Connection.CallNonQueryStoredProc( "TM_RemoveSelfRegisterGroup", Parms);

			if (RetVal)
			{
				_Connection.EndTransaction();
			}
			else
			{
				_Connection.RollbackTransaction();
			}

			return RetVal;
		}
	

		/// <summary>
		/// Returns null when no dataset comes back.
		/// </summary>
		public ArrayList	GetSelfRegisterGroups()
		{
			ArrayList		List = new ArrayList();
			DataSet			ds = _Connection.CallDataSetStoredProc( "TM_GetSelfRegisterGroups", null);

			if (ds == null)
				return null;
			

			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				// LoginName is split at the backslash: "dom\grp" gives domain "dom" and name
				// "grp". A value without a backslash gives one element, and names[1] throws
				// IndexOutOfRangeException.
				string[]	names = dr["LoginName"].ToString().Split(new char[] {'\\'});
				User			u = new User(names[1], names[0], dr["NameInDb"].ToString());

				// Groups are not checked for admin rights; IsAdmin is false for each one.
				u.IsAdmin = false;

				List.Add(u);
			}

			return List;
		}
	

		/// <summary>
		/// Appends the role's direct member users to role.Users and its member roles to role.Roles;
		/// with Recurse, each member role is filled the same way. Items are appended, not merged,
		/// so filling a role twice duplicates its members. A role reached through two parents is
		/// fetched and filled once per path.
		/// </summary>
		public void	FillAtRole(Role role, bool Recurse)
		{
			ArrayList		Users;
			ArrayList		FeatureAreas;

			Users = this.GetUsersInRole(role);
			FeatureAreas = this.GetRolesInRole(role);

			if (Users != null)
			{
				foreach (User u in Users)
				{
					role.Users.Add(u);
				}
			}

			if (FeatureAreas != null)
			{
				foreach (Role r in FeatureAreas)
				{
					role.Roles.Add(r);

					if (Recurse)
					{
						this.FillAtRole(r, Recurse);
					}
				}
			}
		}
    

		/// <summary>
		/// Fetches the roles attached to a product, feature area or threat model and fills each
		/// one's members recursively. Returns null for an unsupported object or a failed read.
		/// </summary>
		public ArrayList	FillPermissions(object o)
		{
			ArrayList		rcs = null;

			rcs = this.GetRoles(o);

			if (rcs == null)
				return null;			   

  
			foreach (Role r in rcs)
			{
				this.FillAtRole(r, true);
			}

			return rcs;
		}

  
	}
}
