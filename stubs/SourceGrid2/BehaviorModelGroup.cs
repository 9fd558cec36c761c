// Part of a small replacement for the SourceGrid2 grid control: behaviours attached to cells.
namespace SourceGrid2.BehaviorModels
{
    /// <summary>Extra behaviour for a cell; derive from it and override what should happen.</summary>
    public class BehaviorModelGroup
    {
        /// <summary>Called after the cell has handled a click (a check box has already toggled).</summary>
        public virtual void OnClick(SourceGrid2.PositionEventArgs e)
        {
        }
    }
}
