/*
 * Tests of the in-memory threat-model objects that need no database. Row turns the SqlParameter
 * arrays from GetAsAdd into a DataRow so that CreateFromRow can be checked offline. Model builds
 * one model that holds every child kind, with the children linked to each other. The tests cover
 * change events, id numbering, removal, id paths, DREAD and STRIDE values, the XML round trip with
 * Fixup, threat trees, and the user and product lists.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml.Serialization;
using ThreatModeling;
using ThreatModeling.DataFlowDiagram;
using ThreatModeling.Info;
using ThreatModeling.TT;
using Xunit;

namespace Security.Tests
{
	public class ObjectModelTests
	{
		static DataRow Row(SqlParameter[] ps, params object[] extra)
		{
			DataTable t = new DataTable();
			// Only input parameters become columns, named without their leading @ and typed from
			// their values, so other parameters are skipped.
			foreach (SqlParameter p in ps) if (p.Direction == ParameterDirection.Input) t.Columns.Add(p.ParameterName.Substring(1), p.Value.GetType());
			// extra holds name-value pairs, for example "ID" followed by the object's Guid, each
			// adding one more column.
			for (int i = 0; i < extra.Length; i += 2) t.Columns.Add((string)extra[i], extra[i + 1].GetType());
			DataRow r = t.NewRow();
			foreach (SqlParameter p in ps) if (p.Direction == ParameterDirection.Input) r[p.ParameterName.Substring(1)] = p.Value;
			for (int i = 0; i < extra.Length; i += 2) r[(string)extra[i]] = extra[i + 1];
			return r;
		}

		// A model with every kind of child, linked the way the editors link them.
		static ThreatModel Model(out Threat t)
		{
			// AddNew creates each child and adds it to the model, or to the list given as the
			// second argument, and returns it for linking.
			ThreatModel tm = new ThreatModel("Web", "Shop");
			EntryPoint ep = (EntryPoint)tm.AddNew(typeof(EntryPoint));
			ep.Name = "Port 80";
			tm.AddNew(typeof(EntryPoint), ep.ChildEntryPoints);
			TrustLevel tl = (TrustLevel)tm.AddNew(typeof(TrustLevel));
			ThreatTarget pr = (ThreatTarget)tm.AddNew(typeof(ThreatTarget));
			pr.Name = "Orders";
			pr.TrustLevels.Add(tl);
			UseScenario us = (UseScenario)tm.AddNew(typeof(UseScenario));
			us.Description = "Buy";
			((DFD)tm.AddNew(typeof(DFD))).DrawingType = DfdDrawingType.PelnotorOther;
			t = (Threat)tm.AddNew(typeof(Threat));
			t.Name = "Spoof";
			t.EntryPoints.Add(ep);
			t.ThreatTargets.Add(pr);
			t.MitigatingUseScenarios.Add(us);
			tm.AddNew(typeof(Vulnerability), t.Vulnerabilities);
			t.AssociatedThreatTree = new ThreatTree("Threat Tree", "");
			ThreatTreeNode and = new ThreatTreeNode();
			and.Kind = ThreatTreeNodeKind.And;
			// The tree holds one AND node, which has one plain child node.
			t.AssociatedThreatTree.PerformDrop(and);
			and.PerformDrop(new ThreatTreeNode());
			return tm;
		}

		[Fact]
		public void ModelEditRaisesChangeEventsAndBubblesFromChildren()
		{
			Threat t;
			ThreatModel tm = Model(out t);
			string prop = null;
			tm.ObjectChanged += (s, e) => prop = e.PropertyName;
			tm.Name = "Web 2";
			Assert.Equal("Name", prop);
			Assert.True(((ITMChangeableObject)tm).Changed);
			tm.SetUnchanged();
			((ThreatTreeNode)t.AssociatedThreatTree.Children[0]).Dread.DamagePotential = 3;
			// SetUnchanged cleared the flags first, so DocumentChanged turns true here only
			// because of the DREAD value on a node nested in the threat tree.
			Assert.True(tm.DocumentChanged());
			InternalSecurityNote n = (InternalSecurityNote)tm.AddNew(typeof(InternalSecurityNote));
			tm.SetUnchanged();
			n.Description = "Keys rotate monthly";
			Assert.True(tm.DocumentChanged());
			Assert.Same(n, tm.FindObject(n.Guid));
		}

		[Fact]
		public void AddNewTakesSmallestFreeIdAndVulnerabilityIdsAreModelWide()
		{
			ThreatModel tm = new ThreatModel();
			Threat a = (Threat)tm.AddNew(typeof(Threat)), b = (Threat)tm.AddNew(typeof(Threat));
			tm.AddNew(typeof(Threat));
			// AddNew has handed out 1, 2 and 3. Setting a to 5 frees 1, so the next AddNew takes
			// 1, and with 1, 2, 3 and 5 taken the one after gets 4.
			a.Id = 5;
			Assert.Equal(1, ((Threat)tm.AddNew(typeof(Threat))).Id);
			Assert.Equal(4, ((Threat)tm.AddNew(typeof(Threat))).Id);
			// Vulnerability ids count across threats: a's vulnerability gets 1, so b's first gets
			// 2, and RenumberIds keeps it at 2.
			tm.AddNew(typeof(Vulnerability), a.Vulnerabilities);
			Assert.Equal(2, ((Vulnerability)tm.AddNew(typeof(Vulnerability), b.Vulnerabilities)).Id);
			// A type the model does not hold gives null.
			Assert.Null(tm.AddNew(typeof(string)));
			tm.RenumberIds();
			Assert.Equal(2, ((Vulnerability)b.Vulnerabilities[0]).Id);
		}

		[Fact]
		public void RemoveObjectDeactivatesStoredAndDropsUnsavedAndUnlinks()
		{
			Threat t;
			ThreatModel tm = Model(out t);
			EntryPoint ep = (EntryPoint)tm.EntryPoints[0];
			// An entry point with a valid database id is kept in the list but flagged Inactive.
			// The threat target without one is dropped outright. Both are unlinked from the
			// threat, and removing pr a second time returns false.
			ep.HasValidSqlId = true;
			Assert.True(tm.RemoveObject(ep));
			Assert.True(ep.Inactive);
			Assert.True(tm.EntryPoints.Contains(ep));
			Assert.Empty(t.EntryPoints);
			ThreatTarget pr = (ThreatTarget)tm.ThreatTargets[0];
			Assert.True(tm.RemoveObject(pr));
			Assert.Empty(tm.ThreatTargets);
			Assert.Empty(t.ThreatTargets);
			Assert.Empty(t.ThreatTargetGuids);
			Assert.False(tm.RemoveObject(pr));
		}

		[Fact]
		public void EntryPointAndProtectedResourceIdPaths()
		{
			Threat t;
			ThreatModel tm = Model(out t);
			EntryPoint ep = (EntryPoint)tm.EntryPoints[0];
			EntryPoint child = (EntryPoint)ep.ChildEntryPoints[0];
			// IdPath is the parent's id, a dot, then the child's own id, and it follows later
			// changes to the parent's id: 1.1 becomes 3.1.
			Assert.Equal("1.1", child.IdPath);
			ep.Id = 3;
			Assert.Equal("3.1", child.IdPath);
			Assert.Same(ep, ep.FindParentEntryPoint(child.Guid));
			ThreatTarget pr = (ThreatTarget)tm.ThreatTargets[0];
			ThreatTarget sub = (ThreatTarget)tm.AddNew(typeof(ThreatTarget), pr.ChildThreatTargets);
			Assert.Equal("1.1", sub.IdPath);
			Assert.Same(sub, tm.FindObject(sub.Guid));
			Assert.Same(pr, pr.FindParentThreatTarget(sub.Guid));
			Assert.True(tm.RemoveObject(sub));
			Assert.Empty(pr.ChildThreatTargets);
		}

		[Fact]
		public void DreadRatingStrideLettersAndVulnerabilitySharing()
		{
			Threat t;
			Model(out t);
			Vulnerability v = (Vulnerability)t.Vulnerabilities[0];
			// The vulnerability shares the threat's DREAD and STRIDE objects. Spoofing and
			// DenialOfService give the letters SD.
			Assert.Same(t.Dread, v.Dread);
			Assert.Same(t.Stride, v.Stride);
			Assert.Equal("", t.StrideString);
			t.Stride.Spoofing = true;
			t.Stride.DenialOfService = true;
			Assert.Equal("SD", t.StrideString);
			Vulnerability own = new Vulnerability();
			own.Dread.DamagePotential = 1;
			t.Vulnerabilities.Add(own);
			DREAD d = new DREAD();
			d.DamagePotential = 7; d.Reproducibility = 6; d.Exploitability = 5; d.AffectedUsers = 8; d.Discoverability = 5;
			// own was added directly with its own DREAD. The flags choose which fields are copied:
			// AffectedUsers 8 is copied, while DamagePotential stays at 1.
			t.UpdateChildDread(d, false, true, false, true, false);
			Assert.Equal(1, own.Dread.DamagePotential);
			Assert.Equal(8, own.Dread.AffectedUsers);
			t.Dread = d;
			// The rating is the mean of the five values: (7 + 6 + 5 + 8 + 5) / 5 = 31 / 5 = 6.2.
			Assert.Equal(6.2m, t.Dread.Rating);
		}

		[Fact]
		public void DisplayNameStopsAtMaxlenOrLineBreak()
		{
			ExternalSecurityNote us = new ExternalSecurityNote("Note\tx");
			// The name is cut at maxlen, so 3 gives Not, or at the tab, so 10 gives Note.
			Assert.Equal("Not", us.GetSingleLineDisplayName(3));
			Assert.Equal("Note", us.GetSingleLineDisplayName(10));
		}

		[Fact]
		public void RowsMapToObjectsWithTheProcedureNames()
		{
			Threat t = new Threat("Spoof", "d");
			t.Mitigated = true;
			t.Id = 4;
			Guid tm = Guid.NewGuid();
			SqlParameter[] add = t.GetAsAdd(tm, Guid.Empty);
			// Parameter positions are fixed: index 5 holds the model Guid passed in, and index 8
			// is @id.
			Assert.Equal(tm, add[5].Value);
			Assert.Equal("@id", add[8].ParameterName);
			Threat back = Threat.CreateFromRow(Row(add, "ID", t.Guid));
			Assert.Equal("Spoof", back.Name);
			// The rebuilt threat reports HasValidSqlId, and GetAsUpdate puts its Guid in the first
			// parameter.
			Assert.True(back.Mitigated && back.HasValidSqlId);
			Assert.Equal(4, back.Id);
			Assert.Equal(t.Guid, back.GetAsUpdate(tm, Guid.Empty)[0].Value);
		}

		[Fact]
		public void DocumentXmlRoundTripThenFixupRestoresLinks()
		{
			Threat t;
			ThreatModelDocument doc = new ThreatModelDocument();
			doc.ThreatModel = Model(out t);
			doc.ProductsAndUsers = new ProductsAndUsers();
			doc.ProductsAndUsers.AddUser(new User("ann", "DOM", "DOM\\ann"));
			doc.DocumentVersion = new ThreatModelDocumentVersion();
			doc.DocumentVersion.DocumentVersionMajor = ThreatModelDocumentVersion.ObjectModelVersionMajor;
			XmlSerializer xs = new XmlSerializer(typeof(ThreatModelDocument));
			StringWriter sw = new StringWriter();
			xs.Serialize(sw, doc);
			ThreatModelDocument back = (ThreatModelDocument)xs.Deserialize(new StringReader(sw.ToString()));
			ThreatModel tm = back.ThreatModel;
			// After deserializing, Fixup is what the asserts below rely on: they expect the
			// threat's links and the trust level to be the very instances held in the model's own
			// lists.
			tm.Fixup();
			Threat t2 = (Threat)tm.Threats[0];
			Assert.Same(tm.EntryPoints[0], t2.EntryPoints[0]);
			Assert.Same(tm.ThreatTargets[0], t2.ThreatTargets[0]);
			Assert.Same(tm.UseScenarios[0], t2.MitigatingUseScenarios[0]);
			Assert.Same(tm.TrustLevels[0], ((ThreatTarget)tm.ThreatTargets[0]).TrustLevels[0]);
			Assert.Equal("1.1", ((EntryPoint)((EntryPoint)tm.EntryPoints[0]).ChildEntryPoints[0]).IdPath);
			// The drawing type set in Model comes back as EnhancedMetaFile after the round trip.
			Assert.Equal(DfdDrawingType.EnhancedMetaFile, ((DFD)tm.DFDs[0]).DrawingType);
			ThreatTreeNode and = (ThreatTreeNode)t2.AssociatedThreatTree.Children[0];
			Assert.Same(and.Children[0], tm.FindObject(((ThreatTreeNode)and.Children[0]).Guid));
			Assert.Equal("DOM\\ann", ((User)back.ProductsAndUsers.Users[0]).NameInDb);
			Assert.Equal(1, back.DocumentVersion.DocumentVersionMajor);
			Guid old = and.Guid;
			// ResetGuid(true) gives the AND node a new Guid: FindObject misses the old Guid and
			// finds the node by its new one.
			tm.ResetGuid(true);
			Assert.Null(tm.FindObject(old));
			Assert.Same(and, tm.FindObject(and.Guid));
		}

		[Fact]
		public void ThreatTreeStoresAsXmlAndChecksDropLeafAndAncestry()
		{
			ThreatTree tree = new ThreatTree("Tree", "");
			DREAD seed = new DREAD();
			seed.DamagePotential = 9;
			tree.InitialDread = seed;
			ThreatTreeNode and = new ThreatTreeNode(), leaf = new ThreatTreeNode();
			and.Kind = ThreatTreeNodeKind.And;
			Assert.True(tree.CanAccept(and, eTMDropTargetModifier.None));
			Assert.False(tree.CanAccept(tree, eTMDropTargetModifier.None));
			tree.PerformDrop(and);
			Assert.True(and.PerformDrop(leaf));
			// After both drops the AND node carries the tree's initial DamagePotential of 9, and
			// the leaf points back to the tree.
			Assert.Equal(9, and.Dread.DamagePotential);
			Assert.Same(tree, leaf.ThreatTree);
			Assert.True(tree.IsLeafNode(leaf));
			Assert.False(tree.IsLeafNode(and));
			Assert.True(tree.AmIChildOfYou(leaf, and));
			Assert.False(tree.AmIChildOfYou(and, leaf));
			// Moving the AND node under its own leaf is refused, while a fresh node may move under
			// the AND node.
			Assert.False(leaf.CanAccept(and, eTMDropTargetModifier.Move));
			Assert.True(and.CanAccept(new ThreatTreeNode(), eTMDropTargetModifier.Move));
			SqlParameter[] add = tree.GetAsAdd(Guid.NewGuid(), Guid.NewGuid());
			// Only add parameters 1, 2 and 5 go into the row, and the nodes are rebuilt from them,
			// so those values carry the node structure.
			ThreatTree back = ThreatTree.CreateFromRow(Row(new SqlParameter[] { add[1], add[2], add[5] }, "ID", tree.Guid));
			ThreatTreeNode and2 = (ThreatTreeNode)back.Children[0];
			Assert.Equal(ThreatTreeNodeKind.And, and2.Kind);
			Assert.Equal(leaf.Guid, ((ThreatTreeNode)and2.Children[0]).Guid);
			tree.RemoveObject(leaf, true);
			Assert.Empty(and.Children);
		}

		[Fact]
		public void ProductsAndUsersDuplicateRulesAndPathString()
		{
			ProductsAndUsers pu = new ProductsAndUsers();
			int events = 0;
			pu.ObjectChanged += (s, e) => events++;
			User ann = new User("ann", "DOM", "DOM\\ann");
			pu.AddUser(ann);
			pu.AddUser(new User("ann", "DOM", "other"));
			pu.AddUser(new User("bob", "X", "DOM\\ann"));
			pu.AddUser(new User("ann", "X", "X\\ann"));
			// Of the four adds, the second repeats ann's name and domain and the third repeats her
			// NameInDb, so both are refused. X\ann is kept, which leaves two users.
			Assert.Equal(2, pu.Users.Count);
			events = 0;
			ann.IsAdmin = true;
			// Changing IsAdmin on a listed user raises exactly one ObjectChanged on the list.
			Assert.Equal(1, events);
			Product p = new Product("Shop", "");
			pu.AddProduct(p);
			pu.AddProduct(new Product("Shop", "again"));
			Assert.Single(pu.Products);
			FeatureArea f = new FeatureArea();
			f.Name = "F";
			p.RootFeature.ChildFeatures.Add(f);
			ThreatModel tm = new ThreatModel("Web", "Shop");
			f.ThreatModels.Add(tm);
			// The path joins Database, the feature F and the model name with backslashes. A model
			// in no product's tree gives an empty string.
			Assert.Equal("Database\\F\\Web", pu.GetThreatModelPathAsString(tm));
			Assert.Equal("", pu.GetThreatModelPathAsString(new ThreatModel()));
		}

		[Fact]
		public void RoleImageFollowsFlagsAndUserShowsNameInDb()
		{
			Role r = new Role("R", "Readers");
			Assert.Equal(NodeImageIndex.None, r.GetImageIndex());
			r.IsReadWriteRole = true;
			r.IsReadOnlyRole = true;
			// With both flags set, the read-only image wins.
			Assert.Equal(NodeImageIndex.ReadOnlyRole, r.GetImageIndex());
			TmTreeViewIncludeAttribute a = new TmTreeViewIncludeAttribute(NodeImageIndex.Multi);
			Assert.Equal(NodeImageIndex.ReadOnlyRole, a.GetObjectIndex(r));
			// GetObjectIndex returns the role's own image and falls back to Multi for a user.
			Assert.Equal(NodeImageIndex.Multi, a.GetObjectIndex(new User("a", "b", "b\\a")));
		}
	}
}
