namespace Controls;

/// <summary>How a row stands to the selection; its presenter shows it.</summary>
public enum SuperListBoxItemSelectionState
{
    NoSelection,
    Selected,
    /// <summary>The row is the lowest visible ancestor of the selected row, which is hidden in a collapsed subtree.</summary>
    LowestVisibleAncestorOfSelected,
}

/// <summary>Who made a change: the application through the API, or the user with the mouse.</summary>
public enum SuperListBoxInteractionSource
{
    API,
    User,
}

/// <summary>How the viewport follows a selection made through the API.</summary>
public enum SuperListBoxSelectionOffsetMode
{
    /// <summary>The viewport stays where it is.</summary>
    NoViewportTracking,
    /// <summary>The viewport moves only as far as needed to show the selected row, following it while it stays near the centre.</summary>
    SeekCenter,
    /// <summary>The selected row (or its lowest visible ancestor) is centred.</summary>
    TrackCenter,
    /// <summary>The selected row's visible subtree is centred, or its top shown when it does not fit.</summary>
    TrackCenterSubtree,
    /// <summary>The selected row keeps the offset from the viewport's top stored by StoreCurrentSelectionOffset.</summary>
    UseStoredOffset,
}

/// <summary>Which rows expanding or collapsing a row acts on.</summary>
public enum SuperListBoxExpandCollapseTargets
{
    ItemOnly,
    ItemAndSiblings,
    /// <summary>Every row at the row's depth.</summary>
    ItemLevel,
}

/// <summary>Which visible rows a walk up or down the list returns.</summary>
public enum SuperListBoxTreeMode
{
    IncludeAll,
    /// <summary>Leaves out a row whose children are shown right after it.</summary>
    SkipParentsWithVisibleChildren,
}

/// <summary>Whether a walk up or down the list returns the rows that cannot be selected.</summary>
public enum SuperListBoxSelectableMode
{
    IncludeAll,
    SkipUnselectableItems,
}
