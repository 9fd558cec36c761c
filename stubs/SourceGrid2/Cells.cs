// Part of a small replacement for the SourceGrid2 grid control: the cell kinds a grid holds.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid2.BehaviorModels;

namespace SourceGrid2.Cells.Real
{
    /// <summary>A cell showing its value as text.</summary>
    public class Cell
    {
        internal const int TextMargin = 4;
        internal const TextFormatFlags TextFlags = TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine
            | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;

        /// <summary>Makes a cell holding value. The type is accepted for the callers' sake; values are shown with ToString.</summary>
        public Cell(object value, Type type)
        {
            Value = value;
        }

        public object Value { get; set; }

        /// <summary>Free for the caller, e.g. the item a row shows. It moves with the cell when rows are sorted.</summary>
        public object Tag { get; set; }

        internal virtual string Text
        {
            get { return Value == null ? "" : Value.ToString(); }
        }

        internal virtual int GetPreferredWidth(Font font)
        {
            return TextRenderer.MeasureText(Text, font, Size.Empty, TextFlags).Width + 2 * TextMargin;
        }

        internal virtual void Paint(Graphics g, Rectangle bounds, Font font, Color foreColor, bool pressed)
        {
            Rectangle textBounds = Rectangle.Inflate(bounds, -TextMargin, 0);
            TextRenderer.DrawText(g, Text, font, textBounds, foreColor, TextFlags | TextFormatFlags.Left);
        }

        /// <summary>Called when the cell was clicked (mouse down and up on it).</summary>
        internal virtual void OnClick(PositionEventArgs e)
        {
        }
    }

    /// <summary>A check box cell; its Value is the bool it shows.</summary>
    public class CheckBox : Cell
    {
        private const int BoxSize = 13;
        private readonly List<BehaviorModelGroup> behaviors = new List<BehaviorModelGroup>();

        public CheckBox(bool isChecked)
            : base(isChecked, typeof(bool))
        {
        }

        public bool Checked
        {
            get { return Value is bool && (bool)Value; }
            set { Value = value; }
        }

        /// <summary>Behaviours told about every click, after the box has toggled.</summary>
        public List<BehaviorModelGroup> Behaviors
        {
            get { return behaviors; }
        }

        internal override string Text
        {
            get { return ""; }
        }

        internal override int GetPreferredWidth(Font font)
        {
            return BoxSize + 2 * TextMargin;
        }

        internal override void Paint(Graphics g, Rectangle bounds, Font font, Color foreColor, bool pressed)
        {
            int x = bounds.Left + (bounds.Width - BoxSize) / 2;
            int y = bounds.Top + (bounds.Height - BoxSize) / 2;
            ControlPaint.DrawCheckBox(g, x, y, BoxSize, BoxSize, Checked ? ButtonState.Checked : ButtonState.Normal);
        }

        internal override void OnClick(PositionEventArgs e)
        {
            Checked = !Checked;
            foreach (BehaviorModelGroup behavior in behaviors.ToArray())
                behavior.OnClick(e);
        }
    }

    /// <summary>A push button cell; a click calls the handler with the grid as sender.</summary>
    public class Button : Cell
    {
        private const int ButtonMargin = 2;
        private readonly PositionEventHandler handler;

        public Button(string caption, PositionEventHandler handler)
            : base(caption, typeof(string))
        {
            this.handler = handler;
        }

        internal override int GetPreferredWidth(Font font)
        {
            return base.GetPreferredWidth(font) + 2 * (ButtonMargin + TextMargin);
        }

        internal override void Paint(Graphics g, Rectangle bounds, Font font, Color foreColor, bool pressed)
        {
            Rectangle face = Rectangle.Inflate(bounds, -ButtonMargin, -ButtonMargin);
            if (face.Width <= 0 || face.Height <= 0)
                return;
            ControlPaint.DrawButton(g, face, pressed ? ButtonState.Pushed : ButtonState.Normal);
            if (pressed)
                face.Offset(1, 1);
            TextRenderer.DrawText(g, Text, font, face, SystemColors.ControlText, TextFlags | TextFormatFlags.HorizontalCenter);
        }

        internal override void OnClick(PositionEventArgs e)
        {
            if (handler != null)
                handler(e.Grid, e);
        }
    }

    /// <summary>A column caption; a click sorts the rows below it by this column.</summary>
    public class ColumnHeader : Cell
    {
        public ColumnHeader(string caption)
            : base(caption, typeof(string))
        {
        }

        internal override void Paint(Graphics g, Rectangle bounds, Font font, Color foreColor, bool pressed)
        {
            ControlPaint.DrawBorder3D(g, bounds, pressed ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
            base.Paint(g, bounds, font, SystemColors.ControlText, pressed);
        }

        internal override void OnClick(PositionEventArgs e)
        {
            e.Grid.SortByHeader(e.Position);
        }
    }
}
