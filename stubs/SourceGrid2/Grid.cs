// Part of a small replacement for the SourceGrid2 grid control: the grid control itself.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SourceGrid2.Cells.Real;

namespace SourceGrid2
{
    /// <summary>
    /// A grid of cells that paints itself and scrolls when its rows and columns outgrow it.
    /// Clicks go to the cell under the mouse; dragging a column edge in row 0 sizes that column.
    /// </summary>
    public class Grid : UserControl
    {
        private const int DefaultColumnWidth = 80;
        private const int EdgeTolerance = 4;

        private readonly GridRows rows;
        private readonly GridColumns columns;
        private bool redraw = true;

        // The last sort, so that a second click on the same header sorts the other way.
        private int sortColumn = -1;
        private bool sortAscending;

        // Mouse state: a column edge being dragged, or the cell the left button went down on.
        private int resizeColumn = -1;
        private int resizeStartX;
        private int resizeStartWidth;
        private bool mouseDown;
        private Position downPosition;
        private bool downInside;

        public Grid()
        {
            rows = new GridRows(this);
            columns = new GridColumns(this);
            AutoScroll = true;
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = SystemColors.Window;
            AutoSizeMinHeight = 10;
            AutoSizeMinWidth = 10;
        }

        /// <summary>The least row height.</summary>
        public int AutoSizeMinHeight { get; set; }

        /// <summary>The least column width for AutoSize and for dragging an edge.</summary>
        public int AutoSizeMinWidth { get; set; }

        // Held for the callers only: the grid has no stretching, context menu, custom sort, tool tips or special keys.
        public bool AutoStretchColumnsToFitWidth { get; set; }
        public bool AutoStretchRowsToFitHeight { get; set; }
        public ContextMenuStyle ContextMenuStyle { get; set; }
        public bool CustomSort { get; set; }
        public bool GridToolTipActive { get; set; }
        public GridSpecialKeys SpecialKeys { get; set; }

        public GridRows Rows
        {
            get { return rows; }
        }

        public GridColumns Columns
        {
            get { return columns; }
        }

        public int RowsCount
        {
            get { return rows.List.Count; }
        }

        public int ColumnsCount
        {
            get { return columns.Count; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                columns.SetCount(value, DefaultColumnWidth);
                for (int row = 0; row < rows.List.Count; row++)
                {
                    Cell[] cells = rows.List[row];
                    Array.Resize(ref cells, value);
                    rows.List[row] = cells;
                }
                OnLayoutChanged();
            }
        }

        /// <summary>False holds painting (and scroll range updates) until it is set true again.</summary>
        public bool Redraw
        {
            get { return redraw; }
            set
            {
                redraw = value;
                if (redraw)
                    OnLayoutChanged();
            }
        }

        public Cell this[int row, int column]
        {
            get { return rows.List[row][column]; }
            set
            {
                rows.List[row][column] = value;
                if (redraw)
                    Invalidate();
            }
        }

        public Cell GetCell(Position position)
        {
            return this[position.Row, position.Column];
        }

        /// <summary>Raised after a click on a column header has sorted the rows, with the values it used.</summary>
        public event SortRangeRowsEventHandler SortedRangeRows;

        /// <summary>
        /// Sorts the rows of range by the cells in column absoluteColKeys; whole rows move.
        /// The end row is clamped to the last row. A null cellComparer compares the cells' values:
        /// null first, strings case-insensitively, same-typed IComparable values with CompareTo, anything else as text.
        /// The sort is stable.
        /// </summary>
        public void SortRangeRows(Range range, int absoluteColKeys, bool ascending, IComparer cellComparer)
        {
            if (absoluteColKeys < 0 || absoluteColKeys >= ColumnsCount)
                throw new ArgumentOutOfRangeException("absoluteColKeys");
            sortColumn = absoluteColKeys;
            sortAscending = ascending;

            int first = Math.Max(0, Math.Min(range.Start.Row, range.End.Row));
            int last = Math.Min(RowsCount - 1, Math.Max(range.Start.Row, range.End.Row));
            if (last <= first)
                return;

            Cell[][] part = rows.List.GetRange(first, last - first + 1).ToArray();
            int[] order = new int[part.Length];
            for (int i = 0; i < order.Length; i++)
                order[i] = i;
            Array.Sort(order, delegate(int a, int b)
            {
                Cell x = part[a][absoluteColKeys];
                Cell y = part[b][absoluteColKeys];
                int result = Math.Sign(cellComparer != null ? cellComparer.Compare(x, y) : CompareValues(x, y));
                if (!ascending)
                    result = -result;
                return result != 0 ? result : a.CompareTo(b);
            });
            for (int i = 0; i < order.Length; i++)
                rows.List[first + i] = part[order[i]];
            if (redraw)
                Invalidate();
        }

        private static int CompareValues(Cell a, Cell b)
        {
            object x = a == null ? null : a.Value;
            object y = b == null ? null : b.Value;
            if (x == null)
                return y == null ? 0 : -1;
            if (y == null)
                return 1;
            if (x is string && y is string)
                return StringComparer.CurrentCultureIgnoreCase.Compare((string)x, (string)y);
            if (x is IComparable && x.GetType() == y.GetType())
                return ((IComparable)x).CompareTo(y);
            return StringComparer.CurrentCultureIgnoreCase.Compare(x.ToString(), y.ToString());
        }

        /// <summary>
        /// A click on the header at position: sorts the rows below it by its column, ascending unless
        /// the last sort was ascending on the same column. The range ends at int.MaxValue, so that
        /// handing it back to SortRangeRows later still reaches the last row when rows were added.
        /// </summary>
        internal void SortByHeader(Position header)
        {
            bool ascending = !(sortColumn == header.Column && sortAscending);
            Range range = new Range(header.Row + 1, 0, int.MaxValue, Math.Max(0, ColumnsCount - 1));
            SortRangeRows(range, header.Column, ascending, null);
            SortRangeRowsEventHandler handler = SortedRangeRows;
            if (handler != null)
                handler(this, new SortRangeRowsEventArgs(range, header.Column, ascending, null));
        }

        private int RowHeight
        {
            get { return Math.Max(AutoSizeMinHeight, Font.Height + 8); }
        }

        /// <summary>Updates the scroll range and repaints, unless Redraw is false.</summary>
        internal void OnLayoutChanged()
        {
            if (!redraw)
                return;
            AutoScrollMinSize = new Size(columns.TotalWidth, RowsCount * RowHeight);
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            OnLayoutChanged();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!redraw)
                return;

            Graphics g = e.Graphics;
            Rectangle clip = e.ClipRectangle;
            Point origin = AutoScrollPosition;
            int rowHeight = RowHeight;
            int firstRow = Math.Max(0, (clip.Top - origin.Y) / rowHeight);
            int lastRow = Math.Min(RowsCount - 1, (clip.Bottom - origin.Y) / rowHeight);

            using (Pen linePen = new Pen(SystemColors.ControlDark))
            {
                for (int row = firstRow; row <= lastRow; row++)
                {
                    int x = origin.X;
                    int y = origin.Y + row * rowHeight;
                    for (int column = 0; column < ColumnsCount; column++)
                    {
                        int width = columns[column].Width;
                        Rectangle bounds = new Rectangle(x, y, width, rowHeight);
                        x += width;
                        if (width <= 0 || bounds.Right < clip.Left || bounds.Left > clip.Right)
                            continue;

                        Rectangle inner = new Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                        if (row == 0)
                            g.FillRectangle(SystemBrushes.Control, inner);
                        Cell cell = this[row, column];
                        if (cell != null)
                        {
                            bool pressed = mouseDown && downInside && downPosition.Row == row && downPosition.Column == column;
                            GraphicsState state = g.Save();
                            g.IntersectClip(inner);
                            cell.Paint(g, inner, Font, ForeColor, pressed);
                            g.Restore(state);
                        }
                        g.DrawLine(linePen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
                        g.DrawLine(linePen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
                    }
                }
            }
        }

        /// <summary>The cell at a point in client coordinates, if any.</summary>
        private bool HitTest(Point point, out Position position)
        {
            position = new Position(-1, -1);
            int x = point.X - AutoScrollPosition.X;
            int y = point.Y - AutoScrollPosition.Y;
            if (x < 0 || y < 0)
                return false;
            int row = y / RowHeight;
            if (row >= RowsCount)
                return false;
            int left = 0;
            for (int column = 0; column < ColumnsCount; column++)
            {
                int right = left + columns[column].Width;
                if (x >= left && x < right)
                {
                    position = new Position(row, column);
                    return true;
                }
                left = right;
            }
            return false;
        }

        /// <summary>The column whose right edge in row 0 is near a point in client coordinates, or -1.</summary>
        private int EdgeAt(Point point)
        {
            int x = point.X - AutoScrollPosition.X;
            int y = point.Y - AutoScrollPosition.Y;
            if (RowsCount == 0 || y < 0 || y >= RowHeight)
                return -1;
            int found = -1;
            int right = 0;
            for (int column = 0; column < ColumnsCount; column++)
            {
                right += columns[column].Width;
                if (Math.Abs(x - right) <= EdgeTolerance)
                    found = column;
            }
            return found;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            if (CanFocus)
                Focus();

            resizeColumn = EdgeAt(e.Location);
            if (resizeColumn >= 0)
            {
                resizeStartX = e.X;
                resizeStartWidth = columns[resizeColumn].Width;
                return;
            }
            mouseDown = HitTest(e.Location, out downPosition);
            downInside = mouseDown;
            if (mouseDown && redraw)
                Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (resizeColumn >= 0)
            {
                columns[resizeColumn].Width = Math.Max(AutoSizeMinWidth, resizeStartWidth + e.X - resizeStartX);
                return;
            }
            if (mouseDown)
            {
                Position position;
                bool inside = HitTest(e.Location, out position) && position.Equals(downPosition);
                if (inside != downInside)
                {
                    downInside = inside;
                    if (redraw)
                        Invalidate();
                }
                return;
            }
            Cursor = EdgeAt(e.Location) >= 0 ? Cursors.VSplit : Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left)
                return;

            if (resizeColumn >= 0)
            {
                int column = resizeColumn;
                resizeColumn = -1;
                columns.OnColumnWidthChanged(column);
                return;
            }
            if (!mouseDown)
                return;
            mouseDown = false;
            downInside = false;

            Position position;
            if (HitTest(e.Location, out position) && position.Equals(downPosition))
            {
                Cell cell = GetCell(position);
                if (cell != null)
                    cell.OnClick(new PositionEventArgs(position, cell, this));
            }
            if (redraw)
                Invalidate();
        }
    }
}
