/*
 * Integration tests that run the threat-model database layer against a live database reached
 * through Conn. xUnit builds a new instance for each test, so the constructor connects the shared
 * admin once per test. The suffix u keeps each test's product and user names apart from other
 * runs. Most tests build a product tree through NewProduct or the upload path and read it back
 * through the administration, manager or user-manager API. They then remove the product, which is
 * expected to take its feature areas, milestones, models and model contents with it. The last test
 * calls the stored procedures directly through Put and Get.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using ThreatModeling;
using ThreatModeling.DB;
using ThreatModeling.DataFlowDiagram;
using ThreatModeling.Info;
using ThreatModeling.TT;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// The database layer against the MariaDB that tests/mariadb-start loads. The connection string
	/// is the one DataUtility builds; each test works on its own product, users and models.
	/// </summary>
	public class DatabaseTests
	{
		/// <summary>
		/// One string serves admin, the manager, both UserManager instances and the fresh
		/// connection; CustomConfigAndLastError changes only its database name to build a
		/// connection that must fail.
		/// </summary>
		const string Conn = "Persist Security Info=False;Integrated Security=SSPI;database=TM;server=127.0.0.1";
		/// <summary>
		/// Eight hex digits of a new Guid (format N has no hyphens), appended to product and user
		/// names so rows from different runs don't clash.
		/// </summary>
		readonly string u = Guid.NewGuid().ToString("N").Substring(0, 8);
		readonly ThreatModelAdministration admin = new ThreatModelAdministration(Conn);

		public DatabaseTests()
		{
			// Assertions that pass StrLastSqlException as the message show the last database error
			// whenever a call returns false.
			Assert.True(admin.Connect(), admin.StrLastSqlException);
		}

		// A product with feature F1 under its root and model "Web" in F1.
		Product NewProduct(out FeatureArea f1, out ThreatModel tm)
		{
			// The calls run in tree order: the product, then F1 under the product's RootFeature,
			// then the model inside F1.
			Product p = new Product("P" + u, "first");
			Assert.True(admin.AddProduct(p));
			f1 = new FeatureArea("F1", "feature");
			// Each feature area and model carries its product's name as well as its link to a
			// parent.
			f1.Product = p.Name;
			Assert.True(admin.AddFeatureArea(f1, p.RootFeature));
			tm = new ThreatModel();
			tm.Name = "Web";
			tm.Product = p.Name;
			Assert.True(admin.AddThreatModel(f1, tm));
			return p;
		}

		[Fact]
		public void ProductTreeIsUploadedReadBackUpdatedAndRemovedRecursively()
		{
			// As DataUtility uploads products: the local tree goes up through UploadMissingProductNodes.
			Product p = new Product("P" + u, "first");
			// F2 sits under F1, so the upload covers two levels below the root, plus a model and a
			// milestone.
			FeatureArea f1 = new FeatureArea("F1", "feature"), f2 = new FeatureArea("F2", "sub");
			f1.Product = f2.Product = p.Name;
			ThreatModel tm = new ThreatModel();
			tm.Name = "Web";
			tm.Product = p.Name;
			p.RootFeature.AddChildFeatureArea(f1);
			f1.AddChildFeatureArea(f2);
			f1.AddThreatModel(tm);
			p.Milestones.Add(new Milestone("Beta", p.Name));
			ArrayList local = new ArrayList { p };
			// The first upload passes false. The second upload, after local edits, passes true,
			// and the reads that follow it expect the changed description and names to reach the
			// existing rows.
			Assert.True(admin.UploadMissingProductNodes(local, false), admin.StrLastSqlException);

			// GetTreeFromDb rebuilds the product from the database, and Assert.Single also checks
			// that exactly one product matched the suffixed name.
			Product db = (Product)Assert.Single(admin.GetTreeFromDb(p.Name, true, true));
			Assert.Equal("first", db.Description);
			FeatureArea dbf1 = (FeatureArea)Assert.Single(db.ChildFeatures);
			Assert.Equal("F2", ((FeatureArea)Assert.Single(dbf1.ChildFeatures)).Name);
			Assert.Equal(tm.Guid, ((ThreatModel)Assert.Single(dbf1.ThreatModels)).Guid);
			Assert.Equal("Beta", ((Milestone)Assert.Single(admin.GetMilestones(p))).Name);
			// GetFeatureAreas parses IsRoot as an integer and asks for each node's parent.
			FeatureArea[] all = admin.GetFeatureAreas(p).Cast<FeatureArea>().ToArray();
			// Three areas come back: the unnamed root, F1 and F2.
			Assert.Equal(3, all.Length);
			Assert.True(all.Single(f => f.Name == "").RootFeature);
			Assert.Equal(f1.Guid, all.Single(f => f.Name == "F2").ParentGuid);

			p.Description = "second";
			f2.Name = "F2b";
			tm.Name = "Web2";
			// The same local list goes up again. Each change is then read through its own getter
			// rather than through the tree.
			Assert.True(admin.UploadMissingProductNodes(local, true), admin.StrLastSqlException);
			Assert.Equal("second", ((Product)admin.GetProducts(p.Name)[0]).Description);
			Assert.Equal("F2b", ((FeatureArea)Assert.Single(admin.GetChildFeatureAreas(f1))).Name);
			Assert.Equal("Web2", admin.GetThreatModel(tm.Guid).Name);

			// One RemoveProduct call is expected to clear the whole tree, which the four empty or
			// null reads below confirm.
			Assert.True(admin.RemoveProduct(p));
			Assert.Empty(admin.GetProducts(p.Name));
			Assert.Empty(admin.GetFeatureAreas(p));
			Assert.Empty(admin.GetMilestones(p));
			Assert.Null(admin.GetThreatModel(tm.Guid));
		}

		[Fact]
		public void ManagerAddsProductWithDatabaseMadeRootAndRemovesIt()
		{
			// The manager has its own connection built from the same string. Here the root comes
			// from GetRootFeatureArea rather than from p.RootFeature.
			ThreatModelManager mgr = new ThreatModelManager(Conn);
			Product p = new Product("M" + u, "d");
			Assert.True(mgr.AddProduct(p));
			FeatureArea root = mgr.GetRootFeatureArea(p);
			FeatureArea f = new FeatureArea("F", "d");
			f.Product = p.Name;
			ThreatModel tm = new ThreatModel();
			tm.Name = "T";
			tm.Product = p.Name;
			Assert.True(mgr.AddFeatureArea(f, root) && mgr.AddThreatModel(f, tm));
			// 2.5m is a decimal, so the version read back is compared exactly.
			tm.Version = 2.5m;
			Assert.True(mgr.UpdateThreatModel(tm));
			Assert.Equal(2.5m, mgr.GetThreatModel(tm.Guid).Version);
			// The root now has one child, F, whose ParentGuid points back to the root and whose
			// RootFeature flag is off.
			FeatureArea child = Assert.Single(mgr.GetChildFeatureAreas(root));
			Assert.Equal(root.Guid, child.ParentGuid);
			Assert.False(child.RootFeature);
			Product db = Assert.Single(mgr.GetTreeFromDb(p.Name, true, true));
			Assert.Equal("T", ((ThreatModel)Assert.Single(((FeatureArea)Assert.Single(db.ChildFeatures)).ThreatModels)).Name);

			Assert.True(mgr.RemoveProduct(p));
			Assert.Empty(mgr.GetProducts(p.Name));
			Assert.Null(mgr.GetThreatModel(tm.Guid));
		}

		[Fact]
		public void UsersAreAddedMadeAdminListedAndRefreshed()
		{
			// The third constructor argument is NameInDb and carries the suffix, so both users are
			// unique to this run even though their names and domain repeat.
			User a = new User("ann", "DOM", "ann" + u), b = new User("bob", "DOM", "bob" + u);
			Assert.True(admin.AddUser(a) && admin.AddUser(b) && admin.GrantAdmin(a));
			Assert.True(admin.GetUser(a.NameInDb).IsAdmin);
			Assert.False(admin.GetUser(b.NameInDb).IsAdmin);
			Assert.Contains(admin.GetUsers().Cast<User>(), x => x.NameInDb == b.NameInDb && x.UserName == "bob" && x.UserDomain == "DOM");

			// Matched users take IsAdmin from the database, new ones are appended, missing ones dropped.
			User localA = new User("ann", "DOM", a.NameInDb), stale = new User("old", "DOM", "old" + u);
			ArrayList list = new ArrayList { localA, stale };
			// Users are matched by NameInDb. localA is a new object that holds ann's NameInDb, and
			// the assert checks that this same object received the admin flag.
			Assert.True(admin.RefreshUsers(list, true));
			Assert.True(localA.IsAdmin);
			Assert.DoesNotContain(stale, list.Cast<User>());
			Assert.Contains(list.Cast<User>(), x => x.NameInDb == b.NameInDb);

			Assert.True(admin.RevokeAdmin(a));
			// A separate UserManager on its own connection reads the revoke back, so the check
			// does not go through admin.
			Assert.Contains(new UserManager(Conn).GetUsers(), x => x.NameInDb == a.NameInDb && !x.IsAdmin);
			Assert.True(admin.RemoveUser(b));
			Assert.Null(admin.GetUser(b.NameInDb));
		}

		[Fact]
		public void AccessIsGrantedAndRevokedThroughTheRolesOfFeaturesAndModels()
		{
			FeatureArea f1;
			ThreatModel tm;
			Product p = NewProduct(out f1, out tm);
			User usr = new User("carl", "DOM", "carl" + u);
			Assert.True(admin.AddUser(usr));
			// true gives read-only access on the feature area, and false on the model gives
			// read-write, as the Ro and Rw getters after each grant show.
			Assert.True(admin.GrantAccess(usr, f1, true));
			Assert.Equal(usr.NameInDb, ((User)Assert.Single(admin.GetRoUsersInInFeatureArea(f1))).NameInDb);
			Assert.Empty(admin.GetRwUsersInInFeatureArea(f1));
			Assert.True(admin.GrantAccess(usr, tm, false));
			Assert.Single(admin.GetRwUsersInInThreatModel(tm));

			// FillPermissions on the model returns a read-write role and a read-only role, picked
			// out by their flags. After the false grant carl appears only in the read-write role.
			Role[] roles = admin.FillPermissions(tm).Cast<Role>().ToArray();
			Role rw = roles.Single(r => r.IsReadWriteRole), ro = roles.Single(r => r.IsReadOnlyRole);
			Assert.False(rw.IsReadOnlyRole || rw.IsAdminRole);
			Assert.Equal(usr.NameInDb, ((User)Assert.Single(rw.Users)).NameInDb);
			Assert.Empty(ro.Users);
			Assert.Equal(2, admin.GetRoles(p).Count);

			// With &&, the model revoke runs only if the feature-area revoke returned true.
			Assert.True(admin.RevokeAccess(usr, f1) && admin.RevokeAccess(usr, tm));
			Assert.Empty(admin.GetRoUsersInInFeatureArea(f1));
			Assert.Empty(admin.GetRwUsersInInThreatModel(tm));
			// On a role, access is membership and ReadOnly plays no part.
			Assert.True(admin.GrantAccess(usr, ro, false));
			Assert.Single(admin.GetUsersInRole(ro));
			// UserManager grants access to a product on its root node.
			UserManager um = new UserManager(admin.DbConnection);
			// Product access with true shows up as a read-only user on the root feature area that
			// GetRootFeatureArea returns.
			Assert.True(um.GrantAccessToProduct(usr, p, true));
			Assert.Single(um.GetRoUsersInInFeatureArea(um.GetRootFeatureArea(p)));
			Assert.True(admin.RemoveProduct(p) && admin.RemoveUser(usr));
		}

		[Fact]
		public void SelfRegisterGroupsAreStoredAsDomainAndName()
		{
			// A group is handled as a User. The test checks that GetSelfRegisterGroups splits it
			// back into name and domain.
			User g = new User("grp", "DOM", "grp" + u);
			Assert.True(admin.AddSelfRegisterGroup(g));
			User dg = admin.GetSelfRegisterGroups().Cast<User>().Single(x => x.NameInDb == g.NameInDb);
			Assert.Equal("grp", dg.UserName);
			Assert.Equal("DOM", dg.UserDomain);
			Assert.True(admin.RemoveSelfRegisterGroup(g));
			Assert.DoesNotContain(admin.GetSelfRegisterGroups().Cast<User>(), x => x.NameInDb == g.NameInDb);
		}

		[Fact]
		public void CustomConfigAndLastError()
		{
			FeatureArea f1;
			ThreatModel tm;
			Product p = NewProduct(out f1, out tm);
			// As DataUtility.PutCustomConfig: read first, then add or update.
			Assert.Null(admin.GetCustomConfig(tm));
			Assert.True(admin.AddCustomConfig(tm, "<c>1</c>"));
			Assert.Equal("<c>1</c>", admin.GetCustomConfig(tm));
			// a model that shares tm's number gets a config of its own, also on a fresh connection
			ThreatModel twin = new ThreatModel();
			twin.Name = "Twin";
			twin.Product = p.Name;
			Assert.True(admin.AddThreatModel(f1, twin));
			// twin gets tm's Id. The asserts that follow show that each model still keeps its own
			// config, even when twin's is written over a second connection.
			Assert.Equal(tm.Id, twin.Id);
			ThreatModelAdministration fresh = new ThreatModelAdministration(Conn);
			Assert.True(fresh.Connect());
			Assert.True(fresh.AddCustomConfig(twin, "<twin/>"), fresh.StrLastSqlException);
			Assert.Equal("<twin/>", admin.GetCustomConfig(twin));
			Assert.Equal("<c>1</c>", admin.GetCustomConfig(tm));
			Assert.True(admin.UpdateCustomConfig(tm, "<c>2</c>"));
			Assert.Equal("<c>2</c>", admin.GetCustomConfig(tm));
			Assert.True(admin.RemoveCustomConfig(tm));
			Assert.Null(admin.GetCustomConfig(tm));

			// A second product with the same name returns false and leaves the database's
			// duplicate-key text in StrLastSqlException. The successful UpdateProduct that follows
			// resets it to null.
			Assert.False(admin.AddProduct(new Product(p.Name, "again")));
			Assert.Contains("Duplicate", admin.StrLastSqlException);
			Assert.True(admin.UpdateProduct(p));
			Assert.Null(admin.StrLastSqlException);
			Assert.True(admin.RemoveProduct(p));
			// Only the database name differs, so Connect returns false and the error text names
			// that database.
			ThreatModelAdministration nodb = new ThreatModelAdministration(Conn.Replace("database=TM", "database=NoSuchDb"));
			Assert.False(nodb.Connect());
			Assert.Contains("NoSuchDb", nodb.StrLastSqlException);
		}

		static SqlParameter P(string name, object value)
		{
			return new SqlParameter(name, value);
		}

		static DataRowCollection Get(ThreatModelingDbConnection c, string proc, ThreatModel tm, string key, Guid g)
		{
			return c.CallDataSetStoredProc(proc, new SqlParameter[] { P("@threatmodel", tm.Guid), P(key, g) }).Tables[0].Rows;
		}

		// DataUtility's Put pattern: TM_GetX(@threatmodel, @id), then TM_UpdateX or TM_AddX.
		static void Put(ThreatModelingDbConnection c, string kind, string get, TMBaseDocumentObject o, ThreatModel tm, Guid fk, Guid fk2)
		{
			// The row count picks the branch. With no row the object is new, so kind Threat gives
			// TM_AddThreat with GetAsAdd; once a row exists the same call gives TM_UpdateThreat
			// with GetAsUpdate.
			bool exists = Get(c, get, tm, "@id", o.Guid).Count > 0;
			// fk and fk2 are the parent Guids passed to GetAsAdd or GetAsUpdate. Callers pass the
			// model, the threat or the vulnerability as needed, and Guid.Empty when there is no
			// second parent.
			Assert.True(c.CallNonQueryStoredProc((exists ? "TM_Update" : "TM_Add") + kind, exists ? o.GetAsUpdate(fk, fk2) : o.GetAsAdd(fk, fk2)), c.StrLastException);
		}

		[Fact]
		public void ModelContentsRoundTripAsDataUtilityWritesAndReadsThem()
		{
			FeatureArea f1;
			ThreatModel tm;
			Product p = NewProduct(out f1, out tm);
			ThreatModelingDbConnection c = admin.DbConnection;
			// Id and Participants are set locally and written with TM_UpdateThreatModel, using the
			// model's own Guid as the first key, then read back through TM_GetThreatModels.
			tm.Id = 7;
			tm.Participants = "team";
			Assert.True(c.CallNonQueryStoredProc("TM_UpdateThreatModel", tm.GetAsUpdate(tm.Guid, Guid.Empty)));
			ThreatModel dtm = ThreatModel.CreateFromRow(c.CallDataSetStoredProc("TM_GetThreatModels", new SqlParameter[] { P("@id", tm.Guid) }).Tables[0].Rows[0]);
			Assert.Equal(7, dtm.Id);
			Assert.Equal("team", dtm.Participants);

			Threat t = new Threat();
			t.Name = "Spoof";
			t.Stride.Spoofing = true;
			// The same threat is put twice: the first Put finds no row and adds it, and the second
			// finds the row and writes Mitigated.
			Put(c, "Threat", "TM_GetThreats", t, tm, tm.Guid, Guid.Empty);
			t.Mitigated = true;
			Put(c, "Threat", "TM_GetThreats", t, tm, tm.Guid, Guid.Empty);
			Assert.True(Threat.CreateFromRow(Get(c, "TM_GetThreats", tm, "@id", t.Guid)[0]).Mitigated);
			// The STRIDE record takes the threat as its first key and the model as its second, and
			// with only Spoofing set it reads back as the single letter S.
			Put(c, "StrideCategorization", "TM_GetStrideCategorizations", t.Stride, tm, t.Guid, tm.Guid);
			Assert.Equal("S", STRIDE.CreateFromRow(Get(c, "TM_GetStrideCategorizations", tm, "@threat", t.Guid)[0]).StrideString);

			Vulnerability v = new Vulnerability();
			v.Dread.DamagePotential = 7;
			// DamagePotential 7 goes in with the add and Reproducibility 6 with the update, and
			// both must come back together in one row.
			Put(c, "Vulnerability", "TM_GetVulnerabilities", v, tm, t.Guid, tm.Guid);
			Put(c, "DreadRating", "TM_GetDreadRatings", v.Dread, tm, v.Guid, tm.Guid);
			v.Dread.Reproducibility = 6;
			Put(c, "DreadRating", "TM_GetDreadRatings", v.Dread, tm, v.Guid, tm.Guid);
			DREAD dd = DREAD.CreateFromRow(Get(c, "TM_GetDreadRatings", tm, "@vulnerability", v.Guid)[0]);
			Assert.Equal(new[] { 7, 6 }, new[] { dd.DamagePotential, dd.Reproducibility });
			ThreatTree tree = new ThreatTree("Tree", "d");
			Put(c, "ThreatTree", "TM_GetThreatTrees", tree, tm, t.Guid, tm.Guid);
			Assert.Equal("Tree", ThreatTree.CreateFromRow(Get(c, "TM_GetThreatTrees", tm, "@threat", t.Guid)[0]).Name);

			TrustLevel tl = new TrustLevel("Anon", "d");
			EntryPoint ep = new EntryPoint("Port", "d");
			Put(c, "TrustLevel", "TM_GetTrustLevels", tl, tm, tm.Guid, Guid.Empty);
			Put(c, "EntryPoint", "TM_GetEntryPoints", ep, tm, tm.Guid, Guid.Empty);
			// The fourth parameter is the output parameter from CreateOutputParameter. The
			// association is then read back by entry point.
			Assert.True(c.CallNonQueryStoredProc("TM_AssociateTrustLevelWithEntryPoint", new SqlParameter[] {
				P("@threatmodel", tm.Guid), P("@entrypoint", ep.Guid), P("@trustlevel", tl.Guid), ep.CreateOutputParameter("@id", SqlDbType.UniqueIdentifier) }));
			Assert.Equal("Anon", TrustLevel.CreateFromRow(Get(c, "TM_GetAssociatedTrustLevelsForEntryPoint", tm, "@entrypoint", ep.Guid)[0]).Name);
			Assert.True(c.CallNonQueryStoredProc("TM_AddEntryPointToThreat", new SqlParameter[] {
				P("@threatmodel", tm.Guid), P("@threat", t.Guid), P("@entrypoint", ep.Guid), t.CreateOutputParameter("@id", SqlDbType.UniqueIdentifier) }));
			Assert.Equal(ep.Guid, (Guid)Get(c, "TM_GetEntryPointGuidsForThreat", tm, "@threat", t.Guid)[0]["EntryPoint"]);

			DFD d = new DFD();
			d.Dfd = new XmlDocument();
			d.Dfd.LoadXml("<svg/>");
			d.DrawingType = DfdDrawingType.PelnotorDfd;
			d.AlternateDfd = new byte[] { 1, 2 };
			// The DFD carries both an XML drawing and a two-byte alternate blob, and the drawing
			// type and the bytes must survive the round trip.
			Put(c, "DFD", "TM_GetDFDs", d, tm, tm.Guid, Guid.Empty);
			DFD dd2 = DFD.CreateFromRow(Get(c, "TM_GetDFDs", tm, "@id", d.Guid)[0]);
			Assert.Equal(DfdDrawingType.PelnotorDfd, dd2.DrawingType);
			Assert.Equal(new byte[] { 1, 2 }, dd2.AlternateDfd);

			// Removing the model removes its contents.
			Assert.True(admin.RemoveProduct(p));
			// Once the product is gone the threat's Guid finds no row, so the model's contents
			// were removed with it.
			Assert.Empty(Get(c, "TM_GetThreats", tm, "@id", t.Guid));
		}
	}
}
