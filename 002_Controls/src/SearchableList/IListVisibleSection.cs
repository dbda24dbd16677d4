using System.Collections.Generic;

namespace Controls;

/// <summary>
/// The elements of one section that a search leaves visible: the section's index, the sorted indices of its visible
/// elements, and whether the first of them is a phantom (an element offered though it does not match, e.g. "create new").
/// </summary>
public interface IListVisibleSection
{
    int SectionIdx{get;}
    bool IsFirstElementPhantom{get;}
    IReadOnlyList<int> SortedVisibleElementIdxs{get;}
}
