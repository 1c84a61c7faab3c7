/*
 * Calls the Report menu's commands on a model built in code, then reads the output back. Form
 * builds an unshown main form whose model holds one DFD drawn from inline SVG and one threat with
 * a non-ASCII name and a threat tree. It also points DefaultXslt at the stylesheet next to the
 * test binaries. The tests check the HTML, MHT and preview outputs for the names, the number of
 * pictures and whether each picture decodes. The last test checks that a built-in DFD with only
 * alternate bytes gives no picture.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using ThreatModeling;
using ThreatModeling.DataFlowDiagram;
using ThreatModeling.TT;
using TMGui;
using Xunit;

namespace Security.Tests
{
	// The Report menu's commands, called as its click handlers call them once a file is chosen.
	public class ReportTests
	{
		// The main form with a model holding a threat (non-ASCII name), a built-in DFD and a threat tree;
		// the report stylesheet is the one shipped next to the program.
		static TMGuiMainForm Form()
		{
			// All tests here share one fixed settings key. The form is never shown; the report
			// commands are called on it directly.
			TMGuiMainForm f = new TMGuiMainForm(new TMRegistryConfig(@"Software\Security\Tests\Reports"));
			f.Config.ObjectsConfig.DefaultXslt = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DefaultReport.xslt");
			ThreatModel tm = f.DocumentData.ThreatModel;
			DFD d = new DFD();
			d.Name = "Context diagram";
			d.Description = "";
			d.Dfd = new XmlDocument();
			d.Dfd.LoadXml("<svg xmlns='http://www.w3.org/2000/svg' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:d='http://www.microsoft.com/NONE/DfdStuff'>"
				+ "<rect xsi:type='d:DfdExternalEntity' fill='red' x='10' y='10' width='60' height='40' /></svg>");
			tm.DFDs.Add(d);
			// The ö makes the charset checks meaningful, since a wrong encoding would garble it.
			Threat t = new Threat("Spoofed lögin", "");
			t.AssociatedThreatTree = new ThreatTree("Tree", "");
			tm.Threats.Add(t);
			return f;
		}

		static string TempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ReportTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		[Fact]
		public void SaveAsHtmlNamesThreatAndDfdAndLinksPictures()
		{
			string dir = TempDir();
			using (TMGuiMainForm f = Form())
				Assert.True(f.SaveReportAsHtml(Path.Combine(dir, "r.html")));
			string html = File.ReadAllText(Path.Combine(dir, "r.html"));
			Assert.Contains("Spoofed lögin", html);
			Assert.Contains("Context diagram", html);
			// Collects each img src. Two are expected, one for each of the model's two drawings:
			// the DFD and the threat tree.
			string[] src = Regex.Matches(html, "<img src=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
			Assert.Equal(2, src.Length);
			foreach (string s in src)
				using (Image i = Image.FromFile(Path.Combine(dir, s.Replace('\\', '/'))))
					Assert.True(i.Width > 0);
		}

		[Fact]
		public void SaveAsMhtWritesOneFileWhosePartsDecode()
		{
			string dir = TempDir();
			using (TMGuiMainForm f = Form())
				Assert.True(f.SaveReportAsMht(Path.Combine(dir, "r.mht")));
			// The MHT must be the only entry in the fresh folder, so its pictures are embedded and
			// not written beside it.
			Assert.Equal(new[] { Path.Combine(dir, "r.mht") }, Directory.GetFileSystemEntries(dir));
			byte[] bytes = File.ReadAllBytes(Path.Combine(dir, "r.mht"));
			string mht = Encoding.ASCII.GetString(bytes);
			// Parts are split on the boundary the header declares; Skip(1) drops the text before
			// the first boundary.
			string boundary = "--" + Regex.Match(mht, "boundary=\"([^\"]+)\"").Groups[1].Value;
			string[] parts = mht.Split(new[] { boundary }, StringSplitOptions.None).Skip(1).ToArray();
			// The HTML part, decoded by the charset it declares.
			string charset = Regex.Match(parts[0], "charset=\"([^\"]+)\"").Groups[1].Value;
			// The whole file is decoded again with the declared charset, since the ASCII view
			// above would mangle the ö; piece 1 of the split is the HTML part.
			string html = Encoding.GetEncoding(charset).GetString(bytes).Split(new[] { boundary }, StringSplitOptions.None)[1];
			Assert.Contains("Spoofed lögin", html);
			Assert.DoesNotContain("\uFEFF", html, StringComparison.Ordinal);
			string[] pictures = parts.Skip(1).ToArray();
			Assert.Equal(2, pictures.Length);
			foreach (string p in pictures)
			{
				// Each picture's Content-Location must appear as an img src in the HTML, which
				// ties every embedded part to a reference.
				string location = Regex.Match(p, "Content-Location: (.+)\r\n").Groups[1].Value;
				Assert.Contains("src=\"" + location + "\"", html);
				// The base64 body starts after the first blank line, which ends the part's
				// headers.
				byte[] picture = Convert.FromBase64String(p.Substring(p.IndexOf("\r\n\r\n")).Trim());
				using (Image i = Image.FromStream(new MemoryStream(picture)))
					Assert.True(i.Width > 0);
			}
		}

		[Fact]
		public void PreviewShowsTheReportInTheBrowser()
		{
			using (TMGuiMainForm f = Form())
			{
				Assert.True(f.PreviewReport());
				Form preview = Application.OpenForms.Cast<Form>().Single(o => o.Text == "Report Preview");
				// The report text is read from the first child of the preview's first control.
				Assert.Contains("Spoofed lögin", preview.Controls[0].Controls[0].Text);
				preview.Close();
			}
		}

		[Fact]
		public void BuiltInDfdWithOnlyAnAlternateDrawingGetsNoPicture()
		{
			using (TMGuiMainForm f = Form())
			{
				DFD d = (DFD)f.DocumentData.ThreatModel.DFDs[0];
				// With Dfd null and UseAlternateDfd set, saving a picture of a built-in DFD is
				// expected to return false and draw nothing.
				d.Dfd = null;
				d.AlternateDfd = new byte[] { 1 };
				d.UseAlternateDfd = true;
				Assert.False(TMDocumentHelper.SaveDfdImageToStream(d, f.DocumentData, new MemoryStream(), System.Drawing.Imaging.ImageFormat.Png));
			}
		}
	}
}
