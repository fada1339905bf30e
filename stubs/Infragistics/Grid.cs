// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid): a row model over the DataSource, shown in a DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Binds to a list (a DataTable, a BindingList, ...): one band with a column a property, one
    /// row a list item, sorted by the band's SortedColumns and, under OutlookGroupBy, grouped into
    /// group-by rows by its group-by columns. The rows are shown in a DataGridView, group-by rows as
    /// caption rows that open and close with a click on their sign or a double click.
    /// </summary>
    public class UltraGrid : Control, ISupportInitialize
    {
        private const int Indent = 16;
        private readonly GridView _view;
        private readonly UltraGridLayout _layout;
        private readonly Selected _selected;
        private object _dataSource;
        private IList _list;
        private RowsCollection _rows = new RowsCollection(new List<UltraGridRow>());
        private readonly List<UltraGridRow> _display = new List<UltraGridRow>();
        private UltraGridRow _activeRow;
        private int _suspended;
        private bool _binding;
        private bool _updatingView;

        public UltraGrid()
        {
            _layout = new UltraGridLayout(this);
            _selected = new Selected(this);
            // The view is always read-only, with no row headers and no row resizing, whatever the
            // layout's Override says. The Infragistics grid lets cells be edited by default and
            // shows row selectors according to its Override.
            _view = new GridView
            {
                Rebinding = Rebind,
                Dock = DockStyle.Fill,
                VirtualMode = true,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                BackgroundColor = SystemColors.Window,
                BorderStyle = System.Windows.Forms.BorderStyle.None,
            };
            _view.CellValueNeeded += View_CellValueNeeded;
            _view.CellPainting += View_CellPainting;
            _view.RowPostPaint += View_RowPostPaint;
            _view.SelectionChanged += View_SelectionChanged;
            _view.CellMouseClick += View_CellMouseClick;
            _view.CellDoubleClick += (sender, e) => Toggle(e.RowIndex);
            _view.ColumnHeaderMouseClick += View_ColumnHeaderMouseClick;
            Controls.Add(_view);
        }

        public event InitializeLayoutEventHandler InitializeLayout;
        public event InitializeRowEventHandler InitializeRow;
        public event InitializeGroupByRowEventHandler InitializeGroupByRow;
        public event AfterSelectChangeEventHandler AfterSelectChange;

        public UltraGridLayout DisplayLayout => _layout;
        public RowsCollection Rows => _rows;
        public Selected Selected => _selected;
        /// <summary>
        /// UpdateMode is stored and never read in this stub, since its cells cannot be edited.
        /// </summary>
        public UpdateMode UpdateMode { get; set; }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                DataBind();
            }
        }

        public UltraGridRow ActiveRow
        {
            get { return _activeRow; }
            set
            {
                _activeRow = value;
                ShowSelection();
            }
        }

        /// <summary>
        /// Builds the band and columns from the data source, raises InitializeLayout, then loads the rows.
        /// </summary>
        public void DataBind()
        {
            var oldList = _list as IBindingList;
            if (oldList != null)
            {
                oldList.ListChanged -= List_ListChanged;
            }
            var source = _dataSource as IListSource;
            _list = source != null ? source.GetList() : _dataSource as IList;
            // Only one band is built, from the item properties of the list itself. Infragistics
            // adds a child band for each child list or relation, so hierarchical data shows flat
            // here.
            var band = new UltraGridBand(this);
            if (_list != null)
            {
                foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(_list))
                {
                    band.Columns.Add(new UltraGridColumn(band, property, band.Columns.Count));
                }
            }
            var newList = _list as IBindingList;
            if (newList != null)
            {
                newList.ListChanged += List_ListChanged;
            }
            _layout.Bands = new ReadOnlyCollection<UltraGridBand>(new[] { band });
            _binding = true;
            try
            {
                if (_list != null)
                {
                    InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs());
                }
            }
            finally
            {
                _binding = false;
            }
            LoadRows();
        }

        public void SuspendRowSynchronization()
        {
            _suspended++;
        }

        public void ResumeRowSynchronization()
        {
            if (--_suspended == 0)
            {
                LoadRows();
            }
        }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            _view.ContextMenuStrip = ContextMenuStrip;
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_suspended > 0)
            {
                return;
            }
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                _view.Invalidate();
            }
            else
            {
                LoadRows();
            }
        }

        internal void LayoutChanged()
        {
            if (!_binding && _list != null)
            {
                LoadRows();
            }
        }

        internal void Repaint()
        {
            _view.Invalidate();
        }

        /// <summary>
        /// Makes a row for every list item and raises InitializeRow for it, sorts and groups the
        /// rows, raises InitializeGroupByRow for each group-by row and shows the result. Selection,
        /// the active row and open groups carry over by list item and group value.
        /// </summary>
        private void LoadRows()
        {
            var old = AllRows(_rows).ToList();
            var selected = new HashSet<object>(old.Where(r => r.IsSelected).Select(r => r.Identity));
            var expanded = new HashSet<object>(old.OfType<UltraGridGroupByRow>().Where(r => r.Expanded).Select(r => r.Identity));
            object active = _activeRow == null ? null : _activeRow.Identity;

            var rows = new List<UltraGridRow>();
            foreach (object item in (IEnumerable)_list ?? new object[0])
            {
                var row = new UltraGridRow(this, item);
                rows.Add(row);
                InitializeRow?.Invoke(this, new InitializeRowEventArgs(row));
            }
            UltraGridBand band = _layout.Bands.Count > 0 ? _layout.Bands[0] : null;
            List<UltraGridColumn> sorts = band == null ? new List<UltraGridColumn>() : band.SortedColumns.Columns;
            if (sorts.Count > 0)
            {
                rows = rows.OrderBy(r => r, Comparer<UltraGridRow>.Create((a, b) => CompareRows(a, b, sorts))).ToList();
            }
            var groupBy = _layout.ViewStyleBand == ViewStyleBand.OutlookGroupBy ? sorts.Where(c => c.IsGroupByColumn).ToList() : new List<UltraGridColumn>();
            _rows = new RowsCollection(Group(rows, groupBy, 0, null));

            _activeRow = null;
            foreach (UltraGridRow row in AllRows(_rows))
            {
                row.IsSelected = selected.Contains(row.Identity);
                var groupRow = row as UltraGridGroupByRow;
                if (groupRow != null)
                {
                    groupRow.Expanded = expanded.Contains(row.Identity);
                    OnInitializeGroupByRow(groupRow);
                }
                if (active != null && active.Equals(row.Identity))
                {
                    _activeRow = row;
                }
            }
            ShowColumns(band, groupBy.Count > 0);
            ShowRows();
        }

        private static int CompareRows(UltraGridRow a, UltraGridRow b, List<UltraGridColumn> sorts)
        {
            foreach (UltraGridColumn column in sorts)
            {
                int result = CompareValues(column.GetValue(a.ListObject), column.GetValue(b.ListObject));
                if (result != 0)
                {
                    return column.SortIndicator == SortIndicator.Descending ? -result : result;
                }
            }
            return 0;
        }

        private static int CompareValues(object a, object b)
        {
            bool noA = a == null || a is DBNull, noB = b == null || b is DBNull;
            if (noA || noB)
            {
                return noA == noB ? 0 : noA ? -1 : 1;
            }
            var comparable = a as IComparable;
            if (comparable != null && a.GetType() == b.GetType())
            {
                return comparable.CompareTo(b);
            }
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture);
        }

        private List<UltraGridRow> Group(List<UltraGridRow> rows, List<UltraGridColumn> groupBy, int level, UltraGridGroupByRow parent)
        {
            foreach (UltraGridRow row in rows)
            {
                row.Parent = parent;
            }
            if (level == groupBy.Count)
            {
                return rows;
            }
            UltraGridColumn column = groupBy[level];
            var groups = new List<UltraGridRow>();
            UltraGridGroupByRow group = null;
            foreach (UltraGridRow row in rows)
            {
                object value = column.GetValue(row.ListObject);
                if (group == null || CompareValues(group.Value, value) != 0)
                {
                    group = new UltraGridGroupByRow(this, column, value);
                    groups.Add(group);
                }
                group.Children.Add(row);
            }
            foreach (UltraGridGroupByRow groupRow in groups)
            {
                groupRow.Parent = parent;
                groupRow.Children = Group(groupRow.Children, groupBy, level + 1, groupRow);
                groupRow.Description = string.Format("{0}: {1} ({2} items)", column.Header.Caption, groupRow.Value, groupRow.Children.Count);
            }
            return groups;
        }

        internal static IEnumerable<UltraGridRow> AllRows(IEnumerable<UltraGridRow> rows)
        {
            foreach (UltraGridRow row in rows)
            {
                yield return row;
                var groupRow = row as UltraGridGroupByRow;
                if (groupRow != null)
                {
                    foreach (UltraGridRow child in AllRows(groupRow.Children))
                    {
                        yield return child;
                    }
                }
            }
        }

        internal void OnInitializeRow(UltraGridRow row)
        {
            var groupRow = row as UltraGridGroupByRow;
            if (groupRow != null)
            {
                OnInitializeGroupByRow(groupRow);
            }
            else if (InitializeRow != null)
            {
                InitializeRow(this, new InitializeRowEventArgs(row));
            }
        }

        private void OnInitializeGroupByRow(UltraGridGroupByRow row)
        {
            InitializeGroupByRow?.Invoke(this, new InitializeGroupByRowEventArgs(row));
        }

        /// <summary>
        /// Shows the band's columns that are not hidden, in VisiblePosition order; a group-by column
        /// is left out when it is HiddenWhenGroupBy. The view's columns stay while they are the same.
        /// </summary>
        private void ShowColumns(UltraGridBand band, bool grouped)
        {
            var columns = band == null ? new List<UltraGridColumn>() : band.Columns
                .Where(c => !c.Hidden && !(grouped && c.IsGroupByColumn && c.HiddenWhenGroupBy == DefaultableBoolean.True))
                .OrderBy(c => c.Header.VisiblePosition).ThenBy(c => c.Index).ToList();
            bool fill = _layout.AutoFitStyle == AutoFitStyle.ResizeAllColumns;
            _view.AutoSizeColumnsMode = fill ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            _view.ScrollBars = fill ? ScrollBars.Vertical : ScrollBars.Both;
            _view.MultiSelect = _layout.Override.SelectTypeRow != SelectType.Single;
            bool same = _view.Columns.Count == columns.Count &&
                columns.Select((c, i) => c.Key == _view.Columns[i].Name && c.Header.Caption == _view.Columns[i].HeaderText).All(b => b);
            if (same)
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    _view.Columns[i].Tag = columns[i];
                }
                return;
            }
            _updatingView = true;
            _view.RowCount = 0;
            _view.Columns.Clear();
            foreach (UltraGridColumn column in columns)
            {
                var viewColumn = new DataGridViewTextBoxColumn
                {
                    Name = column.Key,
                    HeaderText = column.Header.Caption,
                    Tag = column,
                    SortMode = DataGridViewColumnSortMode.Programmatic,
                };
                viewColumn.DefaultCellStyle.Alignment = (DataGridViewContentAlignment)Appearance.Align(column.CellAppearance.TextHAlign);
                if (column.Width > 0)
                {
                    viewColumn.Width = column.Width;
                    viewColumn.FillWeight = column.Width;
                }
                _view.Columns.Add(viewColumn);
            }
            _updatingView = false;
        }

        internal void ShowRows()
        {
            _display.Clear();
            _display.AddRange(_rows.Visible());
            _updatingView = true;
            _view.RowCount = _view.ColumnCount == 0 ? 0 : _display.Count;
            foreach (DataGridViewColumn column in _view.Columns)
            {
                var ultraColumn = (UltraGridColumn)column.Tag;
                column.HeaderCell.SortGlyphDirection = ultraColumn.IsGroupByColumn || ultraColumn.SortIndicator == SortIndicator.None ? SortOrder.None :
                    ultraColumn.SortIndicator == SortIndicator.Descending ? SortOrder.Descending : SortOrder.Ascending;
            }
            _updatingView = false;
            ShowSelection();
            _view.Invalidate();
        }

        internal void ShowSelection()
        {
            _updatingView = true;
            int active = _display.IndexOf(_activeRow);
            _view.CurrentCell = active >= 0 && _view.ColumnCount > 0 ? _view.Rows[active].Cells[0] : null;
            _view.ClearSelection();
            for (int i = 0; i < _display.Count && _view.ColumnCount > 0; i++)
            {
                if (_display[i].IsSelected)
                {
                    _view.Rows[i].Selected = true;
                }
            }
            _updatingView = false;
        }

        internal void SetSelected(UltraGridRow row, bool selected)
        {
            if (selected && !_view.MultiSelect)
            {
                ClearSelected();
            }
            row.IsSelected = selected;
            ShowSelection();
        }

        internal void ClearSelected()
        {
            foreach (UltraGridRow row in AllRows(_rows))
            {
                row.IsSelected = false;
            }
            ShowSelection();
        }

        private void View_SelectionChanged(object sender, EventArgs e)
        {
            if (_updatingView)
            {
                return;
            }
            foreach (UltraGridRow row in AllRows(_rows))
            {
                row.IsSelected = false;
            }
            foreach (DataGridViewRow viewRow in _view.SelectedRows)
            {
                _display[viewRow.Index].IsSelected = true;
            }
            _activeRow = _view.CurrentCell == null ? null : _display[_view.CurrentCell.RowIndex];
            AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs());
        }

        private void View_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            UltraGridRow row = _display[e.RowIndex];
            if (row.IsGroupByRow)
            {
                return;
            }
            UltraGridCell cell = row.Cells[_view.Columns[e.ColumnIndex].Name];
            e.Value = cell.Value is Image ? null : cell.Text;
        }

        private void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0)
            {
                return;
            }
            var column = (UltraGridColumn)_view.Columns[e.ColumnIndex].Tag;
            Rectangle bounds = e.CellBounds;
            if (e.RowIndex < 0)
            {
                Image headerImage = Appearance.ImageOf(column.Header.Appearance);
                if (headerImage != null)
                {
                    e.PaintBackground(bounds, false);
                    e.Graphics.DrawImage(headerImage, bounds.X + 2, bounds.Y + (bounds.Height - 16) / 2, 16, 16);
                    TextRenderer.DrawText(e.Graphics, column.Header.Caption, _view.ColumnHeadersDefaultCellStyle.Font ?? Font,
                        new Rectangle(bounds.X + 20, bounds.Y, bounds.Width - 20, bounds.Height), SystemColors.ControlText,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                    e.Handled = true;
                }
                return;
            }
            UltraGridRow row = _display[e.RowIndex];
            var image = row.IsGroupByRow ? null : row.Cells[column.Key].Value as Image;
            if (image != null)
            {
                e.PaintBackground(bounds, true);
                int x = column.CellAppearance.ImageHAlign == HAlign.Center ? bounds.X + (bounds.Width - image.Width) / 2 : bounds.X + 2;
                e.Graphics.DrawImage(image, x, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                e.Handled = true;
            }
        }

        private void View_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            var row = _display[e.RowIndex] as UltraGridGroupByRow;
            if (row == null)
            {
                return;
            }
            bool selected = _view.Rows[e.RowIndex].Selected;
            Rectangle bounds = e.RowBounds;
            bounds.Height -= 1;
            using (var back = new SolidBrush(selected ? SystemColors.Highlight : SystemColors.Control))
            {
                e.Graphics.FillRectangle(back, bounds);
            }
            int x = bounds.X + row.Level * Indent + 4;
            var sign = new Rectangle(x, bounds.Y + (bounds.Height - 9) / 2, 8, 8);
            e.Graphics.FillRectangle(SystemBrushes.Window, sign);
            e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, sign);
            e.Graphics.DrawLine(SystemPens.ControlText, sign.X + 2, sign.Y + 4, sign.X + 6, sign.Y + 4);
            if (!row.Expanded)
            {
                e.Graphics.DrawLine(SystemPens.ControlText, sign.X + 4, sign.Y + 2, sign.X + 4, sign.Y + 6);
            }
            x += 14;
            Image image = Appearance.ImageOf(row.Appearance);
            if (image != null)
            {
                e.Graphics.DrawImage(image, x, bounds.Y + (bounds.Height - 16) / 2, 16, 16);
                x += 20;
            }
            TextRenderer.DrawText(e.Graphics, row.Description, Font, new Rectangle(x, bounds.Y, bounds.Right - x, bounds.Height),
                selected ? SystemColors.HighlightText : SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        private void View_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            var row = _display[e.RowIndex] as UltraGridGroupByRow;
            int x = _view.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).X + e.X - _view.GetRowDisplayRectangle(e.RowIndex, false).X;
            if (row != null && x < row.Level * Indent + 4 + 14)
            {
                Toggle(e.RowIndex);
            }
        }

        private void Toggle(int index)
        {
            var row = index < 0 ? null : _display[index] as UltraGridGroupByRow;
            if (row != null)
            {
                row.Expanded = !row.Expanded;
                ShowRows();
            }
        }

        private void View_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (_layout.Override.HeaderClickAction != HeaderClickAction.SortSingle)
            {
                return;
            }
            var column = (UltraGridColumn)_view.Columns[e.ColumnIndex].Tag;
            column.Band.SortedColumns.SortSingle(column);
        }

        /// <summary>
        /// The view makes its first cell current whenever it binds anew; the grid's selection stays.
        /// </summary>
        private void Rebind(Action rebind)
        {
            _updatingView = true;
            rebind();
            _updatingView = false;
            ShowSelection();
        }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub.
        /// </summary>
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        private sealed class GridView : DataGridView
        {
            internal Action<Action> Rebinding;

            protected override void OnHandleCreated(EventArgs e)
            {
                Rebinding(() => base.OnHandleCreated(e));
            }

            protected override void OnBindingContextChanged(EventArgs e)
            {
                Rebinding(() => base.OnBindingContextChanged(e));
            }
        }
    }

    public class UltraGridLayout
    {
        private readonly UltraGrid _grid;

        internal UltraGridLayout(UltraGrid grid)
        {
            _grid = grid;
            Appearance = new Appearance();
            Bands = new ReadOnlyCollection<UltraGridBand>(new UltraGridBand[0]);
        }

        public ReadOnlyCollection<UltraGridBand> Bands { get; internal set; }
        public RowsCollection Rows => _grid.Rows;
        /// <summary>
        /// The group-by box is never drawn in this stub, whatever Hidden says. Under
        /// OutlookGroupBy, Infragistics shows it above the rows so that columns can be dragged into
        /// it to group by them.
        /// </summary>
        public GroupByBox GroupByBox { get; } = new GroupByBox();
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        /// <summary>
        /// None of the Appearance objects on the layout or its Override are drawn in this stub.
        /// Only images on headers, cells and group-by rows and a column's horizontal text and image
        /// alignment are used, while Infragistics applies all of them.
        /// </summary>
        public Appearance Appearance { get; set; }
        /// <summary>
        /// ViewStyle is not read, and the grid always acts as a single band. Infragistics'
        /// MultiBand view shows child bands under their parent rows.
        /// </summary>
        public ViewStyle ViewStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }
        public AutoFitStyle AutoFitStyle { get; set; }
        /// <summary>
        /// BorderStyle, CaptionVisible, the scroll region limits, ScrollBounds and ScrollStyle are
        /// stored and ignored here. In Infragistics they shape the grid's border, caption and
        /// scrolling.
        /// </summary>
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
    }

    public class GroupByBox
    {
        public bool Hidden { get; set; }
        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public Appearance PromptAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
    }

    public class UltraGridOverride
    {
        public Appearance ActiveCellAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public Appearance CellAppearance { get; set; }
        public Appearance RowAppearance { get; set; }
        public Appearance TemplateAddRowAppearance { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        /// <summary>
        /// CellClickAction and RowSelectors are not read in this stub; a click always selects the
        /// whole row and row selectors are never shown.
        /// </summary>
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
        public SelectType SelectTypeRow { get; set; }
    }

    public class UltraGridBand
    {
        internal readonly UltraGrid Grid;
        private readonly SortedColumnsCollection _sortedColumns;

        internal UltraGridBand(UltraGrid grid)
        {
            Grid = grid;
            _sortedColumns = new SortedColumnsCollection(this);
        }

        public KeyedList<UltraGridColumn> Columns { get; } = new KeyedList<UltraGridColumn>(c => c.Key);
        public SortedColumnsCollection SortedColumns => _sortedColumns;
    }

    /// <summary>
    /// The columns the rows are sorted by, group-by columns first.
    /// </summary>
    public class SortedColumnsCollection
    {
        private readonly UltraGridBand _band;
        internal readonly List<UltraGridColumn> Columns = new List<UltraGridColumn>();

        internal SortedColumnsCollection(UltraGridBand band) { _band = band; }

        public void Add(UltraGridColumn column, bool descending, bool groupBy)
        {
            Columns.Remove(column);
            column.IsGroupByColumn = groupBy;
            column.SetSortIndicator(descending ? SortIndicator.Descending : SortIndicator.Ascending);
            Columns.Insert(groupBy ? Columns.Count(c => c.IsGroupByColumn) : Columns.Count, column);
            _band.Grid.LayoutChanged();
        }

        internal void Remove(UltraGridColumn column)
        {
            Columns.Remove(column);
            column.IsGroupByColumn = false;
            _band.Grid.LayoutChanged();
        }

        internal void SortSingle(UltraGridColumn column)
        {
            bool descending = column.SortIndicator == SortIndicator.Ascending && !column.IsGroupByColumn;
            foreach (UltraGridColumn other in Columns.Where(c => !c.IsGroupByColumn && c != column).ToList())
            {
                Columns.Remove(other);
                other.SetSortIndicator(SortIndicator.None);
            }
            if (!column.IsGroupByColumn)
            {
                Add(column, descending, false);
            }
        }
    }

    public class UltraGridColumn
    {
        private readonly PropertyDescriptor _property;
        private readonly ColumnHeader _header;
        private SortIndicator _sortIndicator;
        private EmbeddableEditorBase _editor;
        internal readonly UltraGridBand Band;
        internal readonly int Index;
        internal bool IsGroupByColumn;

        internal UltraGridColumn(UltraGridBand band, PropertyDescriptor property, int index)
        {
            Band = band;
            _property = property;
            Index = index;
            _header = new ColumnHeader { Caption = property.DisplayName, VisiblePosition = index };
            CellAppearance = new Appearance();
        }

        public string Key => _property.Name;
        public bool Hidden { get; set; }
        public DefaultableBoolean HiddenWhenGroupBy { get; set; }
        public int Width { get; set; }
        public Appearance CellAppearance { get; set; }
        public ColumnHeader Header => _header;

        public EmbeddableEditorBase Editor
        {
            get { return _editor; }
            set
            {
                _editor = value;
                Band.Grid.Repaint();
            }
        }

        /// <summary>
        /// Setting an indicator sorts the rows by this column; None stops sorting by it.
        /// </summary>
        public SortIndicator SortIndicator
        {
            get { return _sortIndicator; }
            set
            {
                if (value == SortIndicator.None)
                {
                    _sortIndicator = value;
                    Band.SortedColumns.Remove(this);
                }
                else
                {
                    Band.SortedColumns.Add(this, value == SortIndicator.Descending, IsGroupByColumn);
                }
            }
        }

        internal void SetSortIndicator(SortIndicator value)
        {
            _sortIndicator = value;
        }

        internal object GetValue(object item)
        {
            return item == null ? null : _property.GetValue(item);
        }
    }

    public class ColumnHeader
    {
        public ColumnHeader()
        {
            Appearance = new Appearance();
        }

        public int VisiblePosition { get; set; }
        public string Caption { get; set; }
        public Appearance Appearance { get; set; }
    }

    public class UltraGridRow
    {
        internal readonly UltraGrid Grid;
        internal UltraGridGroupByRow Parent;
        internal bool IsSelected;
        private KeyedList<UltraGridCell> _cells;

        internal UltraGridRow(UltraGrid grid, object listObject)
        {
            Grid = grid;
            ListObject = listObject;
            Appearance = new Appearance();
        }

        public object ListObject { get; }
        public string Description { get; set; }
        public Appearance Appearance { get; set; }

        public bool IsGroupByRow => this is UltraGridGroupByRow;

        public bool Selected
        {
            get { return IsSelected; }
            set { Grid.SetSelected(this, value); }
        }

        public KeyedList<UltraGridCell> Cells
        {
            get
            {
                if (_cells == null)
                {
                    _cells = new KeyedList<UltraGridCell>(c => c.Column.Key);
                    UltraGridBand band = Grid.DisplayLayout.Bands.FirstOrDefault();
                    if (!IsGroupByRow && band != null)
                    {
                        foreach (UltraGridColumn column in band.Columns)
                        {
                            _cells.Add(new UltraGridCell(this, column));
                        }
                    }
                }
                return _cells;
            }
        }

        /// <summary>
        /// A data row has no child bands here, as the grid has only one band. Infragistics returns
        /// a child band for each child relation of the row.
        /// </summary>
        public virtual IList<UltraGridChildBand> ChildBands => new UltraGridChildBand[0];

        internal virtual object Identity => ListObject;

        internal int Level => Parent == null ? 0 : Parent.Level + 1;

        public void ExpandAncestors()
        {
            for (UltraGridGroupByRow row = Parent; row != null; row = row.Parent)
            {
                row.Expanded = true;
            }
            Grid.ShowRows();
        }

        /// <summary>
        /// Raises InitializeRow (InitializeGroupByRow for a group-by row) again, for the child rows too when asked.
        /// </summary>
        public void Refresh(RefreshRow action, bool recurseDescendants)
        {
            Grid.OnInitializeRow(this);
            if (recurseDescendants)
            {
                foreach (UltraGridChildBand band in ChildBands)
                {
                    band.Rows.Refresh(action, true);
                }
            }
            Grid.Repaint();
        }
    }

    public class UltraGridGroupByRow : UltraGridRow
    {
        /// <summary>
        /// Column, Value, Children and Expanded are internal in this stub. Infragistics exposes a
        /// group-by row's Column, Value, Rows and Expanded publicly.
        /// </summary>
        internal readonly UltraGridColumn Column;
        internal readonly object Value;
        internal List<UltraGridRow> Children = new List<UltraGridRow>();
        internal bool Expanded;

        internal UltraGridGroupByRow(UltraGrid grid, UltraGridColumn column, object value) : base(grid, null)
        {
            Column = column;
            Value = value;
        }

        public override IList<UltraGridChildBand> ChildBands
        {
            get { return new[] { new UltraGridChildBand(new RowsCollection(Children)) }; }
        }

        internal override object Identity => Tuple.Create(Column.Key, Value);
    }

    public class UltraGridChildBand
    {
        internal UltraGridChildBand(RowsCollection rows) { Rows = rows; }

        public RowsCollection Rows { get; }
    }

    public class UltraGridCell
    {
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; }
        public UltraGridColumn Column { get; }

        public object Value => Column.GetValue(Row.ListObject);

        /// <summary>
        /// The value as shown: through the column's editor and its data filter, if it has one.
        /// </summary>
        public string Text => Column.Editor != null ? Column.Editor.GetText(Value, this) : Convert.ToString(Value);
    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly List<UltraGridRow> _rows;

        internal RowsCollection(List<UltraGridRow> rows)
        {
            _rows = rows;
        }

        public int Count => _rows.Count;
        public UltraGridRow this[int index] => _rows[index];

        /// <summary>
        /// The rows on screen in display order: these rows and the rows of the open groups among them.
        /// </summary>
        public int VisibleRowCount => Visible().Count;

        public UltraGridRow GetRowAtVisibleIndex(int index)
        {
            return Visible()[index];
        }

        public UltraGridRow[] GetAllNonGroupByRows()
        {
            return UltraGrid.AllRows(_rows).Where(r => !r.IsGroupByRow).ToArray();
        }

        /// <summary>
        /// The action argument is never read in this stub; every refresh raises the initialize
        /// event again. Infragistics does that only for FireInitializeRow.
        /// </summary>
        public void Refresh(RefreshRow action, bool recurseDescendants)
        {
            foreach (UltraGridRow row in _rows)
            {
                row.Refresh(action, recurseDescendants);
            }
        }

        internal List<UltraGridRow> Visible()
        {
            var visible = new List<UltraGridRow>();
            foreach (UltraGridRow row in _rows)
            {
                visible.Add(row);
                var groupRow = row as UltraGridGroupByRow;
                if (groupRow != null && groupRow.Expanded)
                {
                    visible.AddRange(new RowsCollection(groupRow.Children).Visible());
                }
            }
            return visible;
        }

        public IEnumerator<UltraGridRow> GetEnumerator()
        {
            return _rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Selected
    {
        private readonly SelectedRowsCollection _rows;

        internal Selected(UltraGrid grid)
        {
            _rows = new SelectedRowsCollection(grid);
        }

        public SelectedRowsCollection Rows => _rows;
    }

    public class SelectedRowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly UltraGrid _grid;

        internal SelectedRowsCollection(UltraGrid grid) { _grid = grid; }

        public int Count => this.Count();

        public void Clear()
        {
            _grid.ClearSelected();
        }

        public IEnumerator<UltraGridRow> GetEnumerator()
        {
            return UltraGrid.AllRows(_grid.Rows).Where(r => r.IsSelected).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class InitializeLayoutEventArgs : EventArgs
    {
    }

    public class InitializeRowEventArgs : EventArgs
    {
        internal InitializeRowEventArgs(UltraGridRow row) { Row = row; }

        public UltraGridRow Row { get; }
    }

    public class InitializeGroupByRowEventArgs : EventArgs
    {
        internal InitializeGroupByRowEventArgs(UltraGridGroupByRow row) { Row = row; }

        public UltraGridGroupByRow Row { get; }
    }

    public class AfterSelectChangeEventArgs : EventArgs
    {
    }

    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
    public delegate void InitializeGroupByRowEventHandler(object sender, InitializeGroupByRowEventArgs e);
    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

    public enum ViewStyle { SingleBand }
    public enum ViewStyleBand { Vertical, OutlookGroupBy }
    public enum SortIndicator { None, Ascending, Descending }
    public enum RefreshRow { FireInitializeRow }
    public enum AutoFitStyle { None, ResizeAllColumns }
    public enum CellClickAction { RowSelect }
    public enum HeaderClickAction { Default, SortSingle }
    public enum SelectType { Default, Single }
    public enum ScrollBounds { ScrollToFill }
    public enum ScrollStyle { Immediate }
    public enum UpdateMode { OnCellChange }
}
