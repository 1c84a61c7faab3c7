/*
 * Renders a data flow diagram to a bitmap without showing it. The constructor hosts a hidden
 * drawing control in a private form. LoadDfd writes the diagram to a temporary file named after
 * the DFD's Guid and points the control's Src at that file: the bytes in AlternateDfd when
 * UseAlternateDfd is set, otherwise the Dfd XML. GetDrawingAsBitmap then paints the first page's
 * picture onto a white bitmap. UnloadDfd deletes the file and empties the control, and it relies
 * on the filename that LoadDfd set.
 */
namespace TMGui.EditGuis
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.ComponentModel;
	using System.Drawing.Printing;
	using System.IO;
	using System.Windows.Forms;
	using System.Xml;

	using stdole;

	using ThreatModeling;
	using ThreatModeling.DataFlowDiagram;

	public class PelnotorDfdEditBitmapGen
	{
		/// <summary>
		/// DFD being rendered, set by LoadDfd and cleared by UnloadDfd.
		/// </summary>
		private DFD dfd;
		/// <summary>
		/// Temporary file path from GetFilename; it is empty until LoadDfd runs and again after
		/// UnloadDfd.
		/// </summary>
		private string filename = "";

		private AxVisOcx.AxDrawingControl pelnotorDrawingControl = null;
		private Pelnotor.Document doc = null;

		/// <summary>
		/// Container form for the drawing control; this class never shows it.
		/// </summary>
		private Form form = new Form();

		public PelnotorDfdEditBitmapGen()
		{
			this.pelnotorDrawingControl = new AxVisOcx.AxDrawingControl();
			((System.ComponentModel.ISupportInitialize)(this.pelnotorDrawingControl)).BeginInit();
			// 
			// pelnotorDrawingControl
			// 
			this.pelnotorDrawingControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pelnotorDrawingControl.Enabled = true;
			this.pelnotorDrawingControl.Location = new System.Drawing.Point(0, 0);
			this.pelnotorDrawingControl.Name = "pelnotorDrawingControl";
			this.pelnotorDrawingControl.Size = new System.Drawing.Size(472, 400);
			this.pelnotorDrawingControl.TabIndex = 0;
			this.pelnotorDrawingControl.Visible = false;

			// The control is added to the form before EndInit, so it has a parent when
			// initialisation completes.
			this.form.Controls.Add(this.pelnotorDrawingControl);
			((System.ComponentModel.ISupportInitialize)(this.pelnotorDrawingControl)).EndInit();
		}

		public void Dispose()
		{
			pelnotorDrawingControl.Dispose();		
		}

		#region Filename Functions

		/// <summary>
		/// Builds a per-diagram path in the TEMP folder, for example TEMP=C:\Temp gives
		/// C:\Temp\DFD_&lt;guid&gt;.vdx, or .vsd when the binary form is in use.
		/// </summary>
		private string GetFilename()
		{
			string s = System.Environment.GetEnvironmentVariable("TEMP") + "\\";		// File Path
			s += "DFD_";															// File Name
			s += this.dfd.Guid.ToString();											// Guid
			if (dfd.UseAlternateDfd) s += ".vsd";									// Extension
			else s += ".vdx";
			return s;
		}

		// the PelnotorControlOCX needs the DFD xmldata saved to a file so that
		// it can open and display it
		private bool SaveToFile()
		{
			// FileMode.Create overwrites any file already at this path.
			using (FileStream fs = new FileStream(this.filename, FileMode.Create))
			{
				if (dfd.UseAlternateDfd)
					fs.Write(dfd.AlternateDfd, 0, dfd.AlternateDfd.Length);
				else dfd.Dfd.Save(fs);

				fs.Flush();
			}
			return true;
		}

		// and the TM app needs to be able to load back the same file
		// and reinitialize the DFD xmldata
		private bool LoadFromFile()
		{
			// Reverse of SaveToFile: reads the whole file into AlternateDfd, or loads it into Dfd,
			// creating the XmlDocument if there is none.
			using (FileStream fs = new FileStream(this.filename, FileMode.Open))
			{
				if (dfd.UseAlternateDfd)
				{
					byte[] byData = new byte[fs.Length];
					fs.Read(byData, 0, (int) fs.Length);
					dfd.AlternateDfd = byData;
				}
				else
				{
					if (dfd.Dfd == null)
						dfd.Dfd = new XmlDocument();
					dfd.Dfd.Load(fs);
				}

				fs.Flush();
			}
			return true;
		}

		/// <summary>
		/// Resetting Src as well detaches the control from the deleted file.
		/// </summary>
		private bool DeleteFile()
		{
			File.Delete(this.filename);
			pelnotorDrawingControl.Src = "";
			return true;
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Clears the control before loading, so shapes from an earlier diagram do not remain; if
		/// the DFD has no data in its active store, the control stays blank.
		/// </summary>
		public void LoadDfd(DFD dfd)
		{
			this.dfd = dfd;
			this.filename = GetFilename();
			this.ClearControl();
			// The store checked depends on UseAlternateDfd: AlternateDfd bytes when it is true,
			// the Dfd XML otherwise.
			if (dfd.UseAlternateDfd ? this.dfd.AlternateDfd != null : this.dfd.Dfd != null)
			{
				this.SaveToFile();
				this.pelnotorDrawingControl.Src = this.filename;
			}
			this.doc = this.pelnotorDrawingControl.Document;
		}

		public void UnloadDfd()
		{
			this.DeleteFile();
			this.ClearControl();
			this.dfd = null;
			this.filename = "";
		}

		#endregion

		#region Member functions
		/// <summary>
		/// Leaves the control with a single empty page and no masters. Pages are 1-based and are
		/// deleted from the highest index down, so the remaining indexes stay valid; with 3 pages
		/// it deletes page 3, then page 2, and keeps page 1.
		/// </summary>
		private void ClearControl()
		{
			// Delete the hooks
			this.pelnotorDrawingControl.Src = "";

			// Delete all the shapes on the drawing page
			Pelnotor.Page page  = this.pelnotorDrawingControl.Document.Pages[1];
			foreach (Pelnotor.Shape shape in page.Shapes)
			{
				shape.Delete();
			}

			// Delete all but one page in the drawing
			for (int i = this.pelnotorDrawingControl.Document.Pages.Count; i > 1; i--)
			{
				page = this.pelnotorDrawingControl.Document.Pages[i];
				page.Delete(1);
			}

			// Clear out all the masters in the of the drawing
			foreach (Pelnotor.Master master in this.pelnotorDrawingControl.Document.Masters)
			{
				master.Delete();
			}
		}

		/// <summary>
		/// Wraps the page picture's metafile handle without taking ownership of it (false), then
		/// sizes a bitmap to the metafile. White is filled first, so areas the drawing leaves
		/// unpainted come out white. The caller owns the returned bitmap.
		/// </summary>
		public Bitmap GetDrawingAsBitmap()
		{
			// Get a picture of the pelnotor document
			IPictureDisp picture = this.pelnotorDrawingControl.Document.Pages[1].Picture;
			Metafile metafile = new Metafile((IntPtr) picture.Handle, false);
			Bitmap bitmap = new Bitmap(metafile.Width, metafile.Height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.FillRectangle(System.Drawing.Brushes.White, 0, 0, bitmap.Width, bitmap.Height);
				g.DrawImage(metafile, 0, 0);
			}
			return bitmap;
		}
		#endregion
	}
}
