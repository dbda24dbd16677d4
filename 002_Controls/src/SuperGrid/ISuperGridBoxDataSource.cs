using System.Collections.Generic;

namespace Controls;

/// <summary>What a SuperGridBox shows in its rows: the cells of a row, each under its column's id.</summary>
public interface ISuperGridBoxDataSource
{
    /// <summary>The cells of the row <paramref name="rowId"/>; the grid reads them at once, so a buffer may be reused.</summary>
    IReadOnlyList<SuperGridBoxCell> GetCells(int rowId);
}
