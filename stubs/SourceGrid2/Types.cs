// Part of a small replacement for the SourceGrid2 grid control: positions, ranges, events and enums.
using System;
using System.Collections;
using SourceGrid2.Cells.Real;

namespace SourceGrid2
{
    /// <summary>A cell address: row and column, both zero based.</summary>
    public struct Position
    {
        private readonly int row;
        private readonly int column;

        public Position(int row, int column)
        {
            this.row = row;
            this.column = column;
        }

        public int Row { get { return row; } }
        public int Column { get { return column; } }
    }

    /// <summary>A block of cells from Start to End, both included.</summary>
    public struct Range
    {
        private readonly Position start;
        private readonly Position end;

        public Range(int startRow, int startColumn, int endRow, int endColumn)
        {
            start = new Position(startRow, startColumn);
            end = new Position(endRow, endColumn);
        }

        public Position Start { get { return start; } }
        public Position End { get { return end; } }
    }

    public delegate void PositionEventHandler(object sender, PositionEventArgs e);

    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position, Cell cell, Grid grid)
        {
            Position = position;
            Cell = cell;
            Grid = grid;
        }

        public Position Position { get; private set; }
        public Cell Cell { get; private set; }
        public Grid Grid { get; private set; }
    }

    public delegate void ColumnInfoEventHandler(object sender, ColumnInfoEventArgs e);

    public class ColumnInfoEventArgs : EventArgs
    {
        public ColumnInfoEventArgs(int column)
        {
            Column = column;
        }

        /// <summary>The column whose width changed, or -1 when every column was sized at once.</summary>
        public int Column { get; private set; }
    }

    public delegate void SortRangeRowsEventHandler(object sender, SortRangeRowsEventArgs e);

    public class SortRangeRowsEventArgs : EventArgs
    {
        public SortRangeRowsEventArgs(Range range, int absoluteColKeys, bool ascending, IComparer cellComparer)
        {
            Range = range;
            AbsoluteColKeys = absoluteColKeys;
            Ascending = ascending;
            CellComparer = cellComparer;
        }

        public Range Range { get; private set; }
        /// <summary>The column whose cells were the sort keys.</summary>
        public int AbsoluteColKeys { get; private set; }
        public bool Ascending { get; private set; }
        /// <summary>The comparer used on the key cells, or null for the default comparison of their values.</summary>
        public IComparer CellComparer { get; private set; }
    }

    public enum ContextMenuStyle
    {
        None = 0
    }

    public enum GridSpecialKeys
    {
        Default = 0
    }
}
