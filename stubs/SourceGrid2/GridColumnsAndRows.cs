// Part of a small replacement for the SourceGrid2 grid control: the columns of a grid and their widths.
using System;
using System.Collections.Generic;
using SourceGrid2.Cells.Real;

namespace SourceGrid2
{
    /// <summary>One column of a grid.</summary>
    public class GridColumn
    {
        private readonly Grid grid;
        private int width;

        internal GridColumn(Grid grid, int width)
        {
            this.grid = grid;
            this.width = width;
        }

        /// <summary>Width in pixels, grid line included. Setting it does not raise ColumnWidthChanged.</summary>
        public int Width
        {
            get { return width; }
            set
            {
                width = Math.Max(0, value);
                grid.OnLayoutChanged();
            }
        }

        internal void SetWidthQuietly(int value)
        {
            width = Math.Max(0, value);
        }
    }

    /// <summary>The columns of a grid. Their widths stay when rows are added or removed.</summary>
    public class GridColumns
    {
        private readonly Grid grid;
        private readonly List<GridColumn> list = new List<GridColumn>();

        internal GridColumns(Grid grid)
        {
            this.grid = grid;
        }

        /// <summary>Raised when the user has dragged a column edge (on mouse up) and once per AutoSize call.</summary>
        public event ColumnInfoEventHandler ColumnWidthChanged;

        public GridColumn this[int index]
        {
            get { return list[index]; }
        }

        internal int Count
        {
            get { return list.Count; }
        }

        internal int TotalWidth
        {
            get
            {
                int total = 0;
                foreach (GridColumn column in list)
                    total += column.Width;
                return total;
            }
        }

        internal void SetCount(int count, int newWidth)
        {
            while (list.Count < count)
                list.Add(new GridColumn(grid, newWidth));
            if (list.Count > count)
                list.RemoveRange(count, list.Count - count);
        }

        /// <summary>
        /// Fits every column to its widest cell (at least the grid's AutoSizeMinWidth) and raises
        /// ColumnWidthChanged once, with column -1, even when no width changed.
        /// The flag is accepted as callers pass it; every row is always measured.
        /// </summary>
        public void AutoSize(bool useAllRows)
        {
            for (int column = 0; column < list.Count; column++)
            {
                int width = grid.AutoSizeMinWidth;
                for (int row = 0; row < grid.RowsCount; row++)
                {
                    Cell cell = grid[row, column];
                    if (cell != null)
                        width = Math.Max(width, cell.GetPreferredWidth(grid.Font));
                }
                list[column].SetWidthQuietly(width);
            }
            grid.OnLayoutChanged();
            OnColumnWidthChanged(-1);
        }

        internal void OnColumnWidthChanged(int column)
        {
            ColumnInfoEventHandler handler = ColumnWidthChanged;
            if (handler != null)
                handler(grid, new ColumnInfoEventArgs(column));
        }
    }

    /// <summary>The rows of a grid; each row holds one cell (or null) per column.</summary>
    public class GridRows
    {
        private readonly Grid grid;
        private readonly List<Cell[]> list = new List<Cell[]>();

        internal GridRows(Grid grid)
        {
            this.grid = grid;
        }

        /// <summary>Inserts an empty row at index (0 to RowsCount).</summary>
        public void Insert(int index)
        {
            list.Insert(index, new Cell[grid.ColumnsCount]);
            grid.OnLayoutChanged();
        }

        public void RemoveRange(int start, int count)
        {
            list.RemoveRange(start, count);
            grid.OnLayoutChanged();
        }

        internal List<Cell[]> List
        {
            get { return list; }
        }
    }
}
