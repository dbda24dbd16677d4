namespace Controls;

/// <summary>
/// Marks the presenter of a SuperListBox row (SuperListBox.SuperListBoxItemContentPresenter), whose SelectionState,
/// IsHighlighted, IsCollapsed, Depth and NumChildren the item templates bind to. No caller reaches a row through it, so it
/// declares no members.
/// </summary>
public interface ISuperListBoxItem
{
}
