using System.Collections.Generic;
using System.Linq;

namespace Controls;

/// <summary>What the user expanded or collapsed on a row.</summary>
public class SuperListBoxItemExpandedOrCollapsedByUserArgs
{
    public SuperListBoxItemExpandedOrCollapsedByUserArgs(int id,bool collapse,SuperListBoxExpandCollapseTargets target,int numDescendentLevels,IEnumerable<int> affectedRows)
    {
        Id=id;
        Collapse=collapse;
        Target=target;
        NumDescendentLevels=numDescendentLevels;
        AffectedRows=affectedRows.ToArray(); // NOTE: a copy, the list box hands over its scratch set
    }

    /// <summary>The id of the row the user acted on.</summary>
    public int Id{get;}
    public bool Collapse{get;}
    public SuperListBoxExpandCollapseTargets Target{get;}
    public int NumDescendentLevels{get;}
    /// <summary>The list box's indices of the rows whose collapsed state was set (the list box's GetIdAt gives their ids).</summary>
    public IReadOnlyList<int> AffectedRows{get;}
}
