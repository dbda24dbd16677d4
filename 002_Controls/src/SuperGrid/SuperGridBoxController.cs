using System;
using System.Collections.Generic;

namespace Controls;

/// <summary>
/// What the application holds and drives for a SuperGridBox: its rows (a SuperListBoxController), its columns and the
/// data source of its cells. The grid box it is shown in redraws on every change and on <see cref="Refresh"/>.
/// </summary>
public class SuperGridBoxController
{
    private readonly List<SuperGridBoxColumn> columns=new List<SuperGridBoxColumn>();
    private ISuperGridBoxDataSource dataSource;

    public SuperListBoxController Rows{get;}=new SuperListBoxController();
    public IReadOnlyList<SuperGridBoxColumn> Columns=>columns;

    public ISuperGridBoxDataSource DataSource
    {
        get=>dataSource;
        set
        {
            dataSource=value;
            Refresh();
        }
    }

    public void AddColumns(IEnumerable<SuperGridBoxColumn> newColumns)
    {
        columns.AddRange(newColumns);
        Refresh();
    }

    public void ClearColumns()
    {
        columns.Clear();
        Refresh();
    }

    /// <summary>Shows the columns and the cells of the rows anew, after the data source's data changed.</summary>
    public void Refresh()=>Changed?.Invoke();

    internal event Action Changed;
}
