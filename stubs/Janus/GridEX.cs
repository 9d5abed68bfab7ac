// Stand-in for the Janus GridEX grid (vendor assembly not available): a DataGridView-based replacement.
//
// Layout string (GridEXLayout.LayoutString, read from each form's .resx) is plain XML, one <Column> per
// grid column, in display order:
//
//   <Layout>
//     <Column Key="mahh" Caption="Mã hàng" DataMember="mahh" Width="80" />
//     <Column Key="soluong" Caption="Số lượng" Format="#,##0.##" Total="Sum" />
//     <Column Key="dain" Caption="Đã in" CheckBox="True" />
//     <Column Key="oid" Visible="False" />
//   </Layout>
//
//   Key        required; the name used by RootTable.Columns[key], GetValue(key), Cells[key]
//              (looked up without regard to case).
//   Caption    header text (default Key).
//   DataMember the data column shown (default Key). A column whose data member is missing from the
//              bound data is not shown; data columns that no layout column names are not shown.
//   Width      pixels (optional; a weight when ColumnAutoResize is on).
//   Visible    True/False (default True).
//   Format     .NET format string for the cells and the total (optional).
//   Total      "Sum" or "Count" (optional): shown in the total row under the grid, returned by
//              GetTotalRow().Cells[key].Value.
//   CheckBox   True: the cell is a check box (bool columns, or numeric 0/1 columns).
// An empty layout shows every column of the data. The same format serves the MultiColumnCombo and
// CheckedComboBox drop-downs.
//
// The grid binds through the form's BindingContext, so controls bound to the same DataSource follow
// the grid's current row. RootTable.AllowEdit: True lets every selectable cell be edited, False none,
// Default (not set) only the check-box cells. Grouping is left out: CollapseGroups, ExpandRecords and
// CollapseRecords change nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Janus.Windows.GridEX
{
    public enum AggregateFunction { Count, Sum }
    public enum AlphaMode { Default, UseAlpha, NoAlpha, Translucent }
    public enum BackgroundGradientMode { Vertical, ForwardDiagonal }
    public enum ButtonAppearance { Default, Regular }
    public enum ComboStyle { DropDownList }
    public enum EnterKeyBehavior { NextCell, TabToNextBand, TabToNextColumn }
    public enum FilterConditionOperator { Contains }
    public enum FilterMode { None, Automatic }
    public enum GroupTotals { Always, ShowAlways }
    public enum HideSelection { Highlight }
    public enum InheritableBoolean { Default, True, False }
    public enum NumericEditNullBehavior { AllowDBNull, ZeroValue }
    public enum NumericEditValueType { Decimal, Double, Int32, UInt16 }
    public enum RowType { Record, TotalRow }
    public enum SortOrder { None, Ascending, Descending }
    public enum TextAlignment { Near, Far }
    public enum TotalRowPosition { BottomFixed }
    public enum UpdateMode { CellUpdate, NewRecord }
    public enum VisualStyle { Office2007, Office2010 }

    public class GridEXLayout
    {
        public string LayoutString { get; set; }
    }

    public class GridEXFormatStyle
    {
        public Color BackColor { get; set; }
        public AlphaMode BackColorAlphaMode { get; set; }
        public Color BackColorGradient { get; set; }
        public BackgroundGradientMode BackgroundGradientMode { get; set; }
        public Color ForeColor { get; set; }
    }

    public class GridEXEditorsControlStyle
    {
        public ButtonAppearance ButtonAppearance { get; set; }
    }

    public class GridEXColumn
    {
        private bool visible = true;
        private bool selectable = true;

        public string Key { get; set; }
        public string Caption { get; set; }
        public string DataMember { get; set; }
        public int Width { get; set; }
        public string Format { get; set; }
        public AggregateFunction? Total { get; set; }
        public bool CheckBox { get; set; }
        public SortOrder SortOrder { get; set; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Owner?.ApplyColumnState(); }
        }

        public bool Selectable
        {
            get { return selectable; }
            set { selectable = value; Owner?.ApplyColumnState(); }
        }

        internal GridEX Owner { get; set; }
        internal DataGridViewColumn GridColumn { get; set; }
        internal Type DataType { get; set; }
        internal bool Editable { get; set; }
        internal bool IsCheck { get; set; }
    }

    public class GridEXColumnCollection : Collection<GridEXColumn>
    {
        public GridEXColumn this[string key]
        {
            get { return this.FirstOrDefault(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    public class GridEXSortKey
    {
        /// <summary>
        /// This constructor is internal here, so only SortKeys below creates sort keys. The Janus
        /// library lets callers create a GridEXSortKey themselves.
        /// </summary>
        internal GridEXSortKey(GridEXColumn column)
        {
            Column = column;
        }

        public GridEXColumn Column { get; }
    }

    public class GridEXSortKeyCollection : ReadOnlyCollection<GridEXSortKey>
    {
        internal GridEXSortKeyCollection(IList<GridEXSortKey> keys) : base(keys)
        {
        }
    }

    public class GridEXTable
    {
        private InheritableBoolean allowEdit;

        internal GridEXTable(GridEX owner)
        {
            Owner = owner;
        }

        internal GridEX Owner { get; }

        public GridEXColumnCollection Columns { get; } = new GridEXColumnCollection();

        public InheritableBoolean AllowEdit
        {
            get { return allowEdit; }
            set { allowEdit = value; Owner.ApplyColumnState(); }
        }

        /// <summary>The column the user sorted by (header click), if any.</summary>
        public GridEXSortKeyCollection SortKeys
        {
            // A new read-only collection is built on every read from the columns whose SortOrder
            // is not None, so keys cannot be added to it and it only reports a header-click sort.
            // In the Janus grid, adding a GridEXSortKey to RootTable.SortKeys sorts the grid by
            // that column.
            get
            {
                List<GridEXSortKey> keys = Columns.Where(c => c.SortOrder != SortOrder.None)
                    .Select(c => new GridEXSortKey(c)).ToList();
                return new GridEXSortKeyCollection(keys);
            }
        }
    }

    public class GridEXCell
    {
        private readonly GridEXRow row;
        private readonly string key;

        internal GridEXCell(GridEXRow row, string key)
        {
            this.row = row;
            this.key = key;
        }

        public object Value
        {
            get { return row.GetValue(key); }
            set { row.SetValue(key, value); }
        }
    }

    public class GridEXCellCollection
    {
        private readonly GridEXRow row;

        internal GridEXCellCollection(GridEXRow row)
        {
            this.row = row;
        }

        public GridEXCell this[string columnKey]
        {
            get { return new GridEXCell(row, columnKey); }
        }
    }

    public class GridEXRow
    {
        private readonly GridEX owner;

        internal GridEXRow(GridEX owner, object item, RowType rowType)
        {
            this.owner = owner;
            DataRow = item;
            RowType = rowType;
        }

        /// <summary>The bound item: a DataRowView for a DataTable or DataView source.</summary>
        public object DataRow { get; }
        public RowType RowType { get; }
        public GridEXCellCollection Cells { get { return new GridEXCellCollection(this); } }

        internal object GetValue(string key)
        {
            if (RowType == RowType.TotalRow)
            {
                GridEXColumn column = owner.RootTable.Columns[key];
                return column?.Total == null ? null : owner.GetTotal(column, column.Total.Value);
            }
            return owner.ReadField(DataRow, key);
        }

        internal void SetValue(string key, object value)
        {
            if (RowType == RowType.Record)
            {
                owner.WriteField(DataRow, key, value);
            }
        }
    }

    public class GridEX : Control, ISupportInitialize
    {
        private readonly DataGridView grid;
        private readonly Panel totalBar;
        private GridEXLayout layout;
        private object dataSource;
        private CurrencyManager cm;
        private IBindingList boundList;
        private int lastCount;
        private object lastCurrent;
        private InheritableBoolean totalRow;
        private InheritableBoolean rowHeaders;
        private bool columnAutoResize;
        private bool fitting;
        private bool binding;

        public GridEX()
        {
            RootTable = new GridEXTable(this);
            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                RowHeadersVisible = false,
                BackgroundColor = SystemColors.Window
            };
            grid.DataError += (s, e) => e.ThrowException = false;
            grid.Click += (s, e) => OnClick(e);
            grid.Sorted += (s, e) => UpdateSortOrder();
            grid.CellPainting += PaintCheckBox;
            grid.CellMouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    ToggleCheckBox(e.RowIndex, e.ColumnIndex);
                }
            };
            grid.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Space && grid.CurrentCell != null)
                {
                    ToggleCheckBox(grid.CurrentCell.RowIndex, grid.CurrentCell.ColumnIndex);
                }
            };
            grid.Resize += (s, e) => FitColumns();
            grid.Scroll += (s, e) => totalBar.Invalidate();
            grid.ColumnWidthChanged += (s, e) => totalBar.Invalidate();
            totalBar = new Panel { Dock = DockStyle.Bottom, Height = 22, Visible = false, BackColor = SystemColors.Control };
            totalBar.Paint += PaintTotals;
            Controls.Add(grid);
            Controls.Add(totalBar);
        }

        protected override Size DefaultSize
        {
            get { return new Size(200, 100); }
        }

        public event EventHandler RowCountChanged;
        public event EventHandler SelectionChanged;

        public GridEXTable RootTable { get; set; }

        public GridEXLayout DesignTimeLayout
        {
            get { return layout; }
            set
            {
                layout = value;
                RootTable.Columns.Clear();
                foreach (GridEXColumn column in ParseLayout(value?.LayoutString))
                {
                    column.Owner = this;
                    RootTable.Columns.Add(column);
                }
                Bind();
            }
        }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                Bind();
            }
        }

        /// <summary>Index of the current row, -1 when there is none.</summary>
        public int Row
        {
            get { return cm == null || cm.Count == 0 ? -1 : cm.Position; }
            set
            {
                if (cm != null && value >= 0 && value < cm.Count)
                {
                    cm.Position = value;
                }
            }
        }

        public int RowCount { get { return cm?.Count ?? 0; } }
        /// <summary>
        /// This always equals RowCount because the stub never makes group rows. In the Janus grid,
        /// RowCount also counts group header rows while records are grouped, and RecordCount counts
        /// only records.
        /// </summary>
        public int RecordCount { get { return RowCount; } }

        public bool ColumnAutoResize
        {
            get { return columnAutoResize; }
            set
            {
                columnAutoResize = value;
                FitColumns();
            }
        }

        public InheritableBoolean RowHeaders
        {
            get { return rowHeaders; }
            set
            {
                rowHeaders = value;
                grid.RowHeadersVisible = value == InheritableBoolean.True;
                FitColumns();
            }
        }

        public InheritableBoolean TotalRow
        {
            get { return totalRow; }
            set
            {
                totalRow = value;
                UpdateTotalBar();
            }
        }

        // Designer values kept as they are.
        public bool AcceptsEscape { get; set; }
        /// <summary>
        /// Nothing in this stub reads the properties from AcceptsEscape down to VisualStyleManager,
        /// so setting them changes nothing on screen. In the Janus grid, GroupByBoxVisible shows
        /// the group-by box, FilterMode Automatic adds a filter row and RecordNavigator shows a
        /// record navigator. FrozenColumns keeps that many left columns in place while scrolling,
        /// and the format styles and visual style set the grid's colors.
        /// </summary>
        public string BuiltInTextsData { get; set; }
        public FilterConditionOperator DefaultFilterRowComparison { get; set; }
        public GridEXEditorsControlStyle EditorsControlStyle { get; } = new GridEXEditorsControlStyle();
        public EnterKeyBehavior EnterKeyBehavior { get; set; }
        public FilterMode FilterMode { get; set; }
        public GridEXFormatStyle FocusCellFormatStyle { get; } = new GridEXFormatStyle();
        public int FrozenColumns { get; set; }
        public bool GroupByBoxVisible { get; set; }
        public GroupTotals GroupTotals { get; set; }
        public GridEXFormatStyle HeaderFormatStyle { get; } = new GridEXFormatStyle();
        public HideSelection HideSelection { get; set; }
        public bool Hierarchical { get; set; }
        public bool RecordNavigator { get; set; }
        public InheritableBoolean RepeatHeaders { get; set; }
        public GridEXFormatStyle SelectedFormatStyle { get; } = new GridEXFormatStyle();
        public TotalRowPosition TotalRowPosition { get; set; }
        public UpdateMode UpdateMode { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public Janus.Windows.Common.VisualStyleManager VisualStyleManager { get; set; }

        internal IList DataList { get { return cm?.List; } }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void CollapseGroups()
        {
        }

        public void CollapseRecords()
        {
        }

        public void ExpandRecords()
        {
        }

        /// <summary>The current row, or null when the grid has none.</summary>
        public GridEXRow GetRow()
        {
            int row = Row;
            return row < 0 ? null : new GridEXRow(this, cm.List[row], RowType.Record);
        }

        /// <summary>Every row the grid shows, in the order shown.</summary>
        public GridEXRow[] GetDataRows()
        {
            if (cm == null)
            {
                return new GridEXRow[0];
            }
            return cm.List.Cast<object>().Select(item => new GridEXRow(this, item, RowType.Record)).ToArray();
        }

        public GridEXRow GetTotalRow()
        {
            return new GridEXRow(this, null, RowType.TotalRow);
        }

        public object GetTotal(GridEXColumn column, AggregateFunction function)
        {
            IList list = DataList;
            if (list == null)
            {
                return function == AggregateFunction.Count ? (object)0 : 0m;
            }
            if (function == AggregateFunction.Count)
            {
                return list.Count;
            }
            decimal sum = 0m;
            foreach (object item in list)
            {
                object value = ReadField(item, column.Key);
                if (value != null && value != DBNull.Value)
                {
                    sum += Convert.ToDecimal(value, CultureInfo.CurrentCulture);
                }
            }
            return sum;
        }

        /// <summary>Value of the column in the current row; null when there is no current row.</summary>
        public object GetValue(string columnKey)
        {
            GridEXRow row = GetRow();
            return row == null ? null : ReadField(row.DataRow, columnKey);
        }

        public void SetValue(string columnKey, object value)
        {
            GridEXRow row = GetRow();
            if (row != null)
            {
                WriteField(row.DataRow, columnKey, value);
            }
        }

        /// <summary>Commits the cell being edited and the current row to the data source.</summary>
        public void UpdateData()
        {
            grid.EndEdit();
            cm?.EndCurrentEdit();
        }

        public void Refetch()
        {
            cm?.Refresh();
            grid.Refresh();
        }

        internal object ReadField(object item, string key)
        {
            PropertyDescriptor property = FindProperty(item, key);
            return property?.GetValue(item);
        }

        internal void WriteField(object item, string key, object value)
        {
            PropertyDescriptor property = FindProperty(item, key);
            if (property != null)
            {
                property.SetValue(item, value ?? DBNull.Value);
                grid.Refresh();
                totalBar.Invalidate();
            }
        }

        private PropertyDescriptor FindProperty(object item, string key)
        {
            if (item == null)
            {
                return null;
            }
            string member = RootTable.Columns[key]?.DataMember ?? key;
            return TypeDescriptor.GetProperties(item).Find(member, true);
        }

        internal void ApplyColumnState()
        {
            foreach (GridEXColumn column in RootTable.Columns)
            {
                DataGridViewColumn gridColumn = column.GridColumn;
                if (gridColumn == null)
                {
                    continue;
                }
                bool editable;
                switch (RootTable.AllowEdit)
                {
                    case InheritableBoolean.True:
                        editable = column.Selectable;
                        break;
                    case InheritableBoolean.False:
                        editable = false;
                        break;
                    default:
                        editable = column.Selectable && column.IsCheck;
                        break;
                }
                column.Editable = editable;
                gridColumn.ReadOnly = column.IsCheck || !editable;
                gridColumn.Visible = column.Visible;
            }
            FitColumns();
            totalBar.Invalidate();
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            if (dataSource != null)
            {
                Bind();
            }
        }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            grid.ContextMenuStrip = ContextMenuStrip;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            grid.Focus();
        }

        private void Bind()
        {
            // Reading BindingContext may make the form's context, which calls back here.
            if (binding)
            {
                return;
            }
            binding = true;
            try
            {
                BindNow();
            }
            finally
            {
                binding = false;
            }
        }

        private void BindNow()
        {
            IBindingList list = dataSource == null ? null : ListBindingHelper.GetList(dataSource) as IBindingList;
            if (!ReferenceEquals(list, boundList))
            {
                if (boundList != null)
                {
                    boundList.ListChanged -= KeepPositionInList;
                }
                boundList = list;
                if (boundList != null)
                {
                    // Subscribed before the CurrencyManager is made, so that it runs first.
                    boundList.ListChanged += KeepPositionInList;
                }
            }
            if (cm != null)
            {
                cm.PositionChanged -= OnPositionChanged;
                cm.ListChanged -= OnListChanged;
            }
            grid.DataSource = null;
            grid.Columns.Clear();
            foreach (GridEXColumn column in RootTable.Columns)
            {
                column.GridColumn = null;
                column.SortOrder = SortOrder.None;
            }
            cm = dataSource == null || BindingContext == null ? null : (CurrencyManager)BindingContext[dataSource];
            if (cm != null)
            {
                BuildColumns(cm.GetItemProperties());
                grid.DataSource = dataSource;
                ApplyColumnState();
                cm.PositionChanged += OnPositionChanged;
                cm.ListChanged += OnListChanged;
            }
            UpdateTotalBar();
            CheckRowCount();
            CheckSelection();
        }

        private void BuildColumns(PropertyDescriptorCollection properties)
        {
            if (RootTable.Columns.Count == 0)
            {
                foreach (PropertyDescriptor property in properties)
                {
                    RootTable.Columns.Add(new GridEXColumn { Key = property.Name, Caption = property.Name, DataMember = property.Name, Owner = this });
                }
            }
            foreach (GridEXColumn column in RootTable.Columns)
            {
                PropertyDescriptor property = properties.Find(column.DataMember, true);
                if (property == null)
                {
                    continue;
                }
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                DataGridViewColumn gridColumn = new DataGridViewTextBoxColumn();
                column.DataType = type;
                column.IsCheck = column.CheckBox || type == typeof(bool);
                if (IsNumeric(type) && !column.IsCheck)
                {
                    gridColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                gridColumn.Name = column.Key;
                gridColumn.HeaderText = column.Caption;
                gridColumn.DataPropertyName = property.Name;
                gridColumn.SortMode = DataGridViewColumnSortMode.Automatic;
                if (column.Width > 0)
                {
                    gridColumn.Width = column.Width;
                    gridColumn.FillWeight = column.Width;
                }
                if (!string.IsNullOrEmpty(column.Format))
                {
                    gridColumn.DefaultCellStyle.Format = column.Format;
                }
                column.GridColumn = gridColumn;
                grid.Columns.Add(gridColumn);
            }
        }

        private GridEXColumn ColumnAt(int index)
        {
            return index < 0 ? null : RootTable.Columns.FirstOrDefault(c => c.GridColumn != null && c.GridColumn.Index == index);
        }

        private static bool IsChecked(object value)
        {
            return value != null && value != DBNull.Value && Convert.ToDecimal(value, CultureInfo.InvariantCulture) != 0m;
        }

        // Check-box cells (bool columns, or numeric 0/1 columns) are drawn and toggled here.
        private void PaintCheckBox(object sender, DataGridViewCellPaintingEventArgs e)
        {
            GridEXColumn column = e.RowIndex < 0 ? null : ColumnAt(e.ColumnIndex);
            if (column == null || !column.IsCheck)
            {
                return;
            }
            e.PaintBackground(e.CellBounds, (e.State & DataGridViewElementStates.Selected) != 0);
            Rectangle box = new Rectangle(e.CellBounds.X + (e.CellBounds.Width - 13) / 2, e.CellBounds.Y + (e.CellBounds.Height - 13) / 2, 13, 13);
            ControlPaint.DrawCheckBox(e.Graphics, box, (IsChecked(e.Value) ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
            e.Handled = true;
        }

        private void ToggleCheckBox(int rowIndex, int columnIndex)
        {
            GridEXColumn column = rowIndex < 0 || cm == null || rowIndex >= cm.Count ? null : ColumnAt(columnIndex);
            if (column == null || !column.IsCheck || !column.Editable || !Enabled)
            {
                return;
            }
            object item = cm.List[rowIndex];
            bool on = !IsChecked(ReadField(item, column.Key));
            object value = column.DataType == typeof(bool) ? on : Convert.ChangeType(on ? 1 : 0, column.DataType, CultureInfo.InvariantCulture);
            WriteField(item, column.Key, value);
        }

        /// <summary>With ColumnAutoResize, shares the grid's width among the visible columns by their Width.</summary>
        private void FitColumns()
        {
            List<DataGridViewColumn> shown = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).ToList();
            if (!columnAutoResize || fitting || shown.Count == 0)
            {
                return;
            }
            int width = grid.ClientSize.Width - (grid.RowHeadersVisible ? grid.RowHeadersWidth : 0) - SystemInformation.VerticalScrollBarWidth - 2;
            float weights = shown.Sum(c => c.FillWeight);
            fitting = true;
            foreach (DataGridViewColumn gridColumn in shown)
            {
                gridColumn.Width = Math.Max(20, (int)(width * gridColumn.FillWeight / weights));
            }
            fitting = false;
        }

        private static bool IsNumeric(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        private static IEnumerable<GridEXColumn> ParseLayout(string layoutString)
        {
            if (string.IsNullOrWhiteSpace(layoutString))
            {
                yield break;
            }
            foreach (XElement element in XElement.Parse(layoutString).Elements("Column"))
            {
                string key = (string)element.Attribute("Key");
                string total = (string)element.Attribute("Total");
                yield return new GridEXColumn
                {
                    Key = key,
                    Caption = (string)element.Attribute("Caption") ?? key,
                    DataMember = (string)element.Attribute("DataMember") ?? key,
                    Width = (int?)element.Attribute("Width") ?? 0,
                    Visible = (bool?)element.Attribute("Visible") ?? true,
                    Format = (string)element.Attribute("Format"),
                    Total = string.IsNullOrEmpty(total) ? (AggregateFunction?)null : (AggregateFunction)Enum.Parse(typeof(AggregateFunction), total, true),
                    CheckBox = (bool?)element.Attribute("CheckBox") ?? false
                };
            }
        }

        /// <summary>
        /// When a reset (e.g. a RowFilter) leaves the current position past the end of the list, Mono's
        /// CurrencyManager pushes that position to its bindings before moving it and fails; the
        /// position (the manager's documented protected field) is brought into the list first.
        /// </summary>
        private void KeepPositionInList(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.Reset && cm != null && cm.Position >= cm.Count)
            {
                ListPosition?.SetValue(cm, cm.Count - 1);
            }
        }

        private static readonly System.Reflection.FieldInfo ListPosition =
            typeof(CurrencyManager).GetField("listposition", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            totalBar.Invalidate();
            CheckRowCount();
            CheckSelection();
        }

        private void OnPositionChanged(object sender, EventArgs e)
        {
            CheckSelection();
        }

        /// <summary>Raises SelectionChanged when the current row is another row than before.</summary>
        private void CheckSelection()
        {
            int row = Row;
            object current = row < 0 || row >= cm.List.Count ? null : cm.List[row];
            if (!ReferenceEquals(current, lastCurrent))
            {
                lastCurrent = current;
                // The controls bound to the list show the new row first: Mono pushes them in a
                // PositionChanged handler of their own, which may run after this one.
                if (current != null)
                {
                    foreach (Binding b in cm.Bindings) b.ReadValue();
                }
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void CheckRowCount()
        {
            int count = RowCount;
            if (count != lastCount)
            {
                lastCount = count;
                RowCountChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void UpdateSortOrder()
        {
            foreach (GridEXColumn column in RootTable.Columns)
            {
                column.SortOrder = SortOrder.None;
                if (column.GridColumn != null && column.GridColumn == grid.SortedColumn)
                {
                    column.SortOrder = grid.SortOrder == System.Windows.Forms.SortOrder.Descending ? SortOrder.Descending : SortOrder.Ascending;
                }
            }
        }

        private void UpdateTotalBar()
        {
            totalBar.Visible = totalRow != InheritableBoolean.False && RootTable.Columns.Any(c => c.Total != null);
            totalBar.Invalidate();
        }

        private void PaintTotals(object sender, PaintEventArgs e)
        {
            if (cm == null)
            {
                return;
            }
            foreach (GridEXColumn column in RootTable.Columns)
            {
                if (column.Total == null || column.GridColumn == null || !column.GridColumn.Visible)
                {
                    continue;
                }
                Rectangle cell = grid.GetColumnDisplayRectangle(column.GridColumn.Index, false);
                if (cell.Width == 0)
                {
                    continue;
                }
                object total = GetTotal(column, column.Total.Value);
                string text = total is IFormattable formattable ? formattable.ToString(column.Format, CultureInfo.CurrentCulture) : Convert.ToString(total);
                Rectangle bounds = new Rectangle(cell.X, 0, cell.Width - 3, totalBar.Height);
                TextRenderer.DrawText(e.Graphics, text, Font, bounds, ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
            }
        }
    }

    /// <summary>Reads and compares the values of bound items (DataRowView or plain objects).</summary>
    internal static class BoundItem
    {
        /// <summary>
        /// Lets a control's bound value property take null data: the binding's Format turns null and
        /// DBNull into nullShown (a value type property cannot take them).
        /// </summary>
        public static void ShowNullAs(Control control, string property, object nullShown)
        {
            control.DataBindings.CollectionChanged += (s, e) =>
            {
                Binding binding = e.Element as Binding;
                if (e.Action == CollectionChangeAction.Add && binding != null
                    && string.Equals(binding.PropertyName, property, StringComparison.OrdinalIgnoreCase))
                {
                    binding.Format += (s2, c) =>
                    {
                        if (c.Value == null || c.Value == DBNull.Value)
                        {
                            c.Value = nullShown;
                        }
                    };
                }
            };
        }

        public static object Field(object item, string member)
        {
            if (item == null || string.IsNullOrEmpty(member))
            {
                return item;
            }
            return TypeDescriptor.GetProperties(item).Find(member, true)?.GetValue(item);
        }

        public static bool Same(object a, object b)
        {
            if (a == null || b == null || a == DBNull.Value || b == DBNull.Value)
            {
                return false;
            }
            return a.Equals(b) || string.Equals(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture));
        }
    }
}
