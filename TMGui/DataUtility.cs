/*
 * Copies threat-model data between the in-memory document state (TMDocumentData, ThreatModel and
 * their child objects) and a SQL Server database. Products, users and custom configuration go
 * through ThreatModelAdministration, and everything else goes through named stored procedures. The
 * methods taking a TMDocumentData that talk to the database each build a ThreatModelAdministration
 * from the configured server and database and connect; on failure they throw an exception carrying
 * the last SQL error text if one was recorded, else return false or null. Downloads fill the
 * model's main row first, then call Get helpers that mostly clear each child list on the model and
 * refill it from the first result table. Uploads only update a model row that already exists, then
 * call Put helpers that mostly query each child by Guid, choose the matching Update or Add
 * procedure, and return false at the first failure.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using ThreatModeling;
using ThreatModeling.CustomSVG;
using ThreatModeling.DB;
using ThreatModeling.DataFlowDiagram;
using ThreatModeling.Info;
using ThreatModeling.TT;

namespace TMGui
{
	/// <summary>
	/// Holds no fields; all members are static, and any state lives in the TMDocumentData,
	/// ThreatModel or connection objects passed in.
	/// </summary>
	public class DataUtility
	{
	    /// <summary>
	    /// Builds a SQL Server connection string that uses Windows integrated authentication (SSPI)
	    /// with Persist Security Info off. Database and server come from the document's object
	    /// configuration and are concatenated as they are. For DatabaseName "TMDb" and
	    /// DatabaseServer "srv1" the result ends in ";database=TMDb;server=srv1".
	    /// </summary>
	    public static string GetConnectionString(TMDocumentData tmData)
        {
            string databasename = tmData.Config.ObjectsConfig.DatabaseName;
            string databaseserver = tmData.Config.ObjectsConfig.DatabaseServer;
            return "Persist Security Info=False;Integrated Security=SSPI;database=" + databasename + ";server=" + databaseserver;
        }

        /// <summary>
        /// Display text for the configured target, for example "TMDb on srv1" for the same two
        /// settings; it does not connect.
        /// </summary>
        public static string GetConfiguredDbName(TMDocumentData tmData)
        {
            string databasename = tmData.Config.ObjectsConfig.DatabaseName;
            string databaseserver = tmData.Config.ObjectsConfig.DatabaseServer;

            return (databasename + " on " + databaseserver);
        }

		/// <summary>
		/// Returns a new list holding the products from the product tree. It returns null when the
		/// connection or the tree query fails without recorded SQL error text, and throws instead
		/// when error text exists. Every tree element is cast to Product in the loop, so any other
		/// element type would raise an InvalidCastException.
		/// </summary>
		public static ArrayList LoadProductsFromDatabase(TMDocumentData tmData)
		{
		    ArrayList products = new ArrayList();

		    // Each call builds its own ThreatModelAdministration from the current configuration,
		    // so a configuration change takes effect on the next call.
		    ThreatModelAdministration tmadmin = new ThreatModelAdministration(GetConnectionString(tmData));
		    if (tmadmin.Connect())
		    {
		        ArrayList productTree = tmadmin.GetTreeFromDb(null, true, true);

		        if (productTree != null)
		        {
		            foreach (Product item in productTree)
        			{
        				products.Add(item);
        			}
        		}		  
		        // Repeats the null test from above. A non-null tree returns the copied list, which
		        // is empty when the tree had no items; a null tree falls through to the error
		        // check below.
		        if (productTree != null)
		        {
		            return products;
        		}
		    }

			// Reached when Connect fails or the tree query returns null; the exception message is
			// "Sql Error:" followed by a CRLF and the recorded text.
			if(tmadmin.StrLastSqlException!=null)
			    throw new System.Exception("Sql Error:\r\n"+tmadmin.StrLastSqlException);

			return (null);
		}

		/// <summary>
		/// Replaces the document's users and products with the database contents and attaches each
		/// product's milestones, returning true on success. The user list and tree are both fetched
		/// before anything in tmData is touched. A failed query therefore leaves the document
		/// unchanged and goes through HandleSqlError, which throws when error text exists and
		/// otherwise returns false.
		/// </summary>
		public static bool LoadProductsAndUsersFromDatabase(TMDocumentData tmData)
		{
		    ArrayList tree = new ArrayList();
		    ArrayList users = new ArrayList();
		    ThreatModelAdministration tmadmin = new ThreatModelAdministration(GetConnectionString(tmData));
		    
		    if (tmadmin.Connect())
		    {
		        // Users are read before the tree; either one coming back null stops the load.
		        users = tmadmin.GetUsers();
		        tree = tmadmin.GetTreeFromDb(null, true, true);
		        if (tree == null || users == null)
		            return (HandleSqlError(tmadmin));

                // Records which database and server the lists now come from.
                tmData.ProductsAndUsers.DatabaseName = tmData.Config.ObjectsConfig.DatabaseName;
                tmData.ProductsAndUsers.DatabaseServer = tmData.Config.ObjectsConfig.DatabaseServer;
                // Both lists are emptied only after the null checks above, so a failed query never
                // leaves them half-filled.
                tmData.Products.Clear();
                tmData.Users.Clear();

                foreach (User user in users)
				{
                    tmData.ProductsAndUsers.AddUser(user);
				}

                // tree and users were checked for null above, before the local lists were
                // cleared.
                foreach (Product item in tree)
				{
                    tmData.ProductsAndUsers.AddProduct(item);

                    // One milestone query per product. A null result adds nothing, and milestones
                    // are appended to the product's existing Milestones list rather than replacing
                    // it.
                    ArrayList milestonelist = tmadmin.GetMilestones(item);
                    if (milestonelist != null)
                    {
                        foreach (Milestone milestone in milestonelist)
                        {
                            item.Milestones.Add(milestone);
                        }
                    }
				}
		        
                return true;
		    }
		    
		    // Reached only when Connect fails; query failures after a successful connection return
		    // through HandleSqlError instead.
		    if(tmadmin.StrLastSqlException!=null)
		        throw new System.Exception("Sql Error:\r\n"+tmadmin.StrLastSqlException);
		    
		    return (false);
		}

		/// <summary>
		/// Shared failure path for bool methods. It throws with the recorded SQL error text when
		/// there is one and otherwise returns false. It never yields true, so callers can write
		/// "return HandleSqlError(tmadmin)".
		/// </summary>
		private static bool HandleSqlError(ThreatModelAdministration tmadmin)
		{
			if(tmadmin.StrLastSqlException!=null)
			    throw new System.Exception("Sql Error:\r\n"+tmadmin.StrLastSqlException);

			return (false);
		}

		/// <summary>
		/// Pushes the document's users and products to the database according to the ObjectsConfig
		/// switches, then optionally reloads them. It returns false or throws at the first failed
		/// call. With RetrieveNew set, the result is that of LoadProductsAndUsersFromDatabase.
		/// </summary>
		public static bool UploadProductsAndUsersToDatabase(TMDocumentData tmData)
		{
			// update data
			ThreatModelAdministration tmadmin = new ThreatModelAdministration(GetConnectionString(tmData));
			if(tmadmin.Connect())
			{
                // With AddMissingUsers off, no user is added and no admin flag is changed, even if
                // ChangeAdminAttribute is on.
                if (tmData.Config.ObjectsConfig.AddMissingUsers)
				{
					// get online data first
					ArrayList users = tmadmin.GetUsers();
					// A null online list is treated as empty, so every local user is then taken as
					// missing and passed to AddUser.
					if (users == null)
						users = new ArrayList();

					// now upload missing users
					bool found;
					// found and onlineUser are reset for every local user before its search.
					User onlineUser;
					foreach (User user in tmData.Users)
					{
						// see if the user is already in db; admin attr is checked later
						found = false;
						onlineUser = null;
						// Linear search by NameInDb using ordinal, case-sensitive string equality,
						// up to n×m comparisons for n local and m online users. Example: local
						// "UserA" and online "usera" do not match, so AddUser is attempted for
						// "UserA".
						foreach (User onlineuser in users)
						{
							if (user.NameInDb == onlineuser .NameInDb)
							{
								onlineUser = onlineuser ;
								found = true;
								break;
							}
						}

                        // Adding and granting are separate calls; a failed grant returns false
                        // after AddUser has already reported success.
                        if (!found)
						{
							// the user is not in db yet, insert it
                            if (!tmadmin.AddUser(user))
								return (HandleSqlError(tmadmin));

                            // A newly added user gets admin rights only when the local IsAdmin
                            // flag is set; the online list is not consulted.
                            if (user.IsAdmin)
							{
                                if (!tmadmin.GrantAdmin(user))
									return (HandleSqlError(tmadmin));
							}
						}
                        else
						{
							// the user is in db, check for admin attribute
                            if (tmData.Config.ObjectsConfig.ChangeAdminAttribute)
							{
                                // The local flag wins: a mismatch grants or revokes on the
                                // database side to match user.IsAdmin. Example: local false and
                                // online true lead to RevokeAdmin.
                                if (user.IsAdmin != onlineUser.IsAdmin)
								{
									// got to change admin status
                                    if (user.IsAdmin)
									{
                                        if (!tmadmin.GrantAdmin(user))
											return (HandleSqlError(tmadmin));
									}
									else
									{
                                        if (!tmadmin.RevokeAdmin(user))
											return (HandleSqlError(tmadmin));
									}
								}
							}
						}
					}
				}

                // The node upload receives the whole local product list, with UpdateExistingNodes
                // passed through unchanged.
                if (tmData.Config.ObjectsConfig.AddProducts)
				{
                    bool retval = tmadmin.UploadMissingProductNodes(tmData.Products, tmData.Config.ObjectsConfig.UpdateExistingNodes);
                    if (!retval)
						return (HandleSqlError(tmadmin));
				}

                // The document is marked as tied to the configured database even when neither
                // AddMissingUsers nor AddProducts did any work.
                tmData.ProductsAndUsers.DatabaseName = tmData.Config.ObjectsConfig.DatabaseName;
                tmData.ProductsAndUsers.DatabaseServer = tmData.Config.ObjectsConfig.DatabaseServer;
				// Drops this instance; a reload below creates and connects its own
				// ThreatModelAdministration.
				tmadmin = null;

				// check if we should retrieve updated data
                if (tmData.Config.ObjectsConfig.RetrieveNew)
                    return (LoadProductsAndUsersFromDatabase(tmData));
				else
					return (true);
			}

			// Reached only when Connect fails.
			if(tmadmin.StrLastSqlException!=null)
			    throw new System.Exception("Sql Error:\r\n"+tmadmin.StrLastSqlException);
			
			return false;
		}        

        /// <summary>
        /// Writes the document's threat model through Upload, then stores its custom configuration
        /// on the same connection. PutCustomConfig's result is ignored, so true means the model
        /// upload succeeded. When Upload returns false, control falls to the error check below,
        /// which throws only if tmadmin recorded SQL error text.
        /// </summary>
        public static bool UploadThreatModel(TMDocumentData tmData)
        {
            ThreatModelAdministration tmadmin = new ThreatModelAdministration(GetConnectionString(tmData));
            if (tmadmin.Connect())
            {
                if (Upload(tmData.ThreatModel, tmadmin.DbConnection))
                {
                    PutCustomConfig(tmData.ThreatModelDocument, tmadmin.DbConnection);
                    return (true);
                }
            }

            if (tmadmin.StrLastSqlException != null)
                throw new System.Exception("Sql Error:\r\n" + tmadmin.StrLastSqlException);

            return (false);
        }
        
        /// <summary>
        /// True only if GetThreatModel finds a model with the document model's Guid. A connection
        /// failure throws when SQL error text exists and otherwise returns false, the same value as
        /// "not found".
        /// </summary>
        public static bool CheckForThreatModelInDb(TMDocumentData tmData)
        {
            ThreatModelAdministration tmadmin = new ThreatModelAdministration(GetConnectionString(tmData));
            if (tmadmin.Connect())
            {
                ThreatModel tm = tmadmin.GetThreatModel(tmData.ThreatModel.Guid);
                if (tm != null)
                    return (true);

                return (false);
            }
            else
            {
                if (tmadmin.StrLastSqlException != null)
                    throw new System.Exception("Sql Error:\r\n" + tmadmin.StrLastSqlException);
            }

            return (false);
        }

        /// <summary>
        /// Reloads products and users first so the milestone and owner recorded on the downloaded
        /// model can be resolved to objects in the refreshed lists. That reload's return value is
        /// ignored, though it may still throw. Download then fills the model and GetCustomConfig
        /// restores its configuration; GetCustomConfig's result is also ignored, so a model without
        /// stored configuration still downloads.
        /// </summary>
        public static bool DownloadThreatModel(TMDocumentData tmData)
        {
            LoadProductsAndUsersFromDatabase(tmData);

            ThreatModelAdministration tmadmin = new ThreatModelAdministration(GetConnectionString(tmData));
            if (tmadmin.Connect())
            {
                // Download and GetCustomConfig share tmadmin's open DbConnection.
                if (Download(tmData.ThreatModel, tmadmin.DbConnection))
                {
                    GetCustomConfig(tmData.ThreatModelDocument, tmadmin.DbConnection);

                    // recover the milestone reference
                    if (tmData.ThreatModel.MilestoneGuid != Guid.Empty)
                    {
                        foreach (Product p in tmData.Products)
                        {
                            foreach (Milestone  m in p.Milestones)
                            {
                                if (m.Guid == tmData.ThreatModel.MilestoneGuid)
                                {
                                    tmData.ThreatModel.Milestone = m;
                                    break;
                                }
                            }
                        }
                    }

                    // do the same with the owner
                    if (tmData.ThreatModel.OwnerNameInDb != null && tmData.ThreatModel.OwnerNameInDb != "")
                    {
                        foreach (User u in tmData.Users)
                        {
                            if (u.NameInDb == tmData.ThreatModel.OwnerNameInDb)
                            {
                                tmData.ThreatModel.Owner = u;
                                break;
                            }
                        }
                    }

                    return (true);
                }
            }

            // Reached when Connect fails or Download returns false, for example because no row
            // exists for the model's Guid.
            if (tmadmin.StrLastSqlException != null)
                throw new System.Exception("Sql Error:\r\n" + tmadmin.StrLastSqlException);

            return (false);
        }

        public static void DeleteDFDs(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            SqlParameter[] pars = new SqlParameter[1];
            pars[0] = new SqlParameter("@threatmodel", tm.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetDFDs", pars);
            // Only the first result table is read; a DataSet with no tables removes nothing.
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        DFD dfd = DFD.CreateFromRow(row);

                        pars = new SqlParameter[2];
                        pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                        pars[1] = new SqlParameter("@id", dfd.Guid);
                        _Connection.CallNonQueryStoredProc("TM_RemoveDFD", pars);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the model's DFD list in place with the rows from TM_GetDFDs and returns that
        /// same list object. tm.DFDs must be an ArrayList: any other IList type makes the "as" cast
        /// yield null and Clear throw NullReferenceException. With no result table the list stays
        /// empty.
        /// </summary>
        public static ArrayList GetDFDs(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            ArrayList dfds = tm.DFDs as ArrayList;
            dfds.Clear();

            SqlParameter[] pars = new SqlParameter[1];
            pars[0] = new SqlParameter("@threatmodel", tm.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetDFDs", pars);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        DFD dfd = DFD.CreateFromRow(row);
                        dfds.Add(dfd);
                    }
                }
            }

            return (dfds);
        }

        public static bool PutDFDs(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            foreach (DFD dfd in tm.DFDs)
            {
                SqlParameter[] pars = new SqlParameter[2];
                pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                pars[1] = new SqlParameter("@id", dfd.Guid);
                DataSet ds = _Connection.CallDataSetStoredProc("TM_GetDFDs", pars);
                if (ds == null)
                    return (false);

                // Assumes the DataSet holds at least one table; a non-empty first table means this
                // DFD's Guid is already stored for the model.
                if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Parameters come from the DFD itself, with the model Guid as first argument
                    // and Guid.Empty as second. Records owned by a threat or vulnerability pass
                    // the parent's Guid first and the model Guid second.
                    pars = dfd.GetAsUpdate(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_UpdateDFD", pars))
						return (false);

					// Marks the object as having a database row once the write succeeds; the
					// test-then-set is equivalent to a plain assignment.
					if (!dfd.HasValidSqlId)
						dfd.HasValidSqlId = true;
				}
				else
				{
                    pars = dfd.GetAsAdd(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddDFD", pars))
						return (false);

					if (!dfd.HasValidSqlId)
						dfd.HasValidSqlId = true;
				}
			}

			return (true);
		}

        /// <summary>
        /// Same removal pattern as DeleteDFDs, applied to entry points; links between entry points
        /// and trust levels or threats are not removed here.
        /// </summary>
        public static void DeleteEntryPoints(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            SqlParameter[] pars = new SqlParameter[1];
            pars[0] = new SqlParameter("@threatmodel", tm.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetEntryPoints", pars);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        EntryPoint ep = EntryPoint.CreateFromRow(row);

                        pars = new SqlParameter[2];
                        pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                        pars[1] = new SqlParameter("@id", ep.Guid);
                        _Connection.CallNonQueryStoredProc("TM_RemoveEntryPoint", pars);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the model's entry point list in place and loads the Guids of each entry point's
        /// linked trust levels through GetTrustLevelLinks. The TrustLevel objects themselves are
        /// not resolved here. tm.EntryPoints must be an ArrayList.
        /// </summary>
        public static ArrayList GetEntryPoints(ThreatModel tm, ThreatModelingDbConnection _Connection)
		{
            ArrayList entries = tm.EntryPoints as ArrayList;
			entries.Clear();

			SqlParameter[] pars = new SqlParameter[1];
			pars[0] = new SqlParameter("@threatmodel", tm.Guid);
			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetEntryPoints", pars);
			if (ds.Tables.Count > 0)
			{
				if (ds.Tables[0].Rows != null)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						EntryPoint entry = EntryPoint.CreateFromRow(row);
						// Called before the entry is added to the list, with null as the threat
						// target so only the entry point branch runs.
						GetTrustLevelLinks(tm, entry, null, _Connection);
						entries.Add(entry);
					}
				}
			}

			return (entries);
		}

		/// <summary>
		/// Upserts each entry point the way PutDFDs does, then adds any trust-level links the
		/// database lacks.
		/// </summary>
		public static bool PutEntryPoints(ThreatModel tm, ThreatModelingDbConnection _Connection)
		{
			foreach (EntryPoint entry in tm.EntryPoints)
			{
				SqlParameter[] pars = new SqlParameter[2];
				pars[0] = new SqlParameter("@threatmodel", tm.Guid);
				pars[1] = new SqlParameter("@id", entry.Guid);
				DataSet ds = _Connection.CallDataSetStoredProc("TM_GetEntryPoints", pars);
				if (ds == null)
					return (false);

				if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
				{
					pars = entry.GetAsUpdate(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_UpdateEntryPoint", pars))
						return (false);

					// On both the update and add paths, links are written only after the entry
					// point row succeeds.
					if (!PutTrustLevelLinks(tm, entry, null, _Connection))
						return (false);

					if (!entry.HasValidSqlId)
						entry.HasValidSqlId = true;
				}
				else
				{
					pars = entry.GetAsAdd(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddEntryPoint", pars))
						return (false);

					if (!PutTrustLevelLinks(tm, entry, null, _Connection))
						return (false);

					if (!entry.HasValidSqlId)
						entry.HasValidSqlId = true;
				}
			}

			return (true);
		}

        /// <summary>
        /// Removes every external dependency row of the model, one TM_RemoveExternalDependency call
        /// per row returned by TM_GetExternalDependencies.
        /// </summary>
        public static void DeleteExternalDependencies(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            SqlParameter[] pars = new SqlParameter[1];
            pars[0] = new SqlParameter("@threatmodel", tm.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetExternalDependencies", pars);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        ExternalDependency exdep = ExternalDependency.CreateFromRow(row);

                        pars = new SqlParameter[2];
                        pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                        pars[1] = new SqlParameter("@id", exdep.Guid);
                        _Connection.CallNonQueryStoredProc("TM_RemoveExternalDependency", pars);
                    }
                }
            }
        }

        /// <summary>
        /// Clears tm.ExternalDependencies, which must be an ArrayList, and refills it from the
        /// first result table, returning the same list object.
        /// </summary>
        public static ArrayList GetExternalDependencies(ThreatModel tm, ThreatModelingDbConnection _Connection)
		{
            ArrayList exdeps = tm.ExternalDependencies as ArrayList;
			exdeps.Clear();

			SqlParameter[] pars = new SqlParameter[1];
			pars[0] = new SqlParameter("@threatmodel", tm.Guid);
			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetExternalDependencies", pars);
			if (ds.Tables.Count > 0)
			{
				if (ds.Tables[0].Rows != null)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						ExternalDependency exdep = ExternalDependency.CreateFromRow(row);
						exdeps.Add(exdep);
					}
				}
			}

			return (exdeps);
		}

		/// <summary>
		/// Per-dependency upsert keyed by its Guid, as in PutDFDs; it stops with false at the first
		/// null DataSet or failed call.
		/// </summary>
		public static bool PutExternalDependencies(ThreatModel tm, ThreatModelingDbConnection _Connection)
		{
			foreach (ExternalDependency exdep in tm.ExternalDependencies)
			{
				SqlParameter[] pars = new SqlParameter[2];
				pars[0] = new SqlParameter("@threatmodel", tm.Guid);
				pars[1] = new SqlParameter("@id", exdep.Guid);
				DataSet ds = _Connection.CallDataSetStoredProc("TM_GetExternalDependencies", pars);
				if (ds == null)
					return (false);

				if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
				{
					pars = exdep.GetAsUpdate(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_UpdateExternalDependency", pars))
						return (false);

					if (!exdep.HasValidSqlId)
						exdep.HasValidSqlId = true;
				}
				else
				{
					pars = exdep.GetAsAdd(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddExternalDependency", pars))
						return (false);

					if (!exdep.HasValidSqlId)
						exdep.HasValidSqlId = true;
				}
			}

			return (true);
		}

        /// <summary>
        /// Removes all external security notes of the model, found through
        /// TM_GetExternalSecurityNotes.
        /// </summary>
        public static void DeleteExternalSecurityNote(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            SqlParameter[] pars = new SqlParameter[1];
            pars[0] = new SqlParameter("@threatmodel", tm.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetExternalSecurityNotes", pars);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        ExternalSecurityNote exsenote = ExternalSecurityNote.CreateFromRow(row);

                        pars = new SqlParameter[2];
                        pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                        pars[1] = new SqlParameter("@id", exsenote.Guid);
                        _Connection.CallNonQueryStoredProc("TM_RemoveExternalSecurityNote", pars);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds tm.ExternalSecurityNotes in place from the first result table; the property
        /// must hold an ArrayList.
        /// </summary>
        public static ArrayList GetExternalSecurityNotes(ThreatModel tm, ThreatModelingDbConnection _Connection)
		{
            ArrayList exsenotes = tm.ExternalSecurityNotes as ArrayList;
			exsenotes.Clear();

			SqlParameter[] pars = new SqlParameter[1];
			pars[0] = new SqlParameter("@threatmodel", tm.Guid);
			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetExternalSecurityNotes", pars);
			if (ds.Tables.Count > 0)
			{
				if (ds.Tables[0].Rows != null)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						ExternalSecurityNote exsenote = ExternalSecurityNote.CreateFromRow(row);
						exsenotes.Add(exsenote);
					}
				}
			}

			return (exsenotes);
		}

		public static bool PutExternalSecurityNotes(ThreatModel tm, ThreatModelingDbConnection _Connection)
		{
			foreach (ExternalSecurityNote exsenote in tm.ExternalSecurityNotes)
			{
				SqlParameter[] pars = new SqlParameter[2];
				pars[0] = new SqlParameter("@threatmodel", tm.Guid);
				pars[1] = new SqlParameter("@id", exsenote.Guid);
				DataSet ds = _Connection.CallDataSetStoredProc("TM_GetExternalSecurityNotes", pars);
				if (ds == null)
					return (false);

				if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
				{
					pars = exsenote.GetAsUpdate(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_UpdateExternalSecurityNote", pars))
						return (false);

					if (!exsenote.HasValidSqlId)
						exsenote.HasValidSqlId = true;
				}
				else
				{
					pars = exsenote.GetAsAdd(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddExternalSecurityNote", pars))
						return (false);

					if (!exsenote.HasValidSqlId)
						exsenote.HasValidSqlId = true;
				}
			}

			return (true);
		}

        /// <summary>
        /// Removes all implementation assumptions of the model, one remove call per listed row.
        /// </summary>
        public static void DeleteImplementationAssumptions(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            SqlParameter[] pars = new SqlParameter[1];
            pars[0] = new SqlParameter("@threatmodel", tm.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetImplementationAssumptions", pars);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        ImplementationAssumption ia = ImplementationAssumption.CreateFromRow(row);

                        pars = new SqlParameter[2];
                        pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                        pars[1] = new SqlParameter("@id", ia.Guid);
                        _Connection.CallNonQueryStoredProc("TM_RemoveImplementationAssumption", pars);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds tm.ImplementationAssumptions in place; with no result table it stays empty.
        /// </summary>
        public static ArrayList GetImplementationAssumptions(ThreatModel tm, ThreatModelingDbConnection _Connection)
		{
            ArrayList assumptionList = tm.ImplementationAssumptions as ArrayList;
			assumptionList.Clear();

			SqlParameter[] pars = new SqlParameter[1];
			pars[0] = new SqlParameter("@threatmodel", tm.Guid);
			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetImplementationAssumptions", pars);
			if (ds.Tables.Count > 0)
			{
				if (ds.Tables[0].Rows != null)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						ImplementationAssumption ia = ImplementationAssumption.CreateFromRow(row);
						assumptionList.Add(ia);
					}
				}
			}

			return (assumptionList);
		}

		/// <summary>
		/// Per-assumption upsert following the PutDFDs pattern.
		/// </summary>
		public static bool PutImplementationAssumptions(ThreatModel tm, ThreatModelingDbConnection _Connection)
		{
			foreach (ImplementationAssumption ia in tm.ImplementationAssumptions)
			{
				SqlParameter[] pars = new SqlParameter[2];
				pars[0] = new SqlParameter("@threatmodel", tm.Guid);
				pars[1] = new SqlParameter("@id", ia.Guid);
				DataSet ds = _Connection.CallDataSetStoredProc("TM_GetImplementationAssumptions", pars);
				if (ds == null)
					return (false);

				if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
				{
					pars = ia.GetAsUpdate(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_UpdateImplementationAssumption", pars))
						return (false);

					if (!ia.HasValidSqlId)
						ia.HasValidSqlId = true;
				}
				else
				{
					pars = ia.GetAsAdd(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddImplementationAssumption", pars))
						return (false);

					if (!ia.HasValidSqlId)
						ia.HasValidSqlId = true;
				}
			}

			return (true);
		}

        public static void DeleteInvestigations(ThreatModel tm, Threat t, ThreatModelingDbConnection _Connection)
        {
            SqlParameter[] pars = new SqlParameter[2];
            pars[0] = new SqlParameter("@threatmodel", tm.Guid);
            pars[1] = new SqlParameter("@threat", t.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetInvestigations", pars);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Investigation investigation = Investigation.CreateFromRow(row);

                        pars = new SqlParameter[2];
                        pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                        pars[1] = new SqlParameter("@id", investigation.Guid);
                        _Connection.CallNonQueryStoredProc("TM_RemoveInvestigation", pars);
                    }
                }
            }
        }

        /// <summary>
        /// Loads at most one investigation, since the return inside the loop stops after the first
        /// row. With no rows it returns null but leaves t.MitigationInvestigation as it was rather
        /// than clearing it.
        /// </summary>
        public static Investigation  GetInvestigation(ThreatModel tm, Threat t, ThreatModelingDbConnection _Connection)
        {
            SqlParameter[] pars = new SqlParameter[2];
            pars[0] = new SqlParameter("@threatmodel", tm.Guid);
            pars[1] = new SqlParameter("@threat", t.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetInvestigations", pars);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Investigation investigation = Investigation.CreateFromRow(row);
                        // Set before returning, so the return value and the threat field refer to
                        // the same object.
                        t.MitigationInvestigation = investigation;

                        return (investigation);
                    }
                }
            }
            
            return (null);
        }

        /// <summary>
        /// A threat without an investigation writes nothing and counts as success. The
        /// investigation is keyed to its threat: GetAsUpdate and GetAsAdd get the threat Guid first
        /// and the model Guid second.
        /// </summary>
        public static bool PutInvestigation(ThreatModel tm, Threat t, ThreatModelingDbConnection _Connection)
		{
            Investigation investigation = t.MitigationInvestigation;
            if (investigation != null)
            {
                SqlParameter[] pars = new SqlParameter[2];
                pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                pars[1] = new SqlParameter("@id", investigation.Guid);
                DataSet ds = _Connection.CallDataSetStoredProc("TM_GetInvestigations", pars);
                if (ds == null)
                    return (false);

                if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                {
                    pars = investigation.GetAsUpdate(t.Guid, tm.Guid);
                    if (!_Connection.CallNonQueryStoredProc("TM_UpdateInvestigation", pars))
                        return (false);

                    if (!investigation.HasValidSqlId)
                        investigation.HasValidSqlId = true;
                }
                else
                {
                    pars = investigation.GetAsAdd(t.Guid, tm.Guid);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddInvestigation", pars))
                        return (false);

                    if (!investigation.HasValidSqlId)
                        investigation.HasValidSqlId = true;
                }
            }

            return (true);
		}

        /// <summary>
        /// Removes each threat of the model after first removing that threat's investigations.
        /// Other per-threat data, such as threat trees, STRIDE, vulnerabilities and links, is not
        /// touched here.
        /// </summary>
        public static void DeleteThreats(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            SqlParameter[] pars = new SqlParameter[1];
            pars[0] = new SqlParameter("@threatmodel", tm.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreats", pars);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Threat t = Threat.CreateFromRow(row);

                        // One DeleteInvestigations query per threat, run before that threat's own
                        // remove call.
                        DeleteInvestigations(tm, t, _Connection);
                        pars = new SqlParameter[2];
                        pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                        pars[1] = new SqlParameter("@id", t.Guid);
                        _Connection.CallNonQueryStoredProc("TM_RemoveThreat", pars);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds tm.Threats in place and loads each threat's threat tree, STRIDE categorization,
        /// investigation, vulnerabilities with their DREAD ratings, and link Guids. This costs
        /// seven stored procedure calls per threat plus one per vulnerability. For example, 10
        /// threats with 2 vulnerabilities each take 1 + 70 + 20 = 91 calls.
        /// </summary>
        public static ArrayList GetThreats(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            ArrayList threatList = tm.Threats as ArrayList;
            threatList.Clear();

            SqlParameter[] pars = new SqlParameter[1];
            pars[0] = new SqlParameter("@threatmodel", tm.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreats", pars);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Threat threat = Threat.CreateFromRow(row);

                        GetThreatTrees(tm, threat, _Connection);
                        GetStride(tm, threat, _Connection);
                        GetInvestigation(tm, threat, _Connection);
                        GetVulnerabilities(tm, threat, _Connection);
                        GetThreatLinks(tm, threat, _Connection);
                        threatList.Add(threat);
                    }
                }
            }

            return (threatList);
        }

        // only adds and updates currently
        public static bool PutThreats(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            // Each threat row is written before its dependent data on both paths. The update path
            // writes tree, STRIDE, then investigation; the add path writes tree, investigation,
            // then STRIDE; both finish with vulnerabilities and links. The first failure returns
            // false and leaves the remaining threats unwritten.
            foreach (Threat t in tm.Threats)
            {
                SqlParameter[] pars = new SqlParameter[2];
                pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                pars[1] = new SqlParameter("@id", t.Guid);
                DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreats", pars);
                if (ds == null)
                    return (false);

                if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Model Guid first and Guid.Empty second, the same argument order as for the
                    // model's direct children.
                    pars = t.GetAsUpdate(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_UpdateThreat", pars))
                        return (false);

                    if (!PutThreatTrees(tm, t, _Connection))
                        return (false);
                    if (!PutStride(tm, t, _Connection))
                        return (false);
                    if (!PutInvestigation(tm, t, _Connection))
                        return (false);
                    if (!PutVulnerabilities(tm, t, _Connection))
                        return (false);
                    if (!PutThreatLinks(tm, t, _Connection))
                        return (false);

                    if (!t.HasValidSqlId)
                        t.HasValidSqlId = true;
                }
                else
                {
                    pars = t.GetAsAdd(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddThreat", pars))
                        return (false);

                    if (!PutThreatTrees(tm, t, _Connection))
                        return (false);
                    if (!PutInvestigation(tm, t, _Connection))
                        return (false);
                    if (!PutStride(tm, t, _Connection))
                        return (false);
                    if (!PutVulnerabilities(tm, t, _Connection))
                        return (false);
                    if (!PutThreatLinks(tm, t, _Connection))
                        return (false);

                    if (!t.HasValidSqlId)
                        t.HasValidSqlId = true;
                }
            }

            return (true);
        }

        /// <summary>
        /// Removes all threat targets of the model, one TM_RemoveThreatTarget call per listed row.
        /// </summary>
        public static void DeleteThreatTargets(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            SqlParameter[] pars = new SqlParameter[1];
            pars[0] = new SqlParameter("@threatmodel", tm.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreatTargets", pars);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        ThreatTarget tt = ThreatTarget.CreateFromRow(row);

                        pars = new SqlParameter[2];
                        pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                        pars[1] = new SqlParameter("@id", tt.Guid);
                        _Connection.CallNonQueryStoredProc("TM_RemoveThreatTarget", pars);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds tm.ThreatTargets in place and loads each target's trust-level Guids. Unlike the
        /// other Get helpers, it also marks every loaded object as having a database row.
        /// </summary>
        public static ArrayList GetThreatTargets(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            ArrayList threattargets = tm.ThreatTargets as ArrayList;
            threattargets.Clear();

            SqlParameter[] pars = new SqlParameter[1];
            pars[0] = new SqlParameter("@threatmodel", tm.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreatTargets", pars);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        ThreatTarget threattarget = ThreatTarget.CreateFromRow(row);
						GetTrustLevelLinks(tm, null, threattarget, _Connection);
						threattargets.Add(threattarget);
                        // The test-then-set equals a plain assignment of true.
                        if (!threattarget.HasValidSqlId)
                            threattarget.HasValidSqlId = true;
                    }
                }
            }

            return (threattargets);
        }

		/// <summary>
		/// Upserts each threat target the way PutDFDs does, then adds missing trust-level links,
		/// passing null for the entry point and the target as the third argument of
		/// PutTrustLevelLinks.
		/// </summary>
		public static bool PutThreatTargets(ThreatModel tm, ThreatModelingDbConnection _Connection)
		{
            foreach (ThreatTarget entry in tm.ThreatTargets)
			{
				SqlParameter[] pars = new SqlParameter[2];
				pars[0] = new SqlParameter("@threatmodel", tm.Guid);
				pars[1] = new SqlParameter("@id", entry.Guid);
                DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreatTargets", pars);
				if (ds == null)
					return (false);

				if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
				{
					pars = entry.GetAsUpdate(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_UpdateThreatTarget", pars))
						return (false);

					if (!PutTrustLevelLinks(tm, null, entry, _Connection))
						return (false);

					if (!entry.HasValidSqlId)
						entry.HasValidSqlId = true;
				}
				else
				{
					pars = entry.GetAsAdd(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddThreatTarget", pars))
						return (false);

					if (!PutTrustLevelLinks(tm, null, entry, _Connection))
						return (false);

					if (!entry.HasValidSqlId)
						entry.HasValidSqlId = true;
				}
			}

			return (true);
		}

        /// <summary>
        /// Removes all trust levels of the model; links from entry points or threat targets to them
        /// are not removed here.
        /// </summary>
        public static void DeleteTrustLevels(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            SqlParameter[] pars = new SqlParameter[1];
            pars[0] = new SqlParameter("@threatmodel", tm.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetTrustLevels", pars);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        TrustLevel tl = TrustLevel.CreateFromRow(row);

                        pars = new SqlParameter[2];
                        pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                        pars[1] = new SqlParameter("@id", tl.Guid);
                        _Connection.CallNonQueryStoredProc("TM_RemoveTrustLevel", pars);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds tm.TrustLevels in place from TM_GetTrustLevels; the property must hold an
        /// ArrayList.
        /// </summary>
        public static ArrayList GetTrustLevels(ThreatModel tm, ThreatModelingDbConnection _Connection)
		{
            ArrayList trustLevelList = tm.TrustLevels as ArrayList;
            trustLevelList.Clear();

			SqlParameter[] pars = new SqlParameter[1];
			pars[0] = new SqlParameter("@threatmodel", tm.Guid);
			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetTrustLevels", pars);
			if (ds.Tables.Count > 0)
			{
				if (ds.Tables[0].Rows != null)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						TrustLevel tl = TrustLevel.CreateFromRow(row);
						trustLevelList.Add(tl);
					}
				}
			}

			return (trustLevelList);
		}

		/// <summary>
		/// Per-trust-level upsert following the PutDFDs pattern. Upload calls this before writing
		/// the threat targets and entry points that add trust-level links.
		/// </summary>
		public static bool PutTrustLevels(ThreatModel tm, ThreatModelingDbConnection _Connection)
		{
			foreach (TrustLevel tl in tm.TrustLevels)
			{
				SqlParameter[] pars = new SqlParameter[2];
				pars[0] = new SqlParameter("@threatmodel", tm.Guid);
				pars[1] = new SqlParameter("@id", tl.Guid);
				DataSet ds = _Connection.CallDataSetStoredProc("TM_GetTrustLevels", pars);
				if (ds == null)
					return (false);

				if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
				{
					pars = tl.GetAsUpdate(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_UpdateTrustLevel", pars))
						return (false);

					if (!tl.HasValidSqlId)
						tl.HasValidSqlId = true;
				}
				else
				{
					pars = tl.GetAsAdd(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddTrustLevel", pars))
						return (false);

					if (!tl.HasValidSqlId)
						tl.HasValidSqlId = true;
				}
			}

			return (true);
		}

        /// <summary>
        /// Rebuilds tm.UseScenarios in place from the first result table and returns the same list
        /// object.
        /// </summary>
        public static ArrayList GetUseScenarios(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            ArrayList uscList = tm.UseScenarios as ArrayList;
            uscList.Clear();

            SqlParameter[] pars = new SqlParameter[1];
            pars[0] = new SqlParameter("@threatmodel", tm.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetUseScenarios", pars);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        UseScenario scenario = UseScenario.CreateFromRow(row);
                        uscList.Add(scenario);
                    }
                }
            }

            return (uscList);
        }

        /// <summary>
        /// Per-scenario upsert following the PutDFDs pattern.
        /// </summary>
        public static bool PutUseScenarios(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            foreach (UseScenario scenario in tm.UseScenarios)
            {
                SqlParameter[] pars = new SqlParameter[2];
                pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                pars[1] = new SqlParameter("@id", scenario.Guid);
                DataSet ds = _Connection.CallDataSetStoredProc("TM_GetUseScenarios", pars);
                if (ds == null)
                    return (false);

                if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                {
                    pars = scenario.GetAsUpdate(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_UpdateUseScenario", pars))
                        return (false);

                    if (!scenario.HasValidSqlId)
                        scenario.HasValidSqlId = true;
                }
                else
                {
                    pars = scenario.GetAsAdd(tm.Guid, Guid.Empty);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddUseScenario", pars))
                        return (false);

                    if (!scenario.HasValidSqlId)
                        scenario.HasValidSqlId = true;
                }
            }

			return (true);
		}

        /// <summary>
        /// Rebuilds a threat's vulnerability list in place, scoped by model and threat, and loads
        /// each vulnerability's DREAD rating before adding it. t.Vulnerabilities must be an
        /// ArrayList.
        /// </summary>
        public static ArrayList GetVulnerabilities(ThreatModel tm, Threat t, ThreatModelingDbConnection _Connection)
        {
            ArrayList vulnList = t.Vulnerabilities as ArrayList;
            vulnList.Clear();

            SqlParameter[] pars = new SqlParameter[2];
            pars[0] = new SqlParameter("@threatmodel", tm.Guid);
            pars[1] = new SqlParameter("@threat", t.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetVulnerabilities", pars);
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Vulnerability vuln = Vulnerability.CreateFromRow(row);
                        GetDread(tm, vuln, _Connection);
                        vulnList.Add(vuln);
                    }
                }
            }

            return (vulnList);
        }

        /// <summary>
        /// Upserts each vulnerability of the threat, keyed by its own Guid in the existence query.
        /// On both paths the vulnerability row is written before its DREAD rating.
        /// </summary>
        public static bool PutVulnerabilities(ThreatModel tm, Threat t, ThreatModelingDbConnection _Connection)
        {
            foreach (Vulnerability vuln in t.Vulnerabilities)
            {
                SqlParameter[] pars = new SqlParameter[2];
                pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                pars[1] = new SqlParameter("@id", vuln.Guid);
                DataSet ds = _Connection.CallDataSetStoredProc("TM_GetVulnerabilities", pars);
                if (ds == null)
                    return (false);

                if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Threat Guid first and model Guid second, as for the other records owned by a
                    // threat.
                    pars = vuln.GetAsUpdate(t.Guid, tm.Guid);
                    if (!_Connection.CallNonQueryStoredProc("TM_UpdateVulnerability", pars))
                        return (false);

                    if (!PutDread(tm, vuln, _Connection))
                        return (false);

                    if (!vuln.HasValidSqlId)
                        vuln.HasValidSqlId = true;
                }
                else
                {
                    pars = vuln.GetAsAdd(t.Guid, tm.Guid);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddVulnerability", pars))
                        return (false);

                    if (!PutDread(tm, vuln, _Connection))
                        return (false);

                    if (!vuln.HasValidSqlId)
                        vuln.HasValidSqlId = true;
                }
            }

            return (true);
        }

        /// <summary>
        /// Starts from null so a threat with no stored tree ends with none. Each row overwrites the
        /// previous assignment: with rows A then B the threat keeps B, and the method returns what
        /// was kept.
        /// </summary>
        public static ThreatTree GetThreatTrees(ThreatModel tm, Threat t, ThreatModelingDbConnection _Connection)
		{
            t.AssociatedThreatTree = null;

            SqlParameter[] pars = new SqlParameter[2];
			pars[0] = new SqlParameter("@threatmodel", tm.Guid);
			pars[1] = new SqlParameter("@threat", t.Guid);
			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreatTrees", pars);
			if (ds.Tables.Count > 0)
			{
				if (ds.Tables[0].Rows != null)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						ThreatTree tree = ThreatTree.CreateFromRow(row);
                        t.AssociatedThreatTree = tree;
					}
				}
			}

            return (t.AssociatedThreatTree);
		}

		/// <summary>
		/// A threat without a tree writes nothing and returns true; otherwise the tree is upserted
		/// by its own Guid.
		/// </summary>
		public static bool PutThreatTrees(ThreatModel tm, Threat t, ThreatModelingDbConnection _Connection)
		{
            if (t.AssociatedThreatTree != null)
			{
				SqlParameter[] pars = new SqlParameter[2];
				pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                pars[1] = new SqlParameter("@id", t.AssociatedThreatTree.Guid);
                DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreatTrees", pars);
				if (ds == null)
					return (false);

				if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
				{
                    pars = t.AssociatedThreatTree.GetAsUpdate(t.Guid, tm.Guid);
                    if (!_Connection.CallNonQueryStoredProc("TM_UpdateThreatTree", pars))
						return (false);

                    t.AssociatedThreatTree.HasValidSqlId = true;
				}
				else
				{
                    pars = t.AssociatedThreatTree.GetAsAdd(t.Guid, tm.Guid);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddThreatTree", pars))
						return (false);

                    t.AssociatedThreatTree.HasValidSqlId = true;
				}
			}

			return (true);
		}
        
        /// <summary>
        /// Sets t.Stride from each returned row, so the last row wins. t.Stride is not reset first,
        /// so with no rows the threat keeps its previous categorization, which is what is returned.
        /// </summary>
        public static STRIDE GetStride(ThreatModel tm, Threat t, ThreatModelingDbConnection _Connection)
		{
            SqlParameter[] pars = new SqlParameter[2];
			pars[0] = new SqlParameter("@threatmodel", tm.Guid);
			pars[1] = new SqlParameter("@threat", t.Guid);
			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetStrideCategorizations", pars);
			if (ds.Tables.Count > 0)
			{
				if (ds.Tables[0].Rows != null)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
                        STRIDE stride = STRIDE.CreateFromRow(row);
                        if (t != null)
                            t.Stride = stride;
					}
				}
			}

            return (t.Stride);
		}

		/// <summary>
		/// A null threat writes nothing and returns true. Unlike most other Put helpers, a null
		/// DataSet is not a failure here; it takes the add path just as an empty result does.
		/// </summary>
		public static bool PutStride(ThreatModel tm, Threat t, ThreatModelingDbConnection _Connection)
		{
            if (t != null)
			{
                STRIDE stride = t.Stride;

				SqlParameter[] pars = new SqlParameter[2];
				pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                pars[1] = new SqlParameter("@id", stride.Guid);
                DataSet ds = _Connection.CallDataSetStoredProc("TM_GetStrideCategorizations", pars);
				// Combines the null check with the existence test, so a null DataSet and an empty
				// first table both lead to the add branch.
				if (ds != null && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
				{
                    pars = stride.GetAsUpdate(t.Guid, tm.Guid);
                    if (!_Connection.CallNonQueryStoredProc("TM_UpdateStrideCategorization", pars))
						return (false);

                    stride.HasValidSqlId = true;
				}
				else
				{
					// t.Stride is the same object as the local stride, so both paths write the
					// same categorization.
					pars = t.Stride.GetAsAdd(t.Guid, tm.Guid);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddStrideCategorization", pars))
						return (false);

                    stride.HasValidSqlId = true;
				}
			}

			return (true);
		}        

        /// <summary>
        /// Same last-row-wins rule as GetStride, applied to a vulnerability's DREAD rating; with no
        /// rows v.Dread keeps its previous value.
        /// </summary>
        public static DREAD GetDread(ThreatModel tm, Vulnerability v, ThreatModelingDbConnection _Connection)
		{
            SqlParameter[] pars = new SqlParameter[2];
			pars[0] = new SqlParameter("@threatmodel", tm.Guid);
			pars[1] = new SqlParameter("@vulnerability", v.Guid);
			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetDreadRatings", pars);
			if (ds.Tables.Count > 0)
			{
				if (ds.Tables[0].Rows != null)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						DREAD dread = DREAD.CreateFromRow(row);
                        v.Dread = dread;
					}
				}
			}

            return (v.Dread);
		}

		/// <summary>
		/// Mirrors PutStride: a null or empty existence result leads to TM_AddDreadRating, and a
		/// null vulnerability returns true without writing. The rating is keyed with the
		/// vulnerability Guid first and the model Guid second.
		/// </summary>
		public static bool PutDread(ThreatModel tm, Vulnerability v, ThreatModelingDbConnection _Connection)
		{
            if (v != null)
            {
                DREAD dread = v.Dread;

                SqlParameter[] pars = new SqlParameter[2];
                pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                pars[1] = new SqlParameter("@id", dread.Guid);
                DataSet ds = _Connection.CallDataSetStoredProc("TM_GetDreadRatings", pars);
                if (ds != null && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                {
                    pars = dread.GetAsUpdate(v.Guid, tm.Guid);
                    if (!_Connection.CallNonQueryStoredProc("TM_UpdateDreadRating", pars))
                        return (false);

                    dread.HasValidSqlId = true;
                }
                else
                {
                    pars = dread.GetAsAdd(v.Guid, tm.Guid);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddDreadRating", pars))
                        return (false);

                    dread.HasValidSqlId = true;
                }
            }

			return (true);
		}                

		/// <summary>
		/// Loads the trust-level Guids linked to an entry point or, if that is null, to a threat
		/// target. When both are given only the entry point is handled; when both are null it
		/// returns null. Both TrustLevels and TrustLevelGuids are cleared, but only the Guid list
		/// is refilled, and that list object is returned.
		/// </summary>
		public static IList GetTrustLevelLinks(ThreatModel tm, EntryPoint ep, ThreatTarget tt, ThreatModelingDbConnection _Connection)
		{
		    if (ep != null)
		    {
                ep.TrustLevels.Clear();
                ep.TrustLevelGuids.Clear();

                SqlParameter[] pars = new SqlParameter[2];
			    pars[0] = new SqlParameter("@threatmodel", tm.Guid);
			    pars[1] = new SqlParameter("@entrypoint", ep.Guid);
			    DataSet ds = _Connection.CallDataSetStoredProc("TM_GetAssociatedTrustLevelsForEntryPoint", pars);
                // A null DataSet, no tables or a null row collection each leave the Guid list
                // empty after the clear above.
                if(ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows != null)
			    {
				    foreach (DataRow row in ds.Tables[0].Rows)
				    {
					    TrustLevel tl = TrustLevel.CreateFromRow(row);
					    ep.TrustLevelGuids.Add(tl.Guid);
				    }
			    }
		        return (ep.TrustLevelGuids);
		    }
            // Reached only when ep is null.
            if (tt != null)
            {
                tt.TrustLevels.Clear();
                tt.TrustLevelGuids.Clear();

                SqlParameter[] pars = new SqlParameter[2];
                pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                pars[1] = new SqlParameter("@threattarget", tt.Guid);
                DataSet ds = _Connection.CallDataSetStoredProc("TM_GetAssociatedTrustLevelsForThreatTarget", pars);
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        TrustLevel tl = TrustLevel.CreateFromRow(row);
                        tt.TrustLevelGuids.Add(tl.Guid);
                    }
                }
                return (tt.TrustLevelGuids);
            }

            return (null);
		}

		/// <summary>
		/// For an entry point, or else a threat target, adds each TrustLevel in its TrustLevels
		/// list that the database does not yet link. Links present in the database but absent
		/// locally are kept. Returns false when both owners are null or an association call fails.
		/// </summary>
		public static bool PutTrustLevelLinks(ThreatModel tm, EntryPoint ep, ThreatTarget tt, ThreatModelingDbConnection _Connection)
		{
			if (ep != null)
			{
				SqlParameter[] pars = new SqlParameter[2];
				pars[0] = new SqlParameter("@threatmodel", tm.Guid);
				pars[1] = new SqlParameter("@entrypoint", ep.Guid);
				DataSet ds = _Connection.CallDataSetStoredProc("TM_GetAssociatedTrustLevelsForEntryPoint", pars);
				// Online links are gathered as TrustLevel objects only to compare Guids. Example:
				// local {A, B} and online {B} lead to one TM_AssociateTrustLevelWithEntryPoint
				// call, for A.
				ArrayList onlineList = new ArrayList();
				if(ds != null && ds.Tables != null)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						TrustLevel tl = TrustLevel.CreateFromRow(row);
						onlineList.Add(tl);
					}
				}

				// Compares against TrustLevels, not TrustLevelGuids. Right after
				// GetTrustLevelLinks has run, TrustLevels is empty, so this loop inserts nothing
				// until that list is filled.
				foreach (TrustLevel tl in ep.TrustLevels)
				{
					bool found = false;

                    foreach (TrustLevel online in onlineList)
					{
						// Matching is by Guid, so two different TrustLevel objects with the same
						// Guid count as the same link.
						if (tl.Guid == online.Guid)
						{
							found = true;
							break;
						}
					}

					if (found)
						continue;

                    pars = new SqlParameter[4];
					pars[0] = new SqlParameter("@threatmodel", tm.Guid);
					pars[1] = new SqlParameter("@entrypoint", ep.Guid);
					pars[2] = new SqlParameter("@trustlevel", tl.Guid);
					// The @id output parameter is created by the entry point and sent with the
					// call; its returned value is not read here.
					pars[3] = ep.CreateOutputParameter("@id", SqlDbType.UniqueIdentifier);
					if (!_Connection.CallNonQueryStoredProc("TM_AssociateTrustLevelWithEntryPoint", pars))
						return (false);

					if (!tl.HasValidSqlId)
						tl.HasValidSqlId = true;
				}

				return (true);
			}
			else if (tt != null)
			{
				SqlParameter[] pars = new SqlParameter[2];
				pars[0] = new SqlParameter("@threatmodel", tm.Guid);
				pars[1] = new SqlParameter("@threattarget", tt.Guid);
				DataSet ds = _Connection.CallDataSetStoredProc("TM_GetAssociatedTrustLevelsForThreatTarget", pars);
				ArrayList onlineList = new ArrayList();
				if(ds != null && ds.Tables != null)
				{
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						TrustLevel tl = TrustLevel.CreateFromRow(row);
						onlineList.Add(tl);
					}
				}

				// Same missing-link insertion for a threat target, using
				// TM_AssociateTrustLevelWithThreatTarget.
				foreach (TrustLevel tl in tt.TrustLevels)
				{
					bool found = false;

                    foreach (TrustLevel online in onlineList)
					{
						if (tl.Guid == online.Guid)
						{
							found = true;
							break;
						}
					}

					if (found)
						continue;

                    pars = new SqlParameter[4];
					pars[0] = new SqlParameter("@threatmodel", tm.Guid);
					pars[1] = new SqlParameter("@threattarget", tt.Guid);
					pars[2] = new SqlParameter("@trustlevel", tl.Guid);
                    pars[3] = tt.CreateOutputParameter("@id", SqlDbType.UniqueIdentifier);
					if (!_Connection.CallNonQueryStoredProc("TM_AssociateTrustLevelWithThreatTarget", pars))
						return (false);

					if (!tl.HasValidSqlId)
						tl.HasValidSqlId = true;
				}

				return (true);
			}

			return (false);
		}

        /// <summary>
        /// Clears all six link lists of the threat but refills only the three Guid lists, from the
        /// "EntryPoint", "UseScenario" and "ThreatTarget" columns of three separate queries; the
        /// object lists stay empty. A DBNull in one of those columns would make the Guid cast throw
        /// InvalidCastException. Returns false only for a null threat.
        /// </summary>
        public static bool GetThreatLinks(ThreatModel tm, Threat t, ThreatModelingDbConnection _Connection)
		{
		    if (t != null)
		    {
                // Because the lists are cleared first, a failed query leaves that kind of link
                // empty rather than stale.
                t.EntryPointGuids.Clear();
                t.EntryPoints.Clear();
                t.MitigatingUseScenarioGuids.Clear();
                t.MitigatingUseScenarios.Clear();
                t.ThreatTargetGuids.Clear();
                t.ThreatTargets.Clear();

                SqlParameter[] pars = new SqlParameter[2];
                pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                pars[1] = new SqlParameter("@threat", t.Guid);
                DataSet ds = _Connection.CallDataSetStoredProc("TM_GetEntryPointGuidsForThreat", pars);
                if(ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        t.EntryPointGuids.Add((Guid)row["EntryPoint"]);
                    }
                }

                pars = new SqlParameter[2];
                pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                pars[1] = new SqlParameter("@threat", t.Guid);
                ds = _Connection.CallDataSetStoredProc("TM_GetUseScenarioGuidsForThreat", pars);
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        t.MitigatingUseScenarioGuids.Add((Guid)row["UseScenario"]);
                    }
                }

                pars = new SqlParameter[2];
                pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                pars[1] = new SqlParameter("@threat", t.Guid);
                ds = _Connection.CallDataSetStoredProc("TM_GetThreatTargetGuidsForThreat", pars);
                if (ds != null && ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows != null)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        t.ThreatTargetGuids.Add((Guid)row["ThreatTarget"]);
                    }
                }

                return (true);
            }

            return (false);
		}

		/// <summary>
		/// Replaces the threat's links wholesale. The three remove procedures drop all entry point,
		/// use scenario and threat target links of the threat, then one add call per object in
		/// EntryPoints, MitigatingUseScenarios and ThreatTargets recreates them. The first failing
		/// call returns false and skips the remaining steps.
		/// </summary>
		public static bool PutThreatLinks(ThreatModel tm, Threat t, ThreatModelingDbConnection _Connection)
		{
		    if (t != null)
		    {
                SqlParameter[] pars = new SqlParameter[2];
                pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                pars[1] = new SqlParameter("@threat", t.Guid);
                // Removals run before any add, so links dropped locally disappear from the
                // database. The Guid lists are not used: with t.EntryPoints empty, the threat
                // keeps no entry point links even if EntryPointGuids holds values.
                if (!_Connection.CallNonQueryStoredProc("TM_RemoveEntryPointsFromThreat", pars))
                    return (false);

                pars = new SqlParameter[2];
                pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                pars[1] = new SqlParameter("@threat", t.Guid);
                if (!_Connection.CallNonQueryStoredProc("TM_RemoveUseScenariosFromThreat", pars))
                    return (false);

                pars = new SqlParameter[2];
                pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                pars[1] = new SqlParameter("@threat", t.Guid);
                if (!_Connection.CallNonQueryStoredProc("TM_RemoveThreatTargetsFromThreat", pars))
                    return (false);

                foreach (EntryPoint entry in t.EntryPoints)
                {
                    pars = new SqlParameter[4];
                    pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                    pars[1] = new SqlParameter("@threat", t.Guid);
                    pars[2] = new SqlParameter("@entrypoint", entry.Guid);
                    // An @id output parameter is created by the threat for each add call; its
                    // value is not read here.
                    pars[3] = t.CreateOutputParameter("@id", SqlDbType.UniqueIdentifier);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddEntryPointToThreat", pars))
                        return (false);
                }

                foreach (UseScenario scenario in t.MitigatingUseScenarios)
                {
                    pars = new SqlParameter[4];
                    pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                    pars[1] = new SqlParameter("@threat", t.Guid);
                    pars[2] = new SqlParameter("@usescenario", scenario.Guid);
                    pars[3] = t.CreateOutputParameter("@id", SqlDbType.UniqueIdentifier);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddUseScenarioToThreat", pars))
                        return (false);
                }

                foreach (ThreatTarget entry in t.ThreatTargets)
                {
                    pars = new SqlParameter[4];
                    pars[0] = new SqlParameter("@threatmodel", tm.Guid);
                    pars[1] = new SqlParameter("@threat", t.Guid);
                    pars[2] = new SqlParameter("@threattarget", entry.Guid);
                    pars[3] = t.CreateOutputParameter("@id", SqlDbType.UniqueIdentifier);
                    if (!_Connection.CallNonQueryStoredProc("TM_AddThreatTargetToThreat", pars))
                        return (false);
                }

                return (true);
            }

            return (false);
		}

        /// <summary>
        /// Stores the document's custom configuration as XML: an existing stored configuration (a
        /// non-null GetCustomConfig result) is updated, otherwise one is added. tmd.Configuration
        /// must be a TMGuiThreatModelConfig; any other type makes the "as" cast yield null and
        /// GetConfigDataAsXml throw NullReferenceException.
        /// </summary>
        public static bool PutCustomConfig(ThreatModelDocument tmd, ThreatModelingDbConnection _Connection)
        {
            ThreatModel tm = tmd.ThreatModel;
            // Built on the caller's connection; no Connect call is made here.
            ThreatModelAdministration tmadmin = new ThreatModelAdministration(_Connection);
            string config = tmadmin.GetCustomConfig(tm);
            TMGuiThreatModelConfig tmconfig = tmd.Configuration as TMGuiThreatModelConfig;
            if (config != null)
            {
                return (tmadmin.UpdateCustomConfig(tm, tmconfig.GetConfigDataAsXml()));
            }
            else
            {
                return (tmadmin.AddCustomConfig(tm, tmconfig.GetConfigDataAsXml()));
            }
        }

        /// <summary>
        /// Loads stored configuration XML into the document's TMGuiThreatModelConfig. It returns
        /// false and leaves the configuration unchanged when nothing is stored.
        /// </summary>
        public static bool GetCustomConfig(ThreatModelDocument tmd, ThreatModelingDbConnection _Connection)
        {
            ThreatModel tm = tmd.ThreatModel;
            ThreatModelAdministration tmadmin = new ThreatModelAdministration(_Connection);
            string config = tmadmin.GetCustomConfig(tm);
            TMGuiThreatModelConfig tmconfig = tmd.Configuration as TMGuiThreatModelConfig;

            if (config != null)
            {
                tmconfig.ConfigDataFromXml(config);
                return (true);
            }

            return (false);
        }

		/// <summary>
		/// Fills the model from the row TM_GetThreatModels returns for its Guid, then reloads every
		/// child collection. A null DataSet or no rows returns false before any child is read. The
		/// child loaders' results are not checked, so once the main row is read the method returns
		/// true.
		/// </summary>
		public static bool Download(ThreatModel tm, ThreatModelingDbConnection _Connection)
		{
			SqlParameter[] pars = new SqlParameter[1];
			pars[0] = new SqlParameter("@id", tm.Guid);
			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreatModels", pars);
			if (ds == null)
				return (false);

			// Only the first row is used if more than one is returned.
			if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
				tm.FillFromRow(ds.Tables[0].Rows[0]);
			else
				return (false);

            // Each loader clears and refills its list on tm, so child data present on the model
            // before the download is discarded.
            GetDFDs(tm, _Connection);
            GetTrustLevels(tm, _Connection);
            GetUseScenarios(tm, _Connection);
			GetExternalDependencies(tm, _Connection);
			GetExternalSecurityNotes(tm, _Connection);
			GetImplementationAssumptions(tm, _Connection);
            GetThreatTargets(tm, _Connection);
			GetEntryPoints(tm, _Connection);
            GetThreats(tm, _Connection);

            return (true);
		}

        /// <summary>
        /// Writes an existing model and all its child collections. If TM_GetThreatModels finds no
        /// row for the model's Guid, it returns false without writing anything; this method never
        /// adds the model row itself.
        /// </summary>
        public static bool Upload(ThreatModel tm, ThreatModelingDbConnection _Connection)
        {
            SqlParameter[] pars = new SqlParameter[1];
            pars[0] = new SqlParameter("@id", tm.Guid);
            DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreatModels", pars);
            if (ds == null)
                return (false);

            if (ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
            {
                // The model passes its own Guid as the first argument of GetAsUpdate.
                pars = tm.GetAsUpdate(tm.Guid, Guid.Empty);
                if (!_Connection.CallNonQueryStoredProc("TM_UpdateThreatModel", pars))
                    return (false);

                // Marks the model as stored once its row update succeeds; failures in the child
                // writes below do not reset it.
                tm.HasValidSqlId = true;
            }
            else
            {
                return (false);
            }

            // Trust levels are written before the threat targets and entry points that add
            // trust-level links. Threats come last, after the entry points, use scenarios and
            // threat targets their links name. The first failing helper returns false, leaving
            // later collections unwritten.
            if (!PutTrustLevels(tm, _Connection))
                return (false);

            if (!PutUseScenarios(tm, _Connection))
                return (false);

            if (!PutExternalDependencies(tm, _Connection))
                return (false);

            if (!PutExternalSecurityNotes(tm, _Connection))
                return (false);

            if (!PutImplementationAssumptions(tm, _Connection))
                return (false);

            if (!PutThreatTargets(tm, _Connection))
                return (false);

            if (!PutEntryPoints(tm, _Connection))
                return (false);

            if (!PutDFDs(tm, _Connection))
                return (false);

            if (!PutThreats(tm, _Connection))
                return (false);

            return (true);
        }
    }
}
