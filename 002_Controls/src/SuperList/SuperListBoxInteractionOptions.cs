using System.Windows.Input;

namespace Controls;

/// <summary>Which mouse button and modifier keys select a row and which toggle its highlight.</summary>
public class SuperListBoxInteractionOptions
{
    public MouseButton SelectionButton{get;set;}=MouseButton.Left;
    public ModifierKeys SelectionModifiers{get;set;}=ModifierKeys.None;
    public MouseButton HighlightButton{get;set;}=MouseButton.Left;
    public ModifierKeys HighlightModifiers{get;set;}=ModifierKeys.Control;
}
