using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Controls;

public partial class SuperListBox
{
    /// <summary>The ids of the highlighted rows in row order (kept until the highlights change).</summary>
    public IReadOnlyList<int> HighlightedIds=>cachedHighlightedIds??=highlightedIndicesSet.OrderBy(idx=>indexToOrderIndex[idx]).Select(idx=>ids[idx]).ToImmutableArray();
}
