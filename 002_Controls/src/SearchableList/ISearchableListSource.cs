using System.Collections.Generic;

namespace Controls;

/// <summary>A list in sections that can be searched: its sections, and for a search text the elements of each that match.</summary>
public interface ISearchableListSource
{
    IReadOnlyList<IListSection> Sections{get;}
    IReadOnlyList<IListVisibleSection> Query(string searchText);
}
