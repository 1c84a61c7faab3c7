/*
 * Runs the main window of a threat-modeling editor. It holds one open document (tmData) and the
 * user settings (regConfig), mirrors either the document's threat model or its products and users
 * in the tree, and shows one editor control for the selected node on the right. Selecting a node
 * goes through TreeView_AfterSelect to ShowEditor, which unloads the previous editor first.
 * Saving, uploading the model, autosaving and writing a report each call FlushEditor first, so a
 * diagram editor's pending drawing reaches the model. SetDocument is the only place tmData is
 * replaced, and it rehooks the Changed event that drives the title's asterisk and the save prompt.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ThreatModeling;
using ThreatModeling.DataFlowDiagram;
using ThreatModeling.TT;
using TMGui.Controls;
using TMGui.EditGuis;

namespace TMGui
{
	/// <summary>
	/// The program's main window: the model's tree on the left, the editor of the selected node on
	/// the right, and the File, View, Report, Tools and Database menus. Each menu command is a
	/// public method that takes its file name; the click handlers ask for it and call the method.
	/// </summary>
	public class TMGuiMainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The settings key under HKEY_CURRENT_USER.
		/// </summary>
		public const string RegistryPath = @"Software\Security\TMGui";

		#region private data
		/// <summary>
		/// The open document. SetDocument is the only place that assigns it.
		/// </summary>
		private TMDocumentData tmData;
		private TMRegistryConfig regConfig;
		/// <summary>
		/// Chooses the tree's root in UpdateTree: the threat model, or the products and users in
		/// EditModeProduct.
		/// </summary>
		private TMEditorMode editorMode = TMEditorMode.EditModeThreatModel;
		/// <summary>
		/// The control on EditorPanel for the selected node, or null. UnloadEditor clears it before
		/// the control is disposed.
		/// </summary>
		private Control editor = null;
		/// <summary>
		/// True once the document has a file of its own, so Save writes there without asking. It is
		/// false for new, template-based and downloaded-into-new documents.
		/// </summary>
		private bool fileNamed = false;
		/// <summary>
		/// Set by ThreatModel_Changed and cleared by SetDocument and SaveFile. It drives the
		/// title's asterisk and whether AskToSave prompts.
		/// </summary>
		private bool modelChanged = false;
		/// <summary>
		/// The model whose Changed event is hooked, kept so that SetDocument can unhook it when
		/// another document takes over.
		/// </summary>
		private ThreatModel hookedModel = null;
		/// <summary>
		/// The report preview window, reused until the user closes it, which disposes it.
		/// </summary>
		private Form previewForm = null;
		private ThreatTreeMenu threatTreeMenu;

		private System.Windows.Forms.MainMenu MainMenu;
		private System.Windows.Forms.MenuItem FileMenuItem;
		private System.Windows.Forms.MenuItem NewMenuItem;
		private System.Windows.Forms.MenuItem NewFromTemplateMenuItem;
		private System.Windows.Forms.MenuItem OpenMenuItem;
		private System.Windows.Forms.MenuItem SaveMenuItem;
		private System.Windows.Forms.MenuItem SaveAsMenuItem;
		private System.Windows.Forms.MenuItem SaveAsTemplateMenuItem;
		private System.Windows.Forms.MenuItem FileSeparatorMenuItem;
		private System.Windows.Forms.MenuItem RecentFilesMenuItem;
		private System.Windows.Forms.MenuItem FileSeparator2MenuItem;
		private System.Windows.Forms.MenuItem ExitMenuItem;
		private System.Windows.Forms.MenuItem ViewMenuItem;
		private System.Windows.Forms.MenuItem ThreatModelViewMenuItem;
		private System.Windows.Forms.MenuItem ProductsViewMenuItem;
		private System.Windows.Forms.MenuItem ViewSeparatorMenuItem;
		private System.Windows.Forms.MenuItem ShowInactiveMenuItem;
		private System.Windows.Forms.MenuItem AllowMitigationAtThreatMenuItem;
		private System.Windows.Forms.MenuItem ViewSeparator2MenuItem;
		private System.Windows.Forms.MenuItem UseDrawingControlMenuItem;
		private System.Windows.Forms.MenuItem UseViewerControlMenuItem;
		private System.Windows.Forms.MenuItem ReportMenuItem;
		private System.Windows.Forms.MenuItem PreviewMenuItem;
		private System.Windows.Forms.MenuItem SaveAsHtmlMenuItem;
		private System.Windows.Forms.MenuItem SaveAsMhtMenuItem;
		private System.Windows.Forms.MenuItem ToolsMenuItem;
		private System.Windows.Forms.MenuItem OptionsMenuItem;
		private System.Windows.Forms.MenuItem FontMenuItem;
		private System.Windows.Forms.MenuItem DatabaseMenuItem;
		private System.Windows.Forms.MenuItem OnlineModeMenuItem;
		private System.Windows.Forms.MenuItem DatabaseSeparatorMenuItem;
		private System.Windows.Forms.MenuItem LoadProductsMenuItem;
		private System.Windows.Forms.MenuItem UploadProductsMenuItem;
		private System.Windows.Forms.MenuItem UploadThreatModelMenuItem;
		private System.Windows.Forms.MenuItem DownloadThreatModelMenuItem;
		private System.Windows.Forms.MenuItem PlaceModelMenuItem;
		private System.Windows.Forms.TreeView TreeView;
		private System.Windows.Forms.Splitter Splitter;
		private System.Windows.Forms.Panel EditorPanel;
		private System.Windows.Forms.ImageList TreeImageList;
		private System.Windows.Forms.Timer AutoSaveTimer;
		private System.ComponentModel.IContainer components;
		#endregion

		/// <summary>
		/// Raised when the Database menu's Online Mode item is switched.
		/// </summary>
		public event OnlineModeChangeHandler OnlineModeChange;

		#region public methods
		/// <summary>
		/// Reads the settings, opens the file named on the command line, if any, and runs the window.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			TMRegistryConfig config = new TMRegistryConfig(RegistryPath);
			config.LoadFromRegistry();
			TMGuiMainForm mainForm = new TMGuiMainForm(config);
			// A first argument is taken as a file to open. A failure is reported, but the window
			// still runs with the model the constructor made.
			if (args.Length > 0)
				mainForm.OpenFileOrSay(args[0]);
			Application.Run(mainForm);
		}

		/// <param name="config">the user settings, already loaded</param>
		public TMGuiMainForm(TMRegistryConfig config)
		{
			InitializeComponent();
			this.regConfig = config;
			TMRegistryConfig.KnownConfig kc = config.ObjectsConfig;
			// A stored size stands for a stored placement. Manual start keeps Windows from placing
			// the window itself, and TMGuiMainForm_Load applies the stored values.
			if (!kc.Size.IsEmpty)
				this.StartPosition = FormStartPosition.Manual;
			if (kc.Font != null)
				TreeView.Font = kc.Font;
			// Dispose removes this handler again; until then, font changes in the settings are
			// applied to the tree.
			kc.FontChanged += new FontEventHandler(ObjectsConfig_FontChanged);

			UseDrawingControlMenuItem.Checked = kc.UsePelnotorDrawingControl;
			UseViewerControlMenuItem.Checked = kc.UsePelnotorViewerControl;
			OnlineModeMenuItem.Checked = kc.OnlineMode;
			// Starts or stops the timer according to the AutoSave settings just loaded.
			ApplyAutoSave();
			threatTreeMenu = new ThreatTreeMenu(this);
			// NewFile can fail, for example on an unreadable default template. It then falls back
			// to a blank model, so that a document is set before anything reads tmData.
			if (!NewFile())
				NewFromTemplate(null);
		}

		/// <summary>
		/// The tree's context menu on threat trees and their nodes.
		/// </summary>
		public ThreatTreeMenu ThreatTreeMenu
		{
			get { return threatTreeMenu; }
		}

		public TMDocumentData DocumentData
		{
			get { return tmData; }
		}

		public TMRegistryConfig Config
		{
			get { return regConfig; }
		}

		public TreeView Tree
		{
			get { return TreeView; }
		}

		/// <summary>
		/// The editor shown for the selected node.
		/// </summary>
		public Control Editor
		{
			get { return editor; }
		}

		/// <summary>
		/// Re-syncs the tree with the model, keeping the nodes of objects that are still there.
		/// </summary>
		public void UpdateTree()
		{
			// ThreatModel is passed as a leaf type only in the products view. The last argument
			// leaves inactive objects out unless ShowInactive is on.
			ArrayList leafTypes = new ArrayList();
			TMBaseObject root = tmData.ThreatModel;
			if (editorMode == TMEditorMode.EditModeProduct)
			{
				root = tmData.ProductsAndUsers;
				leafTypes.Add(typeof(ThreatModel));
			}
			GuiLink.UpdateTree(TreeView, root, false, leafTypes, !regConfig.ObjectsConfig.ShowInactive);
		}

		/// <summary>
		/// Refreshes the text and image of every node that shows o.
		/// </summary>
		public void UpdateTreeObject(object o)
		{
			// FindNodes collects every node that shows o, not just the first, so each of them is
			// refreshed.
			foreach (TreeNode tn in FindNodes(TreeView.Nodes, o, new ArrayList()))
				GuiLink.UpdateNodeObject(tn, o);
		}

		/// <summary>
		/// Updates the tree, then selects x: a TreeNode, or the first node whose Tag is x.
		/// </summary>
		public void UpdateAndTreeSelect(object x)
		{
			// The tree is re-synced first, so that a newly added object already has a node to be
			// found.
			UpdateTree();
			// x may be a node itself or an object held in a node's Tag. FindNode returns the first
			// match in depth-first order.
			TreeNode tn = x as TreeNode;
			if (tn == null)
				tn = FindNode(x);
			if (tn != null)
			{
				TreeView.SelectedNode = tn;
				// EnsureVisible expands the parents and scrolls, so the selection is on screen.
				tn.EnsureVisible();
			}
		}

		public TreeNode FindNode(object tag)
		{
			// The search is pre-order, so a parent is found before its children and an earlier
			// sibling before a later one.
			ArrayList found = FindNodes(TreeView.Nodes, tag, new ArrayList());
			return found.Count > 0 ? (TreeNode)found[0] : null;
		}

		/// <summary>
		/// File New: a blank model, or one from the default template when that is enabled.
		/// </summary>
		public bool NewFile()
		{
			TMRegistryConfig.KnownConfig kc = regConfig.ObjectsConfig;
			// If the option is off or the template name is null or empty, the result is a blank
			// model.
			if (kc.EnableDefaultTemplate && kc.DefaultTemplate != null && kc.DefaultTemplate != "")
				return NewFromTemplate(kc.DefaultTemplate);
			return NewFromTemplate(null);
		}

		/// <summary>
		/// File New from Template; a null template gives a blank model.
		/// </summary>
		public bool NewFromTemplate(string templateFile)
		{
			TMDocumentData d = new TMDocumentData();
			d.Config = regConfig;
			// On failure the new document is dropped and the open one stays as it was.
			if (!d.NewThreatModel(null, templateFile))
				return false;
			// A template-based model has no file of its own yet, so the first Save asks for a
			// name.
			fileNamed = false;
			SetDocument(d);
			return true;
		}

		/// <summary>
		/// File Open of a .tmd or .tmc file. A file that cannot be read leaves the open model as it is.
		/// </summary>
		public bool OpenFile(string fileName)
		{
			TMDocumentData d = new TMDocumentData();
			d.Config = regConfig;
			// If loading fails, nothing is replaced and the recent list stays as it was.
			if (!d.LoadThreatModel(fileName))
				return false;
			fileNamed = true;
			// Only the settings' list changes here; SetDocument rebuilds the menu from it.
			regConfig.ObjectsConfig.AddRecentDocument(fileName);
			SetDocument(d);
			return true;
		}

		/// <summary>
		/// OpenFile, saying so when the file cannot be read.
		/// </summary>
		private void OpenFileOrSay(string fileName)
		{
			if (!OpenFile(fileName))
				MessageBox.Show("Couldn't open " + fileName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// File Save As; a name ending in .tmc is written compressed.
		/// </summary>
		public bool SaveFile(string fileName)
		{
			// Flushing first writes a diagram that is being edited into the model before it is
			// saved.
			FlushEditor();
			// On failure, fileNamed, modelChanged and the title keep their earlier values.
			if (!tmData.SaveThreatModel(fileName))
				return false;
			fileNamed = true;
			modelChanged = false;
			regConfig.ObjectsConfig.AddRecentDocument(fileName);
			// The menu is rebuilt so that the saved name appears in it.
			UpdateRecentFiles();
			UpdateTitle();
			return true;
		}

		public bool SaveAsTemplate(string fileName)
		{
			FlushEditor();
			// A template save neither names the document nor clears its changed flag.
			return tmData.SaveThreatModelAsTemplate(fileName);
		}

		/// <summary>
		/// Writes the HTML report into a temporary folder and shows it in a browser window.
		/// </summary>
		public bool PreviewReport()
		{
			// The folder name carries the process id, so two running copies write separate
			// previews. CreateDirectory does nothing when the folder already exists, so every
			// preview reuses it.
			string dir = Path.Combine(Path.GetTempPath(), "TMGuiPreview" + System.Diagnostics.Process.GetCurrentProcess().Id);
			Directory.CreateDirectory(dir);
			if (!SaveReport(dir, "Preview.html", false))
				return false;
			// The window is reused while it is open. Once the user closes it, it is disposed and a
			// new one is built.
			if (previewForm == null || previewForm.IsDisposed)
			{
				previewForm = new Form();
				previewForm.Text = "Report Preview";
				previewForm.Size = new Size(800, 600);
				AxSHDocVw.AxWebBrowser_V1 browser = new AxSHDocVw.AxWebBrowser_V1();
				browser.Dock = DockStyle.Fill;
				previewForm.Controls.Add(browser);
			}
			previewForm.Show();
			((AxSHDocVw.AxWebBrowser_V1)previewForm.Controls[0]).Navigate(Path.Combine(dir, "Preview.html"));
			return true;
		}

		public bool SaveReportAsHtml(string fileName)
		{
			// SaveReport takes the folder and the file name apart. For example, C:\r\a.html gives
			// folder C:\r and file a.html, and a relative name is first resolved against the
			// current directory.
			return SaveReport(Path.GetDirectoryName(Path.GetFullPath(fileName)), Path.GetFileName(fileName), false);
		}

		public bool SaveReportAsMht(string fileName)
		{
			return SaveReport(Path.GetDirectoryName(Path.GetFullPath(fileName)), Path.GetFileName(fileName), true);
		}

		/// <summary>
		/// Switches the tree between the threat model and the products and users.
		/// </summary>
		public void SetEditorMode(TMEditorMode mode)
		{
			editorMode = mode;
			ThreatModelViewMenuItem.Checked = mode == TMEditorMode.EditModeThreatModel;
			ProductsViewMenuItem.Checked = mode == TMEditorMode.EditModeProduct;
			// The old editor belongs to a node of the old view. Clearing the nodes makes
			// UpdateTree build the new root's tree from scratch instead of keeping nodes from the
			// other view.
			UnloadEditor();
			TreeView.Nodes.Clear();
			UpdateTree();
		}

		/// <summary>
		/// Sets the option both in the document and in the user settings, which the editors read.
		/// </summary>
		public void SetShowInactive(bool show)
		{
			// The setting is changed first, so that UpdateTree below reads the new value.
			regConfig.ObjectsConfig.ShowInactive = show;
			SetDocumentOption("ShowInactive", show);
			UpdateTree();
		}

		public void SetAllowMitigationAtThreat(bool allow)
		{
			regConfig.ObjectsConfig.AllowMitigationAtThreat = allow;
			SetDocumentOption("AllowMitigationAtThreat", allow);
		}

		/// <summary>
		/// Going online first uploads the products and users changed offline, with the kept upload
		/// settings, then loads them; if that fails, the mode stays off.
		/// </summary>
		public bool SetOnlineMode(bool online)
		{
			// Going online needs, in order, an upload when offline changes are pending and then a
			// load. The first failure returns false and leaves the mode and the menu unchanged.
			// For example, with changes pending and a failing upload, the load is never tried.
			// Going offline skips both steps.
			if (online && !((!tmData.OfflineProductsAndUsersChanged || UploadProductsAndUsers()) && LoadProductsAndUsers()))
				return false;
			if (online)
				tmData.OfflineProductsAndUsersChanged = false;
			regConfig.ObjectsConfig.OnlineMode = online;
			OnlineModeMenuItem.Checked = online;
			// The event is raised only when a handler is attached.
			if (OnlineModeChange != null)
				OnlineModeChange(this, new OnlineModeArgs(online));
			return true;
		}

		public bool LoadProductsAndUsers()
		{
			// The tree is re-synced whether or not the load succeeded, so callers don't refresh it
			// themselves.
			bool ok = DataUtility.LoadProductsAndUsersFromDatabase(tmData);
			UpdateTree();
			return ok;
		}

		/// <summary>
		/// Uploads with the settings AddMissingUsers, ChangeAdminAttribute, AddProducts,
		/// UpdateExistingNodes and RetrieveNew, which the menu asks for first.
		/// </summary>
		public bool UploadProductsAndUsers()
		{
			bool ok = DataUtility.UploadProductsAndUsersToDatabase(tmData);
			UpdateTree();
			return ok;
		}

		/// <summary>
		/// Updates the model's row and contents; a new model gets its row when it is placed under a
		/// feature area (PlaceOpenModel) and the products and users are uploaded.
		/// </summary>
		public bool UploadThreatModel()
		{
			FlushEditor();
			// The && skips the upload when the check fails, and the caller reports that as a
			// failure.
			return DataUtility.CheckForThreatModelInDb(tmData) && DataUtility.UploadThreatModel(tmData);
		}

		/// <summary>
		/// Replaces the open model's lists with the database's, then resolves its links. In the
		/// products and users view a selected other model is downloaded into a new document.
		/// </summary>
		public bool DownloadThreatModel()
		{
			// Unloading first keeps no editor showing objects from lists the download replaces.
			UnloadEditor();
			TMDocumentData d = tmData;
			// A model is chosen only in the products view, when the selected node holds a
			// ThreatModel. Otherwise chosen is null and the open model is downloaded.
			ThreatModel chosen = editorMode == TMEditorMode.EditModeProduct && TreeView.SelectedNode != null ? TreeView.SelectedNode.Tag as ThreatModel : null;
			// Choosing the open model's own Guid downloads into the open document rather than a
			// new one.
			if (chosen != null && chosen.Guid != tmData.ThreatModel.Guid)
			{
				d = new TMDocumentData();
				d.Config = regConfig;
				// A blank document gets the chosen model's Guid, which is set before the download
				// runs.
				d.NewThreatModel(null, null);
				d.ThreatModel.Guid = chosen.Guid;
			}
			if (!DataUtility.DownloadThreatModel(d))
				return false;
			d.ThreatModel.Fixup();
			// A new document replaces the open one only after a successful download. On failure
			// the open document keeps its data, though its editor has already been unloaded.
			if (d != tmData)
			{
				fileNamed = false;
				SetDocument(d);
				// Switches to the model view, so the tree shows the downloaded model.
				SetEditorMode(TMEditorMode.EditModeThreatModel);
			}
			UpdateTree();
			return true;
		}

		/// <summary>
		/// Puts a copy of the open model's header under the feature area of the products and users,
		/// so that the next upload of products and users adds the model's row.
		/// </summary>
		public void PlaceOpenModel(ThreatModeling.Info.FeatureArea fa)
		{
			// Product is set on the open model before the copy, so the header carries it. The
			// header, not the open model, is what goes under the feature area.
			ThreatModel header = new ThreatModel();
			tmData.ThreatModel.Product = fa.Product;
			header.Copy(tmData.ThreatModel);
			fa.AddThreatModel(header);
			UpdateTree();
		}

		/// <summary>
		/// Drops the dragged object onto the target node's object, if that accepts it.
		/// </summary>
		public bool DropOnNode(TreeNode target, object dragged, eTMDropTargetModifier modifier)
		{
			// The target node's object decides. A node whose object is not an ITMDropTarget
			// refuses everything.
			ITMDropTarget dropTarget = target.Tag as ITMDropTarget;
			// PerformDrop runs only after CanAccept has agreed. A false from either leaves the
			// tree untouched.
			if (dropTarget == null || !dropTarget.CanAccept(dragged, modifier) || !dropTarget.PerformDrop(dragged))
				return false;
			// The dragged object is selected after the re-sync, so the user sees where it landed.
			UpdateAndTreeSelect(dragged);
			return true;
		}

		/// <summary>
		/// Writes a copy of the model to the autosave file, leaving its name and saved state alone.
		/// </summary>
		public bool AutoSave()
		{
			FlushEditor();
			// The name comes from the settings, so each tick overwrites the same file.
			return tmData.SaveThreatModel(regConfig.ObjectsConfig.AutoSaveFilename, false);
		}

		/// <summary>
		/// Keeps the window's placement in the settings and writes them.
		/// </summary>
		public void SaveSettings()
		{
			TMRegistryConfig.KnownConfig kc = regConfig.ObjectsConfig;
			// Location and Size are kept only in the Normal state. Maximized and minimized windows
			// report bounds that are not the restore placement, so the last normal placement stays
			// stored.
			kc.WindowState = this.WindowState;
			if (this.WindowState == FormWindowState.Normal)
			{
				kc.Location = this.Location;
				kc.Size = this.Size;
			}
			regConfig.SaveToRegistry();
		}

		/// <summary>
		/// The blank placeholder images of the tree, one per NodeImageIndex.
		/// </summary>
		public static ImageList CreateNodeImageList(IContainer container)
		{
			ImageList il = new ImageList(container);
			il.ImageSize = new Size(16, 16);
			// The loop includes LocalAdminRole, so it adds LocalAdminRole + 1 images, one for each
			// index from 0 through it.
			for (int i = 0; i <= (int)NodeImageIndex.LocalAdminRole; i++)
				il.Images.Add(new Bitmap(16, 16));
			return il;
		}
		#endregion

		#region Clean up
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The settings are passed in and are not owned by the form. Removing the handler
				// stops font changes from reaching a disposed tree; a new delegate with the same
				// target and method matches the one added.
				regConfig.ObjectsConfig.FontChanged -= new FontEventHandler(ObjectsConfig_FontChanged);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.MainMenu = new System.Windows.Forms.MainMenu();
			this.FileMenuItem = new System.Windows.Forms.MenuItem();
			this.NewMenuItem = new System.Windows.Forms.MenuItem();
			this.NewFromTemplateMenuItem = new System.Windows.Forms.MenuItem();
			this.OpenMenuItem = new System.Windows.Forms.MenuItem();
			this.SaveMenuItem = new System.Windows.Forms.MenuItem();
			this.SaveAsMenuItem = new System.Windows.Forms.MenuItem();
			this.SaveAsTemplateMenuItem = new System.Windows.Forms.MenuItem();
			this.FileSeparatorMenuItem = new System.Windows.Forms.MenuItem();
			this.RecentFilesMenuItem = new System.Windows.Forms.MenuItem();
			this.FileSeparator2MenuItem = new System.Windows.Forms.MenuItem();
			this.ExitMenuItem = new System.Windows.Forms.MenuItem();
			this.ViewMenuItem = new System.Windows.Forms.MenuItem();
			this.ThreatModelViewMenuItem = new System.Windows.Forms.MenuItem();
			this.ProductsViewMenuItem = new System.Windows.Forms.MenuItem();
			this.ViewSeparatorMenuItem = new System.Windows.Forms.MenuItem();
			this.ShowInactiveMenuItem = new System.Windows.Forms.MenuItem();
			this.AllowMitigationAtThreatMenuItem = new System.Windows.Forms.MenuItem();
			this.ViewSeparator2MenuItem = new System.Windows.Forms.MenuItem();
			this.UseDrawingControlMenuItem = new System.Windows.Forms.MenuItem();
			this.UseViewerControlMenuItem = new System.Windows.Forms.MenuItem();
			this.ReportMenuItem = new System.Windows.Forms.MenuItem();
			this.PreviewMenuItem = new System.Windows.Forms.MenuItem();
			this.SaveAsHtmlMenuItem = new System.Windows.Forms.MenuItem();
			this.SaveAsMhtMenuItem = new System.Windows.Forms.MenuItem();
			this.ToolsMenuItem = new System.Windows.Forms.MenuItem();
			this.OptionsMenuItem = new System.Windows.Forms.MenuItem();
			this.FontMenuItem = new System.Windows.Forms.MenuItem();
			this.DatabaseMenuItem = new System.Windows.Forms.MenuItem();
			this.OnlineModeMenuItem = new System.Windows.Forms.MenuItem();
			this.DatabaseSeparatorMenuItem = new System.Windows.Forms.MenuItem();
			this.LoadProductsMenuItem = new System.Windows.Forms.MenuItem();
			this.UploadProductsMenuItem = new System.Windows.Forms.MenuItem();
			this.UploadThreatModelMenuItem = new System.Windows.Forms.MenuItem();
			this.DownloadThreatModelMenuItem = new System.Windows.Forms.MenuItem();
			this.PlaceModelMenuItem = new System.Windows.Forms.MenuItem();
			this.TreeView = new System.Windows.Forms.TreeView();
			this.TreeImageList = TMGuiMainForm.CreateNodeImageList(this.components);
			this.Splitter = new System.Windows.Forms.Splitter();
			this.EditorPanel = new System.Windows.Forms.Panel();
			this.AutoSaveTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// MainMenu
			// 
			this.MainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.FileMenuItem,
																					 this.ViewMenuItem,
																					 this.ReportMenuItem,
																					 this.ToolsMenuItem,
																					 this.DatabaseMenuItem});
			// 
			// FileMenuItem
			// 
			this.FileMenuItem.Index = 0;
			this.FileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.NewMenuItem,
																					 this.NewFromTemplateMenuItem,
																					 this.OpenMenuItem,
																					 this.SaveMenuItem,
																					 this.SaveAsMenuItem,
																					 this.SaveAsTemplateMenuItem,
																					 this.FileSeparatorMenuItem,
																					 this.RecentFilesMenuItem,
																					 this.FileSeparator2MenuItem,
																					 this.ExitMenuItem});
			this.FileMenuItem.Text = "&File";
			this.NewMenuItem.Index = 0;
			this.NewMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.NewMenuItem.Text = "&New";
			this.NewMenuItem.Click += new System.EventHandler(this.NewMenuItem_Click);
			this.NewFromTemplateMenuItem.Index = 1;
			this.NewFromTemplateMenuItem.Text = "New from &Template...";
			this.NewFromTemplateMenuItem.Click += new System.EventHandler(this.NewFromTemplateMenuItem_Click);
			this.OpenMenuItem.Index = 2;
			this.OpenMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.OpenMenuItem.Text = "&Open...";
			this.OpenMenuItem.Click += new System.EventHandler(this.OpenMenuItem_Click);
			this.SaveMenuItem.Index = 3;
			this.SaveMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.SaveMenuItem.Text = "&Save";
			this.SaveMenuItem.Click += new System.EventHandler(this.SaveMenuItem_Click);
			this.SaveAsMenuItem.Index = 4;
			this.SaveAsMenuItem.Text = "Save &As...";
			this.SaveAsMenuItem.Click += new System.EventHandler(this.SaveAsMenuItem_Click);
			this.SaveAsTemplateMenuItem.Index = 5;
			this.SaveAsTemplateMenuItem.Text = "Save as Te&mplate...";
			this.SaveAsTemplateMenuItem.Click += new System.EventHandler(this.SaveAsTemplateMenuItem_Click);
			this.FileSeparatorMenuItem.Index = 6;
			this.FileSeparatorMenuItem.Text = "-";
			this.RecentFilesMenuItem.Index = 7;
			this.RecentFilesMenuItem.Text = "&Recent Files";
			this.FileSeparator2MenuItem.Index = 8;
			this.FileSeparator2MenuItem.Text = "-";
			this.ExitMenuItem.Index = 9;
			this.ExitMenuItem.Text = "E&xit";
			this.ExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
			// 
			// ViewMenuItem
			// 
			this.ViewMenuItem.Index = 1;
			this.ViewMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.ThreatModelViewMenuItem,
																					 this.ProductsViewMenuItem,
																					 this.ViewSeparatorMenuItem,
																					 this.ShowInactiveMenuItem,
																					 this.AllowMitigationAtThreatMenuItem,
																					 this.ViewSeparator2MenuItem,
																					 this.UseDrawingControlMenuItem,
																					 this.UseViewerControlMenuItem});
			this.ViewMenuItem.Text = "&View";
			this.ThreatModelViewMenuItem.Checked = true;
			this.ThreatModelViewMenuItem.Index = 0;
			this.ThreatModelViewMenuItem.RadioCheck = true;
			this.ThreatModelViewMenuItem.Text = "&Threat Model";
			this.ThreatModelViewMenuItem.Click += new System.EventHandler(this.ThreatModelViewMenuItem_Click);
			this.ProductsViewMenuItem.Index = 1;
			this.ProductsViewMenuItem.RadioCheck = true;
			this.ProductsViewMenuItem.Text = "&Products and Users";
			this.ProductsViewMenuItem.Click += new System.EventHandler(this.ProductsViewMenuItem_Click);
			this.ViewSeparatorMenuItem.Index = 2;
			this.ViewSeparatorMenuItem.Text = "-";
			this.ShowInactiveMenuItem.Index = 3;
			this.ShowInactiveMenuItem.Text = "Show &Inactive";
			this.ShowInactiveMenuItem.Click += new System.EventHandler(this.ShowInactiveMenuItem_Click);
			this.AllowMitigationAtThreatMenuItem.Index = 4;
			this.AllowMitigationAtThreatMenuItem.Text = "Allow &Mitigation at Threat";
			this.AllowMitigationAtThreatMenuItem.Click += new System.EventHandler(this.AllowMitigationAtThreatMenuItem_Click);
			this.ViewSeparator2MenuItem.Index = 5;
			this.ViewSeparator2MenuItem.Text = "-";
			this.UseDrawingControlMenuItem.Index = 6;
			this.UseDrawingControlMenuItem.Text = "Use &Drawing Control";
			this.UseDrawingControlMenuItem.Click += new System.EventHandler(this.UseDrawingControlMenuItem_Click);
			this.UseViewerControlMenuItem.Index = 7;
			this.UseViewerControlMenuItem.Text = "Use &Viewer Control";
			this.UseViewerControlMenuItem.Click += new System.EventHandler(this.UseViewerControlMenuItem_Click);
			// 
			// ReportMenuItem
			// 
			this.ReportMenuItem.Index = 2;
			this.ReportMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.PreviewMenuItem,
																					 this.SaveAsHtmlMenuItem,
																					 this.SaveAsMhtMenuItem});
			this.ReportMenuItem.Text = "&Report";
			this.PreviewMenuItem.Index = 0;
			this.PreviewMenuItem.Text = "&Preview";
			this.PreviewMenuItem.Click += new System.EventHandler(this.PreviewMenuItem_Click);
			this.SaveAsHtmlMenuItem.Index = 1;
			this.SaveAsHtmlMenuItem.Text = "Save as &HTML...";
			this.SaveAsHtmlMenuItem.Click += new System.EventHandler(this.SaveAsHtmlMenuItem_Click);
			this.SaveAsMhtMenuItem.Index = 2;
			this.SaveAsMhtMenuItem.Text = "Save as &MHT...";
			this.SaveAsMhtMenuItem.Click += new System.EventHandler(this.SaveAsMhtMenuItem_Click);
			// 
			// ToolsMenuItem
			// 
			this.ToolsMenuItem.Index = 3;
			this.ToolsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.OptionsMenuItem,
																					 this.FontMenuItem});
			this.ToolsMenuItem.Text = "&Tools";
			this.OptionsMenuItem.Index = 0;
			this.OptionsMenuItem.Text = "&Options...";
			this.OptionsMenuItem.Click += new System.EventHandler(this.OptionsMenuItem_Click);
			this.FontMenuItem.Index = 1;
			this.FontMenuItem.Text = "&Font...";
			this.FontMenuItem.Click += new System.EventHandler(this.FontMenuItem_Click);
			// 
			// DatabaseMenuItem
			// 
			this.DatabaseMenuItem.Index = 4;
			this.DatabaseMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.OnlineModeMenuItem,
																					 this.DatabaseSeparatorMenuItem,
																					 this.LoadProductsMenuItem,
																					 this.UploadProductsMenuItem,
																					 this.UploadThreatModelMenuItem,
																					 this.DownloadThreatModelMenuItem,
																					 this.PlaceModelMenuItem});
			this.DatabaseMenuItem.Text = "&Database";
			this.OnlineModeMenuItem.Index = 0;
			this.OnlineModeMenuItem.Text = "&Online Mode";
			this.OnlineModeMenuItem.Click += new System.EventHandler(this.DatabaseMenuItem_Click);
			this.DatabaseSeparatorMenuItem.Index = 1;
			this.DatabaseSeparatorMenuItem.Text = "-";
			this.LoadProductsMenuItem.Index = 2;
			this.LoadProductsMenuItem.Text = "&Load Products and Users";
			this.LoadProductsMenuItem.Click += new System.EventHandler(this.DatabaseMenuItem_Click);
			this.UploadProductsMenuItem.Index = 3;
			this.UploadProductsMenuItem.Text = "&Upload Products and Users";
			this.UploadProductsMenuItem.Click += new System.EventHandler(this.DatabaseMenuItem_Click);
			this.UploadThreatModelMenuItem.Index = 4;
			this.UploadThreatModelMenuItem.Text = "Upload &Threat Model";
			this.UploadThreatModelMenuItem.Click += new System.EventHandler(this.DatabaseMenuItem_Click);
			this.DownloadThreatModelMenuItem.Index = 5;
			this.DownloadThreatModelMenuItem.Text = "&Download Threat Model";
			this.DownloadThreatModelMenuItem.Click += new System.EventHandler(this.DatabaseMenuItem_Click);
			this.PlaceModelMenuItem.Index = 6;
			this.PlaceModelMenuItem.Text = "&Place Open Model under Selected Feature Area";
			this.PlaceModelMenuItem.Click += new System.EventHandler(this.PlaceModelMenuItem_Click);
			// 
			// TreeView
			// 
			this.TreeView.AllowDrop = true;
			this.TreeView.Dock = System.Windows.Forms.DockStyle.Left;
			this.TreeView.HideSelection = false;
			this.TreeView.ImageList = this.TreeImageList;
			this.TreeView.Name = "TreeView";
			this.TreeView.Size = new System.Drawing.Size(240, 553);
			this.TreeView.TabIndex = 0;
			this.TreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
			this.TreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeView_ItemDrag);
			this.TreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeView_DragOver);
			this.TreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeView_DragDrop);
			// 
			// Splitter
			// 
			this.Splitter.Location = new System.Drawing.Point(240, 0);
			this.Splitter.Name = "Splitter";
			this.Splitter.Size = new System.Drawing.Size(3, 553);
			this.Splitter.TabIndex = 1;
			this.Splitter.TabStop = false;
			// 
			// EditorPanel
			// 
			this.EditorPanel.AutoScroll = true;
			this.EditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.EditorPanel.Name = "EditorPanel";
			this.EditorPanel.TabIndex = 2;
			// 
			// AutoSaveTimer
			// 
			this.AutoSaveTimer.Tick += new System.EventHandler(this.AutoSaveTimer_Tick);
			// 
			// TMGuiMainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 553);
			this.Controls.Add(this.EditorPanel);
			this.Controls.Add(this.Splitter);
			this.Controls.Add(this.TreeView);
			this.Menu = this.MainMenu;
			this.Name = "TMGuiMainForm";
			this.Text = "Threat Modeling";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.TMGuiMainForm_Closing);
			this.Load += new System.EventHandler(this.TMGuiMainForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Member functions
		/// <summary>
		/// Makes d the open document: its per-document options become the user settings of the same
		/// names, and the tree is built anew.
		/// </summary>
		private void SetDocument(TMDocumentData d)
		{
			// The old editor is unloaded before tmData changes, so UnloadDfd writes into the
			// document it was loaded from.
			UnloadEditor();
			// The old model is unhooked first; otherwise its later changes would still mark the
			// new document as changed.
			if (hookedModel != null)
				hookedModel.Changed -= new EventHandler(ThreatModel_Changed);
			tmData = d;
			hookedModel = tmData.ThreatModel;
			hookedModel.Changed += new EventHandler(ThreatModel_Changed);
			// A newly set document counts as unchanged.
			modelChanged = false;

			// Per-document options override the user settings. A configuration that is not a
			// TMGuiThreatModelConfig leaves the settings as they are.
			TMGuiThreatModelConfig c = tmData.ThreatModelDocument.Configuration as TMGuiThreatModelConfig;
			if (c != null)
			{
				// Both casts need the entries to hold bool values.
				regConfig.ObjectsConfig.ShowInactive = (bool)c["ShowInactive"];
				regConfig.ObjectsConfig.AllowMitigationAtThreat = (bool)c["AllowMitigationAtThreat"];
			}
			ShowInactiveMenuItem.Checked = regConfig.ObjectsConfig.ShowInactive;
			AllowMitigationAtThreatMenuItem.Checked = regConfig.ObjectsConfig.AllowMitigationAtThreat;

			// Clearing first keeps UpdateTree from keeping nodes of the previous document.
			TreeView.Nodes.Clear();
			UpdateTree();
			// Setting SelectedNode raises AfterSelect, which shows the root's editor.
			if (TreeView.Nodes.Count > 0)
				TreeView.SelectedNode = TreeView.Nodes[0];
			UpdateRecentFiles();
			UpdateTitle();
		}

		private void SetDocumentOption(string name, bool value)
		{
			// Without a TMGuiThreatModelConfig, the option lives only in the user settings.
			TMGuiThreatModelConfig c = tmData.ThreatModelDocument.Configuration as TMGuiThreatModelConfig;
			if (c != null)
				c[name] = value;
		}

		private static ArrayList FindNodes(TreeNodeCollection nodes, object tag, ArrayList found)
		{
			foreach (TreeNode tn in nodes)
			{
				// A node matches when it is the tag itself or holds it in Tag, which lets
				// UpdateAndTreeSelect pass either kind.
				if (tn == tag || tn.Tag == tag)
					found.Add(tn);
				// The search goes on into the children after a match, so a node and its
				// descendants can both be collected.
				FindNodes(tn.Nodes, tag, found);
			}
			return found;
		}

		/// <summary>
		/// Shows the editor of the node's object, after the one before it is unloaded.
		/// </summary>
		private void ShowEditor(TreeNode tn)
		{
			UnloadEditor();
			object o = tn.Tag;
			Control c;
			// The first matching test wins. Anything unmatched, including a ThreatTree not under a
			// Threat, gets a PropertyGrid.
			if (o is Threat)
				c = new ThreatEditGui(tn, tmData, (Threat)o, this);
			else if (o is ThreatTarget)
				c = new ThreatTargetEditGui(tn, tmData, (ThreatTarget)o, this);
			else if (o is TypeAndArray)
				c = new DataGridGui(tn, tmData, (TypeAndArray)o, this);
			else if (o is DFD)
				c = CreateDfdEditor(tn, (DFD)o);
			else if (o is ThreatTree && tn.Parent != null && tn.Parent.Tag is Threat)
			{
				// The view is built from the parent Threat, not from the ThreatTree node's own
				// object.
				TMThreatTreeGraphicalVis vis = new TMThreatTreeGraphicalVis((Threat)tn.Parent.Tag, tmData);
				vis.DrawThreatTree();
				c = vis;
			}
			else
				c = CreatePropertyGrid(o);
			// The graphical view keeps its own size, so the panel's AutoScroll can scroll it.
			// Every other editor fills the panel.
			if (!(c is TMThreatTreeGraphicalVis))
				c.Dock = DockStyle.Fill;
			editor = c;
			EditorPanel.Controls.Add(c);
		}

		private Control CreateDfdEditor(TreeNode tn, DFD dfd)
		{
			// Built-in SVG diagrams always get DfdEditGui. Other kinds follow the View menu: the
			// drawing control wins when both items are checked, and the download viewer is used
			// when neither is.
			if (dfd.DrawingType == DfdDrawingType.CustomSvgDfd)
				return CreateBuiltinDfdEditor(tn, dfd);
			IPelnotorControlBase dfdEditor;
			if (regConfig.ObjectsConfig.UsePelnotorDrawingControl)
				dfdEditor = new PelnotorDfdEditGui();
			else if (regConfig.ObjectsConfig.UsePelnotorViewerControl)
				dfdEditor = new PelnotorViewerEditGui();
			else
				dfdEditor = new PelnotorViewerDownloadGui();
			// All three choices are loaded through IPelnotorControlBase, then returned as a
			// Control.
			dfdEditor.LoadDfd(tn, tmData, dfd, this);
			return (Control)dfdEditor;
		}

		/// <summary>
		/// The one place where the editor of a built-in (CustomSvgDfd) diagram is made.
		/// </summary>
		private Control CreateBuiltinDfdEditor(TreeNode tn, DFD dfd)
		{
			DfdEditGui dfdEditor = new DfdEditGui();
			dfdEditor.LoadDfd(tn, tmData, dfd, this);
			return dfdEditor;
		}

		private Control CreatePropertyGrid(object o)
		{
			PropertyGrid pg = new PropertyGrid();
			pg.SelectedObject = o;
			// Edits in the grid refresh every node that shows the edited object.
			pg.PropertyValueChanged += new PropertyValueChangedEventHandler(PropertyGrid_PropertyValueChanged);
			return pg;
		}

		/// <summary>
		/// Unloads a diagram editor's drawing into its DFD, then removes the editor. Its disposal
		/// waits for the message loop, because the editor may be running the handler that asked
		/// for the change.
		/// </summary>
		private void UnloadEditor()
		{
			// A repeated call finds editor null and returns at once.
			if (editor == null)
				return;
			Control c = editor;
			// The field is cleared first, so a call reached from UnloadDfd or disposal finds no
			// current editor.
			editor = null;
			if (c is IPelnotorControlBase)
				((IPelnotorControlBase)c).UnloadDfd();
			EditorPanel.Controls.Remove(c);
			// Without a window handle there is nothing to post to and BeginInvoke would throw, so
			// the control is then disposed at once.
			if (IsHandleCreated)
				BeginInvoke(new MethodInvoker(c.Dispose));
			else
				c.Dispose();
		}

		private void FlushEditor()
		{
			// Only diagram editors are flushed; other editors are left as they are.
			if (editor is IPelnotorControlBase)
				((IPelnotorControlBase)editor).FlushDfd();
		}

		private bool SaveReport(string directory, string file, bool mht)
		{
			FlushEditor();
			TMDocumentData.TMSaveStruct s = new TMDocumentData.TMSaveStruct();
			s.Directory = directory;
			s.HtmlFile = file;
			// The XSLT named in the settings shapes the report. The mht flag picks the single-file
			// archive over HTML.
			s.XsltFile = regConfig.ObjectsConfig.DefaultXslt;
			return mht ? tmData.SaveThreatModelAsMht(s) : tmData.SaveThreatModelAsHtml(s);
		}

		private void ApplyAutoSave()
		{
			TMRegistryConfig.KnownConfig kc = regConfig.ObjectsConfig;
			// The timer is stopped first, so a changed interval takes effect. An option switched
			// off or a period of zero or less leaves it stopped.
			AutoSaveTimer.Enabled = false;
			if (kc.AutoSave && kc.AutoSaveSeconds > 0)
			{
				// Seconds are turned into milliseconds; for example, 300 seconds gives an interval
				// of 300000.
				AutoSaveTimer.Interval = kc.AutoSaveSeconds * 1000;
				AutoSaveTimer.Enabled = true;
			}
		}

		private void UpdateRecentFiles()
		{
			RecentFilesMenuItem.MenuItems.Clear();
			IList recent = regConfig.ObjectsConfig.RecentDocuments;
			// The list is walked from its end, so [a, b, c] shows c, b, a from the top.
			for (int i = recent.Count - 1; i >= 0; i--)
				RecentFilesMenuItem.MenuItems.Add(new MenuItem((string)recent[i], new EventHandler(RecentFileMenuItem_Click)));
			RecentFilesMenuItem.Enabled = recent.Count > 0;
		}

		private void UpdateTitle()
		{
			// Only the file name part is shown. For example, a changed C:\m\app.tmd gives "Threat
			// Modeling - app.tmd *".
			this.Text = "Threat Modeling - " + Path.GetFileName(tmData.ThreatModelFilename) + (modelChanged ? " *" : "");
		}

		/// <summary>
		/// Asks to save a changed model; false when the user cancels.
		/// </summary>
		private bool AskToSave()
		{
			if (!modelChanged)
				return true;
			// Yes proceeds only if the save succeeds, No discards the changes, and Cancel stops
			// the caller.
			DialogResult r = MessageBox.Show("The threat model has changed. Save it?", "Threat Modeling", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (r == DialogResult.Cancel)
				return false;
			if (r == DialogResult.Yes)
				return SaveCommand();
			return true;
		}

		private bool SaveCommand()
		{
			// A named document is saved in place. Otherwise Save acts as Save As, and a cancelled
			// name dialog returns false.
			if (fileNamed)
				return SaveFile(tmData.ThreatModelFilename);
			string f = AskFileName(new SaveFileDialog(), "Threat Models (*.tmd)|*.tmd|Compressed Threat Models (*.tmc)|*.tmc");
			return f != null && SaveFile(f);
		}

		private string AskFileName(FileDialog fd, string filter)
		{
			// "All files" is added after every filter. RestoreDirectory puts the current directory
			// back after the dialog closes.
			fd.Filter = filter + "|All files (*.*)|*.*";
			fd.RestoreDirectory = true;
			return fd.ShowDialog(this) == DialogResult.OK ? fd.FileName : null;
		}

		private void ShowError(Exception exc)
		{
			MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// The stored placement is set once the form has scaled itself to its font, so it is kept
		/// as it was; a first run has none and keeps the designer's size.
		/// </summary>
		private void TMGuiMainForm_Load(object sender, System.EventArgs e)
		{
			TMRegistryConfig.KnownConfig kc = regConfig.ObjectsConfig;
			if (kc.Size.IsEmpty)
				return;
			this.Location = kc.Location;
			this.Size = kc.Size;
			// A window that was stored minimized opens in the Normal state instead.
			if (kc.WindowState != FormWindowState.Minimized)
				this.WindowState = kc.WindowState;
		}

		private void TreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			ShowEditor(e.Node);
		}

		private void ThreatModel_Changed(object sender, EventArgs e)
		{
			// Only the first change after a load or save updates the title.
			if (!modelChanged)
			{
				modelChanged = true;
				UpdateTitle();
			}
		}

		private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			UpdateTreeObject(((PropertyGrid)s).SelectedObject);
		}

		private void ObjectsConfig_FontChanged(object sender, FontEventArgs e)
		{
			TreeView.Font = e.NewFont;
		}

		private void TreeView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			// The TreeNode itself is the drag data; DragOver and DragDrop read it back by its
			// type.
			DoDragDrop(e.Item, DragDropEffects.Move);
		}

		private void TreeView_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// The event gives screen coordinates, which are turned into tree coordinates to find
			// the node under the cursor.
			TreeNode target = TreeView.GetNodeAt(TreeView.PointToClient(new Point(e.X, e.Y)));
			// GetData gives null when the drag carries no TreeNode, and the drop is then refused.
			TreeNode dragged = (TreeNode)e.Data.GetData(typeof(TreeNode));
			ITMDropTarget dropTarget = target == null ? null : target.Tag as ITMDropTarget;
			// The effect stays None unless the target's object accepts the dragged node's object
			// under the current modifier.
			e.Effect = DragDropEffects.None;
			if (dropTarget != null && dragged != null && dropTarget.CanAccept(dragged.Tag, DropModifier(e)))
				e.Effect = DragDropEffects.Move;
		}

		private void TreeView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			TreeNode target = TreeView.GetNodeAt(TreeView.PointToClient(new Point(e.X, e.Y)));
			TreeNode dragged = (TreeNode)e.Data.GetData(typeof(TreeNode));
			if (target != null && dragged != null)
				DropOnNode(target, dragged.Tag, DropModifier(e));
		}

		/// <summary>
		/// Ctrl held while dropping asks for a copy.
		/// </summary>
		private eTMDropTargetModifier DropModifier(System.Windows.Forms.DragEventArgs e)
		{
			// In KeyState, bit 8 is the Ctrl key.
			return (e.KeyState & 8) != 0 ? eTMDropTargetModifier.Copy : eTMDropTargetModifier.Move;
		}

		private void AutoSaveTimer_Tick(object sender, System.EventArgs e)
		{
			AutoSave();
		}

		private void TMGuiMainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling the prompt keeps the window open.
			if (!AskToSave())
			{
				e.Cancel = true;
				return;
			}
			// The timer is stopped so no autosave runs during shutdown. The editor is unloaded so
			// its drawing returns to its DFD before the settings are written.
			AutoSaveTimer.Enabled = false;
			UnloadEditor();
			SaveSettings();
		}

		private void NewMenuItem_Click(object sender, System.EventArgs e)
		{
			if (AskToSave())
				NewFile();
		}

		private void NewFromTemplateMenuItem_Click(object sender, System.EventArgs e)
		{
			if (!AskToSave())
				return;
			string f = AskFileName(new OpenFileDialog(), "Threat Model templates (*.tmt)|*.tmt");
			if (f != null && !NewFromTemplate(f))
				MessageBox.Show("Couldn't create a threat model from " + f, "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void OpenMenuItem_Click(object sender, System.EventArgs e)
		{
			if (!AskToSave())
				return;
			string f = AskFileName(new OpenFileDialog(), "Threat Models (*.tmd;*.tmc)|*.tmd;*.tmc");
			if (f != null)
				OpenFileOrSay(f);
		}

		private void RecentFileMenuItem_Click(object sender, System.EventArgs e)
		{
			// The item's text is the path itself.
			string f = ((MenuItem)sender).Text;
			if (AskToSave())
				OpenFileOrSay(f);
		}

		private void SaveMenuItem_Click(object sender, System.EventArgs e)
		{
			SaveCommand();
		}

		private void SaveAsMenuItem_Click(object sender, System.EventArgs e)
		{
			string f = AskFileName(new SaveFileDialog(), "Threat Models (*.tmd)|*.tmd|Compressed Threat Models (*.tmc)|*.tmc");
			if (f != null && !SaveFile(f))
				MessageBox.Show("Couldn't save " + f, "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void SaveAsTemplateMenuItem_Click(object sender, System.EventArgs e)
		{
			string f = AskFileName(new SaveFileDialog(), "Threat Model templates (*.tmt)|*.tmt");
			if (f != null)
				SaveAsTemplate(f);
		}

		private void ExitMenuItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void ThreatModelViewMenuItem_Click(object sender, System.EventArgs e)
		{
			SetEditorMode(TMEditorMode.EditModeThreatModel);
		}

		private void ProductsViewMenuItem_Click(object sender, System.EventArgs e)
		{
			SetEditorMode(TMEditorMode.EditModeProduct);
		}

		private void ShowInactiveMenuItem_Click(object sender, System.EventArgs e)
		{
			// MenuItem doesn't toggle Checked by itself, so the handler flips it and passes the
			// new state on.
			ShowInactiveMenuItem.Checked = !ShowInactiveMenuItem.Checked;
			SetShowInactive(ShowInactiveMenuItem.Checked);
		}

		private void AllowMitigationAtThreatMenuItem_Click(object sender, System.EventArgs e)
		{
			AllowMitigationAtThreatMenuItem.Checked = !AllowMitigationAtThreatMenuItem.Checked;
			SetAllowMitigationAtThreat(AllowMitigationAtThreatMenuItem.Checked);
		}

		private void UseDrawingControlMenuItem_Click(object sender, System.EventArgs e)
		{
			UseDrawingControlMenuItem.Checked = !UseDrawingControlMenuItem.Checked;
			// This is read when the next diagram editor is made in CreateDfdEditor; an open editor
			// keeps its control.
			regConfig.ObjectsConfig.UsePelnotorDrawingControl = UseDrawingControlMenuItem.Checked;
		}

		private void UseViewerControlMenuItem_Click(object sender, System.EventArgs e)
		{
			UseViewerControlMenuItem.Checked = !UseViewerControlMenuItem.Checked;
			regConfig.ObjectsConfig.UsePelnotorViewerControl = UseViewerControlMenuItem.Checked;
		}

		private void PreviewMenuItem_Click(object sender, System.EventArgs e)
		{
			PreviewReport();
		}

		private void SaveAsHtmlMenuItem_Click(object sender, System.EventArgs e)
		{
			string f = AskFileName(new SaveFileDialog(), "HTML files (*.html)|*.html");
			if (f != null)
				SaveReportAsHtml(f);
		}

		private void SaveAsMhtMenuItem_Click(object sender, System.EventArgs e)
		{
			string f = AskFileName(new SaveFileDialog(), "Web archives (*.mht)|*.mht");
			if (f != null)
				SaveReportAsMht(f);
		}

		private void OptionsMenuItem_Click(object sender, System.EventArgs e)
		{
			Form dialog = new Form();
			TMGuiConfigControl configControl = new TMGuiConfigControl();
			Button ok = new Button();
			Button cancel = new Button();
			configControl.tmData = tmData;
			configControl.LoadValues();
			configControl.Location = new Point(0, 0);
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(136, 280);
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(224, 280);
			dialog.Text = "Options";
			dialog.ClientSize = new Size(312, 312);
			dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
			dialog.Controls.AddRange(new Control[] {ok, cancel, configControl});
			dialog.AcceptButton = ok;
			dialog.CancelButton = cancel;
			// Values are saved only on OK, and ApplyAutoSave then applies a changed autosave
			// setting. A form shown with ShowDialog isn't disposed on close, hence the Dispose
			// below.
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				configControl.SaveValues();
				ApplyAutoSave();
			}
			dialog.Dispose();
		}

		private void FontMenuItem_Click(object sender, System.EventArgs e)
		{
			FontDialog fd = new FontDialog();
			fd.Font = TreeView.Font;
			// Only the setting is written here; the tree's font is set in
			// ObjectsConfig_FontChanged.
			if (fd.ShowDialog(this) == DialogResult.OK)
				regConfig.ObjectsConfig.Font = fd.Font;
		}

		private void DatabaseMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				// ok stays true when a prompt or dialog is cancelled, so a cancel shows no
				// message.
				bool ok = true;
				// All five database items share this handler and are told apart by sender. The
				// last branch is Download, which first offers to save the open model.
				if (sender == OnlineModeMenuItem)
					ok = SetOnlineMode(!OnlineModeMenuItem.Checked);
				else if (sender == LoadProductsMenuItem)
				{
					ok = LoadProductsAndUsers();
					// Switches to the products view whether or not the load succeeded.
					SetEditorMode(TMEditorMode.EditModeProduct);
				}
				else if (sender == UploadProductsMenuItem)
				{
					// The dialog writes the chosen settings on OK; Cancel skips the upload.
					if (new TMGui.Forms.UploadProductsDialog(regConfig.ObjectsConfig).ShowDialog(this) == DialogResult.OK)
						ok = UploadProductsAndUsers();
				}
				else if (sender == UploadThreatModelMenuItem)
					ok = UploadThreatModel();
				else if (AskToSave())
					ok = DownloadThreatModel();
				// The hint about placing a new model is added only for model uploads and
				// downloads.
				if (!ok)
					MessageBox.Show("The database " + DataUtility.GetConfiguredDbName(tmData) + " could not be reached" + (sender == UploadThreatModelMenuItem || sender == DownloadThreatModelMenuItem ? ", or it does not hold the threat model. A new model is first placed under a feature area in the products and users view and uploaded with them." : "."), "Database", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception exc)
			{
				// Exceptions from the database commands are shown in a message box and go no
				// further.
				ShowError(exc);
			}
		}

		private void PlaceModelMenuItem_Click(object sender, System.EventArgs e)
		{
			ThreatModeling.Info.FeatureArea fa = TreeView.SelectedNode == null ? null : TreeView.SelectedNode.Tag as ThreatModeling.Info.FeatureArea;
			// Placing needs the products view and a selected FeatureArea; anything else gets a
			// hint instead.
			if (editorMode == TMEditorMode.EditModeProduct && fa != null)
				PlaceOpenModel(fa);
			else
				MessageBox.Show("Select a feature area in the products and users view first.", "Database", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		#endregion
	}
}
