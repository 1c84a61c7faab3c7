using System;
using System.IO;
using System.Linq;
using System.Xml;
using ThreatModeling;
using ThreatModeling.DataFlowDiagram;
using ThreatModeling.Info;
using ThreatModeling.TT;
using TMGui;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// The Database menu's jobs through the main form's methods that its items call, against the
	/// MariaDB of tests/mariadb-start. Each test uses a product of its own.
	/// </summary>
	public class DatabaseJobTests
	{
		readonly string u = Guid.NewGuid().ToString("N").Substring(0, 8);

		static TMGuiMainForm Start()
		{
			TMRegistryConfig config = new TMRegistryConfig(@"Software\Security\Tests\" + Guid.NewGuid());
			config.LoadFromRegistry();
			return new TMGuiMainForm(config);
		}

		// A product with feature F under its root, in the form's products and users.
		FeatureArea AddProduct(TMGuiMainForm f)
		{
			Product p = new Product("P" + u, "d");
			FeatureArea fa = new FeatureArea("F", "d");
			fa.Product = p.Name;
			p.RootFeature.AddChildFeatureArea(fa);
			p.Milestones.Add(new Milestone("Beta", p.Name));
			f.DocumentData.ProductsAndUsers.AddProduct(p);
			return fa;
		}

		// The model as a file holds it; a threat's own DREAD is not stored, so its Guid is left out.
		static string Xml(TMDocumentData d)
		{
			foreach (Threat t in d.ThreatModel.Threats)
				t.Dread.Guid = Guid.Empty;
			return new StreamReader(d.GetThreatModelAsMemoryStream()).ReadToEnd();
		}

		[Fact]
		public void GoingOnlineUploadsProductsAndUsersChangedOfflineAndAFreshDocumentLoadsThem()
		{
			TMGuiMainForm f = Start();
			bool raised = false;
			f.OnlineModeChange += (s, e) => raised = e.NewMode;
			FeatureArea fa = AddProduct(f);
			User ann = new User("ann" + u, "DOM", "ann" + u);
			ann.IsAdmin = true;
			f.DocumentData.ProductsAndUsers.AddUser(ann);
			f.PlaceOpenModel(fa);
			Assert.True(f.DocumentData.OfflineProductsAndUsersChanged);
			f.Config.ObjectsConfig.AddMissingUsers = f.Config.ObjectsConfig.AddProducts = true;
			Assert.True(f.SetOnlineMode(true));
			Assert.True(raised && f.Config.ObjectsConfig.OnlineMode);
			Assert.False(f.DocumentData.OfflineProductsAndUsersChanged);
			Assert.True(DataUtility.CheckForThreatModelInDb(f.DocumentData));

			TMGuiMainForm g = Start();
			Assert.True(g.LoadProductsAndUsers());
			g.SetEditorMode(TMEditorMode.EditModeProduct);
			Product p = g.DocumentData.Products.Cast<Product>().Single(x => x.Name == "P" + u);
			Assert.Equal("Beta", ((Milestone)Assert.Single(p.Milestones)).Name);
			ThreatModel header = (ThreatModel)Assert.Single(((FeatureArea)Assert.Single(p.ChildFeatures)).ThreatModels);
			Assert.Equal(f.DocumentData.ThreatModel.Guid, header.Guid);
			Assert.NotNull(g.FindNode(header));
			Assert.True(g.DocumentData.Users.Cast<User>().Single(x => x.NameInDb == ann.NameInDb).IsAdmin);
		}

		// Every kind of content the database holds, with the threat's links.
		static void Fill(ThreatModel tm)
		{
			tm.Version = 2; // comes back through a double, so 2.00 would read 2
			TrustLevel tl = (TrustLevel)tm.AddNew(typeof(TrustLevel));
			tl.Name = "Anon";
			EntryPoint ep = (EntryPoint)tm.AddNew(typeof(EntryPoint));
			ep.Name = "Port 80";
			ep.TrustLevels.Add(tl);
			ThreatTarget pr = (ThreatTarget)tm.AddNew(typeof(ThreatTarget));
			pr.Name = "Orders";
			pr.TrustLevels.Add(tl);
			UseScenario us = (UseScenario)tm.AddNew(typeof(UseScenario));
			us.Description = "Buy";
			DFD d = (DFD)tm.AddNew(typeof(DFD));
			d.Name = "Context";
			d.Description = "Top";
			d.Dfd = new XmlDocument();
			d.Dfd.LoadXml("<svg><rect/></svg>");
			d.DrawingType = DfdDrawingType.CustomSvgDfd;
			DFD vsd = (DFD)tm.AddNew(typeof(DFD));
			vsd.Name = "Inside";
			vsd.Description = "";
			vsd.DrawingType = DfdDrawingType.PelnotorDfd;
			vsd.AlternateDfd = new byte[] { 0xD0, 0xCF, 0x11, 0xE0 };
			Threat t = (Threat)tm.AddNew(typeof(Threat));
			t.Name = "Spoof";
			t.Stride.Spoofing = true;
			t.EntryPoints.Add(ep);
			t.ThreatTargets.Add(pr);
			t.MitigatingUseScenarios.Add(us);
			// Rated before it joins the threat, it keeps a DREAD of its own instead of the threat's.
			Vulnerability v = new Vulnerability();
			v.Dread.DamagePotential = 7;
			t.Vulnerabilities.Add(v);
			t.MitigationInvestigation = new Investigation("Checked");
			t.AssociatedThreatTree = new ThreatTree("Tree", "d");
			t.AssociatedThreatTree.PerformDrop(new ThreatTreeNode());
		}

		[Fact]
		public void ModelUploadedComesDownEqualWithItsLinksAndUploadsAgainKeepingThem()
		{
			TMGuiMainForm f = Start();
			Fill(f.DocumentData.ThreatModel);
			f.SetAllowMitigationAtThreat(true);
			f.PlaceOpenModel(AddProduct(f));
			f.Config.ObjectsConfig.AddProducts = true;
			Assert.True(f.UploadProductsAndUsers());
			Assert.True(f.UploadThreatModel());
			string original = Xml(f.DocumentData);

			// Chosen in the products and users view, it comes down into a new document.
			TMGuiMainForm g = Start();
			g.SetAllowMitigationAtThreat(false);
			Assert.True(g.LoadProductsAndUsers());
			g.SetEditorMode(TMEditorMode.EditModeProduct);
			g.UpdateAndTreeSelect(g.DocumentData.Products.Cast<Product>().Single(x => x.Name == "P" + u).ChildFeatures.Cast<FeatureArea>().Single().ThreatModels[0]);
			Assert.True(g.DownloadThreatModel());
			Assert.Equal(original, Xml(g.DocumentData));
			Assert.True((bool)g.DocumentData.ThreatModelDocument.Configuration["AllowMitigationAtThreat"]);

			// Uploaded again from there, then downloaded into an open document.
			Assert.True(g.UploadThreatModel());
			TMGuiMainForm h = Start();
			h.DocumentData.ThreatModel.Guid = f.DocumentData.ThreatModel.Guid;
			Assert.True(h.DownloadThreatModel());
			Assert.Equal(original, Xml(h.DocumentData));
			Assert.Single(((Threat)h.DocumentData.ThreatModel.Threats[0]).EntryPoints);
		}

		[Fact]
		public void ModelNotInTheDatabaseIsNeitherUploadedNorDownloaded()
		{
			TMGuiMainForm f = Start();
			Fill(f.DocumentData.ThreatModel);
			Assert.False(DataUtility.CheckForThreatModelInDb(f.DocumentData));
			Assert.False(f.UploadThreatModel());
			Assert.False(f.DownloadThreatModel());
			// Links are resolved only after a download, so the model's are not doubled.
			Assert.Single(((Threat)f.DocumentData.ThreatModel.Threats[0]).EntryPoints);
		}
	}
}
