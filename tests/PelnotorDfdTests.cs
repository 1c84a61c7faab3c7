using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ThreatModeling.DataFlowDiagram;
using TMGui;
using TMGui.EditGuis;
using Xunit;

namespace Security.Tests
{
	// A DFD whose editor is the drawing program, selected in the main form's tree: it opens on the
	// drawing control's stand-in, or shows the notice when neither control is chosen.
	public class PelnotorDfdTests
	{
		public PelnotorDfdTests()
		{
			// The editors keep their files in %TEMP%, which Windows always sets.
			Environment.SetEnvironmentVariable("TEMP", Path.GetTempPath());
		}

		static TMGuiMainForm Form(bool drawingControl)
		{
			TMRegistryConfig c = new TMRegistryConfig(@"Software\Security\PelnotorDfdTests");
			c.ObjectsConfig.UsePelnotorDrawingControl = drawingControl;
			TMGuiMainForm f = new TMGuiMainForm(c);
			f.Show();
			return f;
		}

		static DFD Open(TMGuiMainForm f, DFD d)
		{
			d.Editor = "Pelnotor";
			f.DocumentData.ThreatModel.DFDs.Add(d);
			f.UpdateAndTreeSelect(d);
			Application.DoEvents();
			return d;
		}

		static string TempFile(string extension, string text)
		{
			string file = Path.Combine(Path.GetTempPath(), "PelnotorDfdTests" + extension);
			File.WriteAllText(file, text);
			return file;
		}

		[Fact]
		public void VsdBytesGoThroughTheDrawingControlAndComeBackEqual()
		{
			using (TMGuiMainForm f = Form(true))
			{
				byte[] bytes = { 0xD0, 0xCF, 0x11, 0xE0, 0, 1, 2, 3 };
				DFD d = new DFD();
				d.AlternateDfd = bytes;
				Open(f, d);
				Assert.IsType<PelnotorDfdEditGui>(f.Editor);

				f.SetEditorMode(TMEditorMode.EditModeThreatModel);

				Assert.NotSame(bytes, d.AlternateDfd);
				Assert.Equal(bytes, d.AlternateDfd);
			}
		}

		[Fact]
		public void LoadFileOfAVdxFillsDfd()
		{
			string file = TempFile(".vdx", "<Drawing><Pages><Page /></Pages></Drawing>");
			using (TMGuiMainForm f = Form(true))
			{
				DFD d = Open(f, new DFD());

				((PelnotorDfdEditGui)f.Editor).LoadFile(file);
				f.SetEditorMode(TMEditorMode.EditModeThreatModel);

				Assert.False(d.UseAlternateDfd);
				Assert.Null(d.AlternateDfd);
				Assert.Equal("Drawing", d.Dfd.DocumentElement.Name);
			}
		}

		// The drawing control refuses what is not a drawing before the DFD is touched, so the DFD keeps its
		// drawing, and leaving it and its report picture work.
		[Fact]
		public void LoadFileOfWhatIsNotADrawingIsRefusedAndTheDfdKeepsItsDrawing()
		{
			string drawing = TempFile(".vdx", "<Drawing><Pages><Page Name='kept' /></Pages></Drawing>");
			using (TMGuiMainForm f = Form(true))
			{
				DFD d = Open(f, new DFD());
				PelnotorDfdEditGui editor = (PelnotorDfdEditGui)f.Editor;
				editor.LoadFile(drawing);

				foreach (string file in new[] { TempFile(".txt", "notes"), TempFile(".vdx", "<a/>") })
					Assert.Contains(file, Assert.ThrowsAny<Exception>(() => editor.LoadFile(file)).Message);
				f.SetEditorMode(TMEditorMode.EditModeThreatModel);

				Assert.Equal("kept", d.Dfd.SelectSingleNode("//Page/@Name").Value);
				Assert.True(TMDocumentHelper.SaveDfdImageToStream(d, f.DocumentData, new MemoryStream(), ImageFormat.Png));
				File.Delete(Path.Combine(Path.GetTempPath(), "DFD_" + d.Guid + ".vdx"));
			}
		}

		// The .vsd extension is matched in any case, so a .VSD is read as bytes.
		[Fact]
		public void LoadFileOfAnUpperCaseVsdFillsAlternateDfd()
		{
			string file = TempFile(".VSD", "binary drawing");
			using (TMGuiMainForm f = Form(true))
			{
				DFD d = Open(f, new DFD());

				((PelnotorDfdEditGui)f.Editor).LoadFile(file);

				Assert.True(d.UseAlternateDfd);
				Assert.Null(d.Dfd);
				Assert.Equal(File.ReadAllBytes(file), d.AlternateDfd);
			}
		}

		// A DFD flagged for bytes but holding only XML opens blank, and leaving it stores its bytes.
		[Fact]
		public void DfdFlaggedForBytesWithoutThemOpensBlankAndGetsBytes()
		{
			using (TMGuiMainForm f = Form(true))
			{
				DFD d = new DFD();
				d.Dfd = new XmlDocument();
				d.Dfd.LoadXml("<svg />");
				d.UseAlternateDfd = true;
				Open(f, d);

				f.SetEditorMode(TMEditorMode.EditModeThreatModel);

				Assert.NotNull(d.AlternateDfd);
			}
		}

		[Fact]
		public void WithNeitherControlTheNoticeShows()
		{
			using (TMGuiMainForm f = Form(false))
			{
				Open(f, new DFD());

				Assert.IsType<PelnotorViewerDownloadGui>(f.Editor);
				Control title = f.Editor.Controls.Cast<Control>().Single(c => c.Text == "Pelnotor 11 or Pelnotor Viewer not installed");
				// the whole sentence fits on the label's one line
				Assert.True(title.Width >= title.PreferredSize.Width && title.Height >= title.PreferredSize.Height);
			}
		}

		[Fact]
		public void ReportPictureOfADrawingIsABlankLetterPage()
		{
			using (TMGuiMainForm f = Form(true))
			{
				DFD d = new DFD();
				d.Editor = "Pelnotor";
				d.AlternateDfd = new byte[] { 1, 2, 3 };
				MemoryStream s = new MemoryStream();

				Assert.True(TMDocumentHelper.SaveDfdImageToStream(d, f.DocumentData, s, ImageFormat.Png));
				// The report code never unloads the generator, which would delete its file.
				File.Delete(Path.Combine(Path.GetTempPath(), "DFD_" + d.Guid + ".vsd"));

				using (Bitmap b = new Bitmap(s))
				{
					Assert.Equal(new Size(816, 1056), b.Size);
					Assert.Equal(Color.White.ToArgb(), b.GetPixel(408, 528).ToArgb());
				}
			}
		}
	}
}
