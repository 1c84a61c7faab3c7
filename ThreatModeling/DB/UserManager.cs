/*
 * Manages users, roles and access grants by calling named stored procedures through one shared
 * ThreatModelingDbConnection, which also keeps the last database error. Write operations return
 * the connection's success flag. Read operations turn the first result table into User, Role or
 * FeatureArea objects and return null when no DataSet comes back. Each user read costs one extra
 * call per row to fill IsAdmin, and each role read one per row to fill its type flags.
 * FillPermissions ties the reads together: it fetches the roles attached to an object, then
 * FillAtRole recursively loads their member users and roles.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using ThreatModeling.Info;

namespace ThreatModeling.DB
{
	public class UserManager
	{
		private ThreatModelingDbConnection _Connection;

		/// <summary>
		/// Pass-throughs to the connection's record of its last failed call, so a false or null
		/// result from any method here can be explained afterwards.
		/// </summary>
		public System.Data.Common.DbException LastSqlException { get { return _Connection.LastException; } }
		public string StrLastSqlException { get { return _Connection.StrLastException; } }

		public UserManager()
		{
			_Connection = new ThreatModelingDbConnection();
		}

		public UserManager(string ConnectionString)
		{
			_Connection = new ThreatModelingDbConnection(ConnectionString);
		}

		/// <summary>
		/// Shares an existing connection object, so its last-exception state is also shared with
		/// every other user of that object.
		/// </summary>
		public UserManager(ThreatModelingDbConnection DbConnection)
		{
			_Connection = DbConnection;
		}

		/// <summary>
		/// Returns whether the stored procedure ran, not the admin status. The status comes back
		/// through isadmin, which is cleared first so that a failed call leaves it false.
		/// </summary>
		public bool IsUserAdmin(User user, ref bool isadmin)
		{
			bool ret = false;
			isadmin = false;

			// Output bit parameter filled by TM_IsUserAdmin; its Value is read only after the call
			// reports success.
			SqlParameter result = _Connection.CreateOutputParameter("@result", SqlDbType.Bit);
			SqlParameter[] sqlparams = {
				new SqlParameter("@nameindb", user.NameInDb),
				result
			};

			ret = _Connection.CallNonQueryStoredProc("TM_IsUserAdmin", sqlparams);
			if(ret)
			{
				isadmin = (bool)result.Value;
			}
			return ret;
		}

		public bool AddUser(User user)
		{
			SqlParameter[] sqlparams = {
				new SqlParameter("@username", user.UserName),
				new SqlParameter("@userdomain", user.UserDomain),
				new SqlParameter("@nameindb", user.NameInDb)
			};

			return _Connection.CallNonQueryStoredProc("TM_AddConfiguredUser", sqlparams);
		}

		public bool RemoveUser(User user)
		{
			SqlParameter[] sqlparams = {
				new SqlParameter("@nameindb", user.NameInDb)
			};

			return _Connection.CallNonQueryStoredProc("TM_RemoveConfiguredUser", sqlparams);
		}

		/// <summary>
		/// Only the first matching row is used. Null comes back when there is no DataSet, no table
		/// or no row. The admin lookup's own success is ignored, so a failed lookup leaves IsAdmin
		/// false.
		/// </summary>
		public User GetUser(string NameInDb)
		{
			ArrayList users = new ArrayList();
			SqlParameter[] sqlparams = {
				new SqlParameter("@nameindb", NameInDb)
			};

			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetConfiguredUsers", sqlparams);
			if(ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
			{
				return null;
			}

			DataRow r = ds.Tables[0].Rows[0];
			User user = new User(r["UserName"].ToString(), r["UserDomain"].ToString(), r["NameInDb"].ToString());

			bool isadmin = false;
			IsUserAdmin(user, ref isadmin);
			user.IsAdmin = isadmin;

			return user;
		}

		/// <summary>
		/// Loads every configured user, since the procedure gets no parameters, and runs one admin
		/// lookup per row. N users therefore cost N+1 database calls: three rows give four calls.
		/// </summary>
		public User[] GetUsers()
		{
			ArrayList users = new ArrayList();
			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetConfiguredUsers", null);
			if(ds == null)
			{
				return null;
			}
			foreach(DataRow r in ds.Tables[0].Rows)
			{
				User user = new User(r["UserName"].ToString(), r["UserDomain"].ToString(), r["NameInDb"].ToString());

				bool isadmin = false;
				IsUserAdmin(user, ref isadmin);
				user.IsAdmin = isadmin;

				users.Add(user);
			}

			// ToArray with the element type yields a typed array that the User[] cast accepts; an
			// empty table gives an empty array rather than null.
			return (User[]) users.ToArray(new User().GetType());
		}
	
		/// <summary>
		/// If several rows come back, the loop leaves the last row's Description; with no rows the
		/// result stays null.
		/// </summary>
		protected string GetRoleDescription(string role)
		{
			string ret = null;

			SqlParameter[] sqlparams = {
				new SqlParameter("@name", role)
			};

			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetRoleDescription", sqlparams);
			if(ds == null)
			{
				return null;
			}

			foreach(DataRow r in ds.Tables[0].Rows)
			{
				ret = r["Description"].ToString();
			}

			return ret;
		}

		/// <summary>
		/// Members of a named role; as in GetUsers, each row gets its admin status through
		/// IsUserAdmin.
		/// </summary>
		public User[] GetUsersInRole(Role role)
		{
			ArrayList users = new ArrayList();
			SqlParameter[] sqlparams = {
				new SqlParameter("@role", role.Name)
			};

			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetRoleMembers", sqlparams);
			if(ds == null)
			{
				return null;
			}
			foreach(DataRow r in ds.Tables[0].Rows)
			{
				User user = new User(r["UserName"].ToString(), r["UserDomain"].ToString(), r["NameInDb"].ToString());

				bool isadmin = false;
				IsUserAdmin(user, ref isadmin);
				user.IsAdmin = isadmin;

				users.Add(user);
			}

			return (User[]) users.ToArray(new User().GetType());
		}

		/// <summary>
		/// Roles nested directly in the given role. GetRoleType fills each one's admin, read-only
		/// and read-write flags with one further call per row.
		/// </summary>
		public Role[] GetRolesInRole(Role role)
		{
			ArrayList roles = new ArrayList();
			SqlParameter[] sqlparams = {
				new SqlParameter("@role", role.Name)
			};

			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetRoleMemberRoles", sqlparams);
			if(ds == null)
			{
				return null;
			}
			foreach(DataRow r in ds.Tables[0].Rows)
			{
				Role tmpRole = new Role(r["Name"].ToString(), r["Description"].ToString());
				GetRoleType(tmpRole);

				roles.Add(tmpRole);
			}

			return (Role[]) roles.ToArray(typeof(Role));
		}

		/// <summary>
		/// Fills the three role flags in place from output bit parameters; when the procedure call
		/// fails, the flags keep whatever values the role already had.
		/// </summary>
		protected void GetRoleType(Role role)
		{
			SqlParameter Admin = _Connection.CreateOutputParameter("@admin", SqlDbType.Bit);
			SqlParameter ReadOnly = _Connection.CreateOutputParameter("@readonly", SqlDbType.Bit);
			SqlParameter ReadWrite = _Connection.CreateOutputParameter("@readwrite", SqlDbType.Bit);
			SqlParameter[] sqlparams = {
				new SqlParameter("@name", role.Name),
				Admin,
				ReadOnly,
				ReadWrite
			};

			bool ret = _Connection.CallNonQueryStoredProc("TM_GetRoleType", sqlparams);
			if(ret)
			{
				role.IsAdminRole = (bool)Admin.Value;
				role.IsReadOnlyRole = (bool)ReadOnly.Value;
				role.IsReadWriteRole = (bool)ReadWrite.Value;
			}
		}

		/// <summary>
		/// Picks one filter parameter by the object's runtime type: threat models and feature areas
		/// are matched by Guid, products by Name. Any other type, and null, returns null without
		/// touching the database.
		/// </summary>
		public ArrayList GetRoles(object o)
		{
			ArrayList roles = new ArrayList();
			SqlParameter param = null;
			if(o is ThreatModel)
			{
				param = new SqlParameter("@threatmodel", ((ThreatModel)o).Guid);
			}
			else if(o is FeatureArea)
			{
				param = new SqlParameter("@featurearea", ((FeatureArea)o).Guid);
			}
			else if(o is Product)
			{
				param = new SqlParameter("@product", ((Product)o).Name);
			}
			else
			{
				return null;
			}

			SqlParameter[] sqlparams = {
				param
			};

			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetRoles", sqlparams);
			// Null also when the DataSet has no tables; an empty table gives an empty list.
			if(ds == null || ds.Tables.Count == 0)
			{
				return null;
			}

			foreach(DataRow r in ds.Tables[0].Rows)
			{
				Role tmpRole = new Role(r["Name"].ToString(), r["Description"].ToString());
				GetRoleType(tmpRole);

				roles.Add(tmpRole);
			}

			return roles;
		}

		/// <summary>
		/// The eight wrappers below only fix which scope (feature area or threat model) and which
		/// access kind (ro or rw) the protected overloads filter on.
		/// </summary>
		public User[] GetRoUsersInInFeatureArea(FeatureArea fa)
		{
			return GetUsersInRole(fa, null, true, false);
		}

		public User[] GetRwUsersInInFeatureArea(FeatureArea fa)
		{
			return GetUsersInRole(fa, null, false, true);
		}

		public User[] GetRoUsersInInThreatModel(ThreatModel tm)
		{
			return GetUsersInRole(null, tm, true, false);
		}

		public User[] GetRwUsersInInThreatModel(ThreatModel tm)
		{
			return GetUsersInRole(null, tm, false, true);
		}

		public Role[] GetRoRolesInInFeatureArea(FeatureArea fa)
		{
			return GetRolesInRole(fa, null, true, false);
		}

		public Role[] GetRwRolesInInFeatureArea(FeatureArea fa)
		{
			return GetRolesInRole(fa, null, false, true);
		}

		public Role[] GetRoRolesInInThreatModel(ThreatModel tm)
		{
			return GetRolesInRole(null, tm, true, false);
		}

		public Role[] GetRwRolesInInThreatModel(ThreatModel tm)
		{
			return GetRolesInRole(null, tm, false, true);
		}

		protected User[] GetUsersInRole(FeatureArea fa, ThreatModel tm, bool ro, bool rw)
		{
			ArrayList users = new ArrayList();
			SqlParameter param = null; 
			if(fa != null)
			{
				if(ro)
				{
					param = new SqlParameter("@ro_featurearea", fa.Guid);
				}
				else if(rw)
				{
					param = new SqlParameter("@rw_featurearea", fa.Guid);
				}
			}
			else if(tm != null)
			{
				if(ro)
				{
					param = new SqlParameter("@ro_threatmodel", tm.Guid);
				}
				else if(rw)
				{
					param = new SqlParameter("@rw_threatmodel", tm.Guid);
				}
			}
			SqlParameter[] sqlparams = {
				param
			};

			// Same procedure as GetUsersInRole(Role); the two are told apart only by which
			// parameter name is sent.
			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetRoleMembers", sqlparams);
			if(ds == null)
			{
				return null;
			}
			foreach(DataRow r in ds.Tables[0].Rows)
			{
				User user = new User(r["UserName"].ToString(), r["UserDomain"].ToString(), r["NameInDb"].ToString());

				bool isadmin = false;
				IsUserAdmin(user, ref isadmin);
				user.IsAdmin = isadmin;

				users.Add(user);
			}

			return (User[]) users.ToArray(new User().GetType());
		}

		/// <summary>
		/// Mirror of the user overload above, but it reads nested roles through
		/// TM_GetRoleMemberRoles and fills their type flags.
		/// </summary>
		protected Role[] GetRolesInRole(FeatureArea fa, ThreatModel tm, bool ro, bool rw)
		{
			ArrayList roles = new ArrayList();
			SqlParameter param = null; 
			if(fa != null)
			{
				if(ro)
				{
					param = new SqlParameter("@ro_featurearea", fa.Guid);
				}
				else if(rw)
				{
					param = new SqlParameter("@rw_featurearea", fa.Guid);
				}
			}
			else if(tm != null)
			{
				if(ro)
				{
					param = new SqlParameter("@ro_threatmodel", tm.Guid);
				}
				else if(rw)
				{
					param = new SqlParameter("@rw_threatmodel", tm.Guid);
				}
			}
			SqlParameter[] sqlparams = {
				param
			};

			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetRoleMemberRoles", sqlparams);
			if(ds == null)
			{
				return null;
			}
			foreach(DataRow r in ds.Tables[0].Rows)
			{
				Role tmpRole = new Role(r["Name"].ToString(), r["Description"].ToString());
				GetRoleType(tmpRole);

				roles.Add(tmpRole);
			}

			return (Role[]) roles.ToArray(typeof(Role));
		}

		/// <summary>
		/// The caller's User object is updated only when the procedure reports success, which keeps
		/// it in step with the database.
		/// </summary>
		public bool GrantAdmin(User user)
		{
			SqlParameter[] sqlparams = {
				new SqlParameter("@nameindb", user.NameInDb)
			};

			bool ret = _Connection.CallNonQueryStoredProc("TM_AddUserToAdmins", sqlparams);
			if(ret)
			{
				user.IsAdmin = true;
			}

			return ret;
		}

		public bool RevokeAdmin(User user)
		{
			SqlParameter[] sqlparams = {
				new SqlParameter("@nameindb", user.NameInDb)
			};

			bool ret = _Connection.CallNonQueryStoredProc("TM_RemoveUserFromAdmins", sqlparams);

			if(ret)
			{
				user.IsAdmin = false;
			}

			return ret;
		}

		/// <summary>
		/// Threat models are addressed here by product and name, not by Guid. Their ID is looked up
		/// first, and false comes back when nothing matches. ReadOnly then chooses between the RO
		/// and RW grant procedures.
		/// </summary>
		public bool GrantAccessToThreatModel(User user, ThreatModel tm, bool ReadOnly)
		{
			SqlParameter[] sqlparams = {
				new SqlParameter("@product", tm.Product),
				new SqlParameter("@name", tm.Name)
			};

			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreatModels", sqlparams);
			if(ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count == 0)
			{
				return false;
			}

			// Only the first row counts if several threat models share the same product and name.
			Guid guid = (Guid)ds.Tables[0].Rows[0]["ID"];
			SqlParameter[] access = {
				new SqlParameter("@id", guid),
				new SqlParameter("@nameindb", user.NameInDb)
			};

			if(ReadOnly)
			{
				return _Connection.CallNonQueryStoredProc("TM_SafeAddUserToThreatModelRO", access);
			}

			return _Connection.CallNonQueryStoredProc("TM_SafeAddUserToThreatModelRW", access);
		}

		/// <summary>
		/// Resolves the threat model's ID the same way as the grant, then removes the user's access
		/// whether it was read-only or read-write.
		/// </summary>
		public bool RevokeAccessToThreatModel(User user, ThreatModel tm)
		{
			SqlParameter[] sqlparams = {
				new SqlParameter("@product", tm.Product),
				new SqlParameter("@name", tm.Name)
			};

			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetThreatModels", sqlparams);
			if(ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count == 0)
			{
				return false;
			}

			Guid guid = (Guid)ds.Tables[0].Rows[0]["ID"];
			SqlParameter[] access = {
				new SqlParameter("@id", guid),
				new SqlParameter("@nameindb", user.NameInDb)
			};

			return _Connection.CallNonQueryStoredProc("TM_SafeRemoveUserFromThreatModel", access);
		}

		/// <summary>
		/// A null feature area returns false before any call. This is why the product methods
		/// return false when a product has no root feature area.
		/// </summary>
		public bool GrantAccessToFeatureArea(User user, FeatureArea fa, bool ReadOnly)
		{
			if(fa == null)
			{
				return false;
			}
			SqlParameter[] sqlparams = {
				new SqlParameter("@id", fa.Guid),
				new SqlParameter("@nameindb", user.NameInDb)
			};

			if(ReadOnly)
			{
				return _Connection.CallNonQueryStoredProc("TM_SafeAddUserToFeatureAreaRO", sqlparams);
			}

			return _Connection.CallNonQueryStoredProc("TM_SafeAddUserToFeatureAreaRW", sqlparams);
		}

		public bool RevokeAccessToFeatureArea(User user, FeatureArea fa)
		{
			if(fa == null)
			{
				return false;
			}
			SqlParameter[] sqlparams = {
				new SqlParameter("@id", fa.Guid),
				new SqlParameter("@nameindb", user.NameInDb)
			};

			return _Connection.CallNonQueryStoredProc("TM_SafeRemoveUserFromFeatureArea", sqlparams);
		}

		/// <summary>
		/// Product-level access is granted on the product's root feature area, as found by
		/// GetRootFeatureArea.
		/// </summary>
		public bool GrantAccessToProduct(User user, Product p, bool ReadOnly)
		{
			FeatureArea rFeatureArea = GetRootFeatureArea(p);
			return GrantAccessToFeatureArea(user, rFeatureArea, ReadOnly);
		}

		public bool RevokeAccessToProduct(User user, Product p)
		{
			FeatureArea rFeatureArea = GetRootFeatureArea(p);
			return RevokeAccessToFeatureArea(user, rFeatureArea);
		}

		public bool AddUserToRole(User user, Role r)
		{
			SqlParameter[] sqlparams = {
				new SqlParameter("@role", r.Name),
				new SqlParameter("@nameindb", user.NameInDb)
			};

			return _Connection.CallNonQueryStoredProc("TM_SafeAddUserToRole", sqlparams);
		}

		public bool RemoveUserFromRole(User user, Role r)
		{
			SqlParameter[] sqlparams = {
				new SqlParameter("@role", r.Name),
				new SqlParameter("@nameindb", user.NameInDb)
			};

			return _Connection.CallNonQueryStoredProc("TM_SafeRemoveUserFromRole", sqlparams);
		}

		/// <summary>
		/// Dispatches on the object's runtime type. For a Role, ReadOnly is ignored and the user is
		/// simply added to the role. Unknown types, and null, return false.
		/// </summary>
		public bool GrantAccess(User user, object o, bool ReadOnly)
		{
			if(o is Product)
			{
				FeatureArea rFeatureArea = GetRootFeatureArea((Product)o);
				return GrantAccessToFeatureArea(user, rFeatureArea, ReadOnly);
			}
			else if(o is FeatureArea)
			{
				return GrantAccessToFeatureArea(user, (FeatureArea)o, ReadOnly);
			}
			else if(o is ThreatModel)
			{
				return GrantAccessToThreatModel(user, (ThreatModel)o, ReadOnly);
			}
			else if(o is Role)
			{
				return AddUserToRole(user, (Role)o);
			}

			return false;
		}

		/// <summary>
		/// Counterpart of GrantAccess with the same type dispatch; unknown types and null return
		/// false.
		/// </summary>
		public bool RevokeAccess(User user, object o)
		{
			if(o is Product)
			{
				FeatureArea rFeatureArea = GetRootFeatureArea((Product)o);
				return RevokeAccessToFeatureArea(user, rFeatureArea);
			}
			else if(o is FeatureArea)
			{
				return RevokeAccessToFeatureArea(user, (FeatureArea)o);
			}
			else if(o is ThreatModel)
			{
				return RevokeAccessToThreatModel(user, (ThreatModel)o);
			}
			else if(o is Role)
			{
				return RemoveUserFromRole(user, (Role)o);
			}

			return false;
		}

		/// <summary>
		/// Stores a group using the User fields: UserName is sent as the group name and UserDomain
		/// as the group domain.
		/// </summary>
		public bool AddSelfRegisterGroup(User u)
		{
			SqlParameter[] sqlparams = {
				new SqlParameter("@groupname", u.UserName),
				new SqlParameter("@groupdomain", u.UserDomain),
				new SqlParameter("@nameindb", u.NameInDb)
			};

			return _Connection.CallNonQueryStoredProc("TM_AddSelfRegisterGroup", sqlparams);
		}

		public bool RemoveSelfRegisterGroup(User u)
		{
			SqlParameter[] sqlparams = {
				new SqlParameter("@nameindb", u.NameInDb)
			};

			return _Connection.CallNonQueryStoredProc("TM_RemoveSelfRegisterGroup", sqlparams);
		}

		/// <summary>
		/// Builds User objects for self-register groups from their login names. IsAdmin is set to
		/// false directly, with no admin lookup per row.
		/// </summary>
		public User[] GetSelfRegisterGroups()
		{
			ArrayList users = new ArrayList();
			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetSelfRegisterGroups", null);
			if(ds == null)
			{
				return null;
			}
			foreach(DataRow r in ds.Tables[0].Rows)
			{
				// LoginName holds domain and name joined by a backslash. For DOM\grp, element 0 is
				// the domain DOM and element 1 is the name grp.
				string[] splitname = r["LoginName"].ToString().Split('\\');
				User user = new User(splitname[1], splitname[0], r["NameInDb"].ToString());

				user.IsAdmin = false;

				users.Add(user);
			}

			return (User[]) users.ToArray(typeof(User));
		}

		/// <summary>
		/// Every returned row is built and marked RootFeature, but only the first one is returned.
		/// Null comes back when there is no DataSet or no row.
		/// </summary>
		public FeatureArea GetRootFeatureArea(Product p)
		{
			ArrayList feats = new ArrayList();
			SqlParameter[] sqlparams = {
				new SqlParameter("@product", p.Name)
			};

			DataSet ds = _Connection.CallDataSetStoredProc("TM_GetChildFeatureAreas", sqlparams);
			if(ds == null)
			{
				return null;
			}
			foreach(DataRow r in ds.Tables[0].Rows)
			{
				FeatureArea t = new FeatureArea(r["Name"].ToString(), r["Description"].ToString());
				t.Guid = (Guid)r["ID"];
				t.Product = r["Product"].ToString();
				t.RootFeature = true;

				feats.Add(t);
			}
			if(feats.Count == 0)
			{
				return null;
			}
			return (FeatureArea)feats[0];
		}


		/// <summary>
		/// Appends the role's member users and nested roles to its Users and Roles collections
		/// without clearing them first. With Recurse, each nested role is added and then filled the
		/// same way, depth first, before the next one is added.
		/// </summary>
		public void FillAtRole(Role role, bool Recurse)
		{
			User[] users = GetUsersInRole(role);
			Role[] roles = GetRolesInRole(role);
			if(users != null)
			{
				foreach(User user in users)
				{
					role.Users.Add(user);
				}
			}

			if(roles != null)
			{
				foreach(Role r in roles)
				{            
					role.Roles.Add(r);
					if(Recurse)
					{
						FillAtRole(r, Recurse);
					}
				}
			}
		}

		/// <summary>
		/// Entry point for a full permission tree: the roles attached to a threat model, feature
		/// area or product, each filled recursively with its users and sub-roles. Returns null
		/// whenever GetRoles does.
		/// </summary>
		public ArrayList FillPermissions(object o)
		{
			ArrayList roles = null;
			roles = GetRoles(o);
			if(roles == null)
			{
				return null;
			}
			foreach(Role r in roles)
			{
				FillAtRole(r, true);
			}

			return roles;
		}
	}
}
