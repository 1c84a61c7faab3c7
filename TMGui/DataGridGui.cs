using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ThreatModeling;

namespace TMGui
{
	/// <summary>
	/// Grid editor of one list of model objects. Its table name, columns, widths, read-only flags,
	/// column order and combo columns come from the TmDg attributes of the list's element type.
	/// </summary>
	public class DataGridGui : System.Windows.Forms.UserControl
	{
		#region private data
		System.Windows.Forms.TreeNode tn;
		TMDocumentData tmData;
		TypeAndArray ta;
		TMGuiMainForm mainForm;
		GridList list;
		Hashtable comboColumns = new Hashtable();
		ArrayList fillColumns = new ArrayList();
		private TMDataGrid DataGrid;
		private System.Windows.Forms.ToolBar ToolBar;
		private System.Windows.Forms.ToolBarButton NewButton;
		private System.Windows.Forms.ToolBarButton DeleteButton;
		private System.Windows.Forms.ContextMenu GridContextMenu;
		private System.Windows.Forms.MenuItem NewMenuItem;
		private System.Windows.Forms.MenuItem DeleteMenuItem;
		private System.ComponentModel.Container components = null;
		#endregion

		#region public methods
		/// <param name="tn">the list's tree node, or null for a grid inside another editor</param>
		/// <param name="ta">the list and the type of its elements</param>
		public DataGridGui(System.Windows.Forms.TreeNode tn, TMDocumentData tmData, TypeAndArray ta, TMGuiMainForm mainForm)
		{
			InitializeComponent();
			this.tn = tn;
			this.tmData = tmData;
			this.ta = ta;
			this.mainForm = mainForm;

			TmDgTableNameAttribute tableName = (TmDgTableNameAttribute)Attribute.GetCustomAttribute(ta.ObjectType, typeof(TmDgTableNameAttribute));
			list = new GridList(ta.ObjectType, tableName != null ? tableName.TableName : ta.ObjectType.Name);
			DataGrid.CaptionText = list.GetListName(null);
			DataGrid.TableStyles.Add(CreateTableStyle());
			RefreshRows();
		}

		/// <summary>
		/// True shows the grid's own tool bar with New and Delete; a grid inside another editor sets
		/// it false and offers them on its context menu only.
		/// </summary>
		public bool NegotiateToolBars
		{
			get { return ToolBar.Visible; }
			set { ToolBar.Visible = value; }
		}

		/// <summary>
		/// A caption in place of the table name.
		/// </summary>
		public string GridNameOverride
		{
			get { return DataGrid.CaptionText; }
			set { DataGrid.CaptionText = value; }
		}

		/// <summary>
		/// The objects in the grid's rows.
		/// </summary>
		public IList Rows
		{
			get { return list; }
		}

		/// <summary>
		/// Adds a new object to the node's list through the threat model, and a row for it.
		/// </summary>
		public object AddNewRow()
		{
			object o = tmData.ThreatModel.AddNew(ta.ObjectType, ta.Array);
			RefreshRows();
			mainForm.UpdateTree();
			return o;
		}

		/// <summary>
		/// Removes the objects through the threat model: an object stored in the database stays as
		/// inactive.
		/// </summary>
		public void DeleteObjects(IList objects)
		{
			foreach (object o in objects)
				tmData.ThreatModel.RemoveObject(o, ta.Array);
			RefreshRows();
			mainForm.UpdateTree();
		}

		/// <summary>
		/// The choices of a combo column for one row: the row's own, when it offers them, else the
		/// column attribute's.
		/// </summary>
		public object[] GetComboValues(object row, string columnName)
		{
			TmDgComboBoxColumnAttribute a = (TmDgComboBoxColumnAttribute)comboColumns[columnName];
			if (a == null)
				return null;
			if (row is IDataGridComboBoxValues)
				return ((IDataGridComboBoxValues)row).ComboBoxValues;
			return a.ComboValues;
		}
		#endregion

		#region Clean up
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(tmData != null && tmData.Config != null)
					tmData.Config.ObjectsConfig.FontChanged -= new FontEventHandler(ObjectsConfig_FontChanged);
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.DataGrid = new TMDataGrid();
			this.ToolBar = new System.Windows.Forms.ToolBar();
			this.NewButton = new System.Windows.Forms.ToolBarButton();
			this.DeleteButton = new System.Windows.Forms.ToolBarButton();
			this.GridContextMenu = new System.Windows.Forms.ContextMenu();
			this.NewMenuItem = new System.Windows.Forms.MenuItem();
			this.DeleteMenuItem = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.DataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// DataGrid
			// 
			this.DataGrid.AllowNavigation = false;
			this.DataGrid.ContextMenu = this.GridContextMenu;
			this.DataGrid.DataMember = "";
			this.DataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DataGrid.Name = "DataGrid";
			this.DataGrid.TabIndex = 0;
			this.DataGrid.AddNewItem += new System.EventHandler(this.DataGrid_AddNewItem);
			this.DataGrid.StopEditing += new System.EventHandler(this.DataGrid_StopEditing);
			this.DataGrid.CurrentCellChanged += new System.EventHandler(this.DataGrid_CurrentCellChanged);
			// 
			// ToolBar
			// 
			this.ToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.ToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.NewButton,
																					   this.DeleteButton});
			this.ToolBar.ButtonSize = new System.Drawing.Size(60, 22);
			this.ToolBar.DropDownArrows = true;
			this.ToolBar.Name = "ToolBar";
			this.ToolBar.ShowToolTips = true;
			this.ToolBar.TabIndex = 1;
			this.ToolBar.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.ToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar_ButtonClick);
			this.NewButton.Text = "New";
			this.NewButton.ToolTipText = "Add a new row";
			this.DeleteButton.Text = "Delete";
			this.DeleteButton.ToolTipText = "Delete the selected rows";
			// 
			// GridContextMenu
			// 
			this.GridContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.NewMenuItem,
																							this.DeleteMenuItem});
			this.NewMenuItem.Index = 0;
			this.NewMenuItem.Text = "&New";
			this.NewMenuItem.Click += new System.EventHandler(this.NewMenuItem_Click);
			this.DeleteMenuItem.Index = 1;
			this.DeleteMenuItem.Text = "&Delete";
			this.DeleteMenuItem.Click += new System.EventHandler(this.DeleteMenuItem_Click);
			// 
			// DataGridGui
			// 
			this.Controls.Add(this.DataGrid);
			this.Controls.Add(this.ToolBar);
			this.Name = "DataGridGui";
			this.Size = new System.Drawing.Size(472, 112);
			this.Load += new System.EventHandler(this.DataGridGui_Load);
			this.Resize += new System.EventHandler(this.DataGridGui_Resize);
			((System.ComponentModel.ISupportInitialize)(this.DataGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Member functions
		/// <summary>
		/// One column per property marked TmDgColumn, those named by TmDgColumnOrder first in that
		/// order, the others after them as the type declares them.
		/// </summary>
		private DataGridTableStyle CreateTableStyle()
		{
			DataGridTableStyle ts = new DataGridTableStyle();
			ts.MappingName = list.GetListName(null);
			ArrayList columns = new ArrayList();
			foreach (PropertyInfo pi in ta.ObjectType.GetProperties())
			{
				TmDgColumnAttribute a = (TmDgColumnAttribute)Attribute.GetCustomAttribute(pi, typeof(TmDgColumnAttribute));
				if (a == null)
					continue;
				DataGridColumnStyle cs;
				if (a is TmDgComboBoxColumnAttribute)
				{
					cs = new ComboBoxColumn(this);
					comboColumns[a.ColumnName] = a;
				}
				else if (pi.PropertyType == typeof(bool))
					cs = new DataGridBoolColumn();
				else
					cs = new DataGridTextBoxColumn();
				cs.MappingName = pi.Name;
				cs.HeaderText = a.ColumnName;
				cs.ReadOnly = a.ReadOnly || !pi.CanWrite;
				if (a.PreferredWidth > 0)
					cs.Width = a.PreferredWidth;
				else if (a.PreferredWidth == -2)
					fillColumns.Add(cs);
				columns.Add(cs);
			}
			TmDgColumnOrderAttribute order = (TmDgColumnOrderAttribute)Attribute.GetCustomAttribute(ta.ObjectType, typeof(TmDgColumnOrderAttribute));
			int next = 0;
			if (order != null)
				foreach (string name in order.Ordering)
					foreach (DataGridColumnStyle cs in columns)
						if (cs.HeaderText == name)
						{
							columns.Remove(cs);
							columns.Insert(next++, cs);
							break;
						}
			foreach (DataGridColumnStyle cs in columns)
				ts.GridColumnStyles.Add(cs);
			return ts;
		}

		/// <summary>
		/// Reads the node's list again after objects were added or removed; the grid is bound to the
		/// new copy.
		/// </summary>
		private void RefreshRows()
		{
			list = new GridList(ta.ObjectType, list.GetListName(null));
			list.AddRange(ta.Array);
			DataGrid.DataSource = list;
		}

		private ArrayList SelectedObjects()
		{
			ArrayList selected = new ArrayList();
			for (int i = 0; i < list.Count; i++)
				if (DataGrid.IsSelected(i))
					selected.Add(list[i]);
			if (selected.Count == 0 && DataGrid.CurrentRowIndex >= 0 && DataGrid.CurrentRowIndex < list.Count)
				selected.Add(list[DataGrid.CurrentRowIndex]);
			return selected;
		}

		private void NewCommand()
		{
			object o = AddNewRow();
			if (o != null)
				DataGrid.CurrentCell = new DataGridCell(list.IndexOf(o), 0);
		}

		private void DeleteCommand()
		{
			ArrayList selected = SelectedObjects();
			if (selected.Count > 0 && MessageBox.Show("Are you sure you want to delete this?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				DeleteObjects(selected);
		}
		#endregion

		#region Event Handlers
		private void DataGridGui_Load(object sender, System.EventArgs e)
		{
			if(tmData != null && tmData.Config != null)
			{
				foreach(Control c in Controls)
					c.Font = tmData.Config.ObjectsConfig.Font;
				tmData.Config.ObjectsConfig.FontChanged += new FontEventHandler(ObjectsConfig_FontChanged);
			}
		}

		/// <summary>
		/// Columns of width -2 share what the others leave of the grid's width.
		/// </summary>
		private void DataGridGui_Resize(object sender, System.EventArgs e)
		{
			if (fillColumns.Count == 0)
				return;
			int rest = DataGrid.ClientSize.Width - DataGrid.RowHeaderWidth - SystemInformation.VerticalScrollBarWidth - 4;
			foreach (DataGridColumnStyle cs in DataGrid.TableStyles[0].GridColumnStyles)
				if (!fillColumns.Contains(cs))
					rest -= cs.Width;
			foreach (DataGridColumnStyle cs in fillColumns)
				cs.Width = Math.Max(75, rest / fillColumns.Count);
		}

		/// <summary>
		/// Tab on the last cell: a new row, and the tab then moves into it.
		/// </summary>
		private void DataGrid_AddNewItem(object sender, System.EventArgs e)
		{
			DataGridCell cell = DataGrid.CurrentCell;
			DataGrid.EndEdit(DataGrid.TableStyles[0].GridColumnStyles[cell.ColumnNumber], cell.RowNumber, false);
			AddNewRow();
			DataGrid.CurrentCell = cell;
		}

		private void DataGrid_StopEditing(object sender, System.EventArgs e)
		{
			DataGrid.Editing = false;
		}

		/// <summary>
		/// Moving to a cell starts editing, and names edited in the row before show in the tree.
		/// </summary>
		private void DataGrid_CurrentCellChanged(object sender, System.EventArgs e)
		{
			DataGrid.Editing = true;
			mainForm.UpdateTree();
		}

		private void ToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == NewButton)
				NewCommand();
			else
				DeleteCommand();
		}

		private void NewMenuItem_Click(object sender, System.EventArgs e)
		{
			NewCommand();
		}

		private void DeleteMenuItem_Click(object sender, System.EventArgs e)
		{
			DeleteCommand();
		}

		private void ObjectsConfig_FontChanged(object sender, FontEventArgs e)
		{
			foreach(Control c in Controls)
				c.Font = e.NewFont;
		}
		#endregion

		/// <summary>
		/// The grid's rows: a copy of the node's list that names the element type's properties, so
		/// the columns are known even while the list is empty.
		/// </summary>
		private class GridList : ArrayList, ITypedList
		{
			private Type type;
			private string name;

			public GridList(Type type, string name)
			{
				this.type = type;
				this.name = name;
			}

			public string GetListName(PropertyDescriptor[] listAccessors)
			{
				return name;
			}

			public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
			{
				return TypeDescriptor.GetProperties(type);
			}
		}

		/// <summary>
		/// A text column that edits through a drop-down list of the row's choices.
		/// </summary>
		private class ComboBoxColumn : DataGridTextBoxColumn
		{
			private DataGridGui owner;
			private ComboBox comboBox = new ComboBox();
			private CurrencyManager source;
			private int rowNum;

			public ComboBoxColumn(DataGridGui owner)
			{
				this.owner = owner;
				comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				comboBox.Visible = false;
				comboBox.SelectionChangeCommitted += new EventHandler(ComboBox_SelectionChangeCommitted);
			}

			protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
			{
				if (readOnly || ReadOnly)
				{
					base.Edit(source, rowNum, bounds, readOnly, displayText, cellIsVisible);
					return;
				}
				this.source = source;
				this.rowNum = rowNum;
				comboBox.Items.Clear();
				object[] values = owner.GetComboValues(source.List[rowNum], HeaderText);
				if (values != null)
					comboBox.Items.AddRange(values);
				comboBox.SelectedItem = GetColumnValueAtRow(source, rowNum);
				if (comboBox.Parent == null)
					DataGridTableStyle.DataGrid.Controls.Add(comboBox);
				comboBox.Bounds = bounds;
				comboBox.Visible = cellIsVisible;
				comboBox.BringToFront();
				comboBox.Focus();
			}

			protected override void ConcedeFocus()
			{
				comboBox.Visible = false;
				base.ConcedeFocus();
			}

			private void ComboBox_SelectionChangeCommitted(object sender, EventArgs e)
			{
				SetColumnValueAtRow(source, rowNum, comboBox.SelectedItem);
				comboBox.Visible = false;
				Invalidate();
				owner.mainForm.UpdateTree();
			}
		}
	}
}
