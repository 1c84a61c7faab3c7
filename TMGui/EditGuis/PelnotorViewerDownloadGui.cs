namespace TMGui.EditGuis
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using ThreatModeling;
	using DataFlowDiagram = ThreatModeling.DataFlowDiagram;

	/// <summary>
	/// Summary description for PelnotorViewerDownloadGui.
	/// </summary>
	public class PelnotorViewerDownloadGui : System.Windows.Forms.UserControl, IPelnotorControlBase
	{
		private System.Windows.Forms.LinkLabel DownloadPelnotorViewerLinkLabel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button RetryViewerButton;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private TreeNode tn;
		private TMDocumentData tmData;
		private TMGuiMainForm mainForm;
		private DataFlowDiagram.DFD dfd;

		public PelnotorViewerDownloadGui()
		{
		      InitializeComponent();

		}

		/// <summary>
		/// Binds the diagram when the control is built, rather than through a later LoadDfd call.
		/// Both paths store the same four references.
		/// </summary>
		public PelnotorViewerDownloadGui(TreeNode tn, TMDocumentData tmData, DataFlowDiagram.DFD dfd, TMGuiMainForm mainForm)
		{
			InitializeComponent();

			this.tn = tn;
			this.tmData = tmData;
			this.dfd = dfd;
			this.mainForm = mainForm;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public void LoadDfd(TreeNode tn, TMDocumentData tmData, DataFlowDiagram.DFD dfd, TMGuiMainForm mainForm)
		{
			this.tn = tn;
			this.tmData = tmData;
			this.dfd = dfd;
			this.mainForm = mainForm;
		}

		public void UnloadDfd()
		{
			this.tn = null;
			this.tmData = null;
			this.dfd = null;
			this.mainForm = null;
		}

		/// <summary>
		/// Returns no image, so any caller of this contract must handle a null bitmap from this
		/// control.
		/// </summary>
		public Bitmap GetDrawingAsBitmap()
		{
			return null;
		}

		public void FlushDfd()
		{ 
		}

		private void DownloadPelnotorViewerLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
		}

		private void RetryViewerButton_Click(object sender, EventArgs e)
		{
		}

				#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.DownloadPelnotorViewerLinkLabel = new System.Windows.Forms.LinkLabel();
			this.label1 = new System.Windows.Forms.Label();
			this.RetryViewerButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// DownloadPelnotorViewerLinkLabel
			// 
			this.DownloadPelnotorViewerLinkLabel.Location = new System.Drawing.Point(16, 56);
			this.DownloadPelnotorViewerLinkLabel.Name = "DownloadPelnotorViewerLinkLabel";
			this.DownloadPelnotorViewerLinkLabel.Size = new System.Drawing.Size(176, 23);
			this.DownloadPelnotorViewerLinkLabel.TabIndex = 0;
			this.DownloadPelnotorViewerLinkLabel.TabStop = true;
			this.DownloadPelnotorViewerLinkLabel.Text = "Download Pelnotor 2002 Viewer now";
			this.DownloadPelnotorViewerLinkLabel.Visible = false;
			this.DownloadPelnotorViewerLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DownloadPelnotorViewerLinkLabel_LinkClicked);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(272, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "Pelnotor 11 or Pelnotor Viewer not installed";
			// 
			// RetryViewerButton
			// 
			this.RetryViewerButton.Location = new System.Drawing.Point(16, 80);
			this.RetryViewerButton.Name = "RetryViewerButton";
			this.RetryViewerButton.Size = new System.Drawing.Size(160, 23);
			this.RetryViewerButton.TabIndex = 2;
			this.RetryViewerButton.Text = "I\'ve installed the Viewer";
			this.RetryViewerButton.Visible = false;
			this.RetryViewerButton.Click += new System.EventHandler(this.RetryViewerButton_Click);
			// 
			// PelnotorViewerDownloadGui
			// 
			this.Controls.Add(this.RetryViewerButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.DownloadPelnotorViewerLinkLabel);
			this.Name = "PelnotorViewerDownloadGui";
			this.Size = new System.Drawing.Size(376, 336);
			this.ResumeLayout(false);

		}
		#endregion			
	}
}
