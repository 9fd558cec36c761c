/*
 * Runs the base click handling, then copies the clicked checkbox's checked state to the column-0
 * checkbox of every row after row 0.
 */
using SourceGrid2.BehaviorModels;
using SourceGrid2;

namespace EtiVoFace
{
    public class SelectAllBehavior : BehaviorModelGroup
    {
        public override void OnClick(SourceGrid2.PositionEventArgs e)
        {
            base.OnClick(e);

            SourceGrid2.Cells.Real.CheckBox clickCell = (SourceGrid2.Cells.Real.CheckBox)e.Cell;

            // Every column-0 cell from row 1 onward must be a CheckBox, or the cast throws.
            for (int i = 1; i < e.Grid.RowsCount; i++)
            {
                SourceGrid2.Cells.Real.CheckBox itemCell = (SourceGrid2.Cells.Real.CheckBox)e.Grid.GetCell(new SourceGrid2.Position(i, 0));
                itemCell.Checked = clickCell.Checked;
            }
        }
    }
}
