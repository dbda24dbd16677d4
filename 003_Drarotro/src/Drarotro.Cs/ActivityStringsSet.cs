using System;
using System.Collections.Generic;
using System.Threading;

namespace Drarotro.Cs;

/// <summary>
/// The milestones (activity id and name) met while cataloguing XER files, each with the number of projects that hold
/// it. One set per thread; the sets are merged with <see cref="AddRange"/>.
/// </summary>
public sealed class ActivityStringsSet
{
    readonly Dictionary<(string, string), int> indexes = new Dictionary<(string, string), int>();
    internal readonly List<string> ids = new List<string>();
    internal readonly List<string> names = new List<string>();
    internal readonly List<int> numProjects = new List<int>();
    readonly List<int> lastProject = new List<int>();
    int currentProject;

    /// <summary>Starts the strings of the next project: a string counts once per project.</summary>
    internal void BeginProject() => currentProject++;

    internal void Add(string id, string name)
    {
        int index = indexOf(id, name);
        if (lastProject[index] != currentProject)
        {
            lastProject[index] = currentProject;
            numProjects[index]++;
        }
    }

    int indexOf(string id, string name)
    {
        if (!indexes.TryGetValue((id, name), out int index))
        {
            index = ids.Count;
            indexes.Add((id, name), index);
            ids.Add(id);
            names.Add(name);
            numProjects.Add(0);
            lastProject.Add(-1);
        }
        return index;
    }

    /// <summary>Adds the strings of <paramref name="other"/>, whose projects are others than this set's.</summary>
    public void AddRange(ActivityStringsSet other)
    {
        for (int i = 0; i < other.ids.Count; i++)
            numProjects[indexOf(other.ids[i], other.names[i])] += other.numProjects[i];
    }

    /// <summary>The strings in the order of their ids (then names), for the milestones table.</summary>
    public ActivityStringsSortedList BuildSortedList(CancellationToken token)
    {
        string[] idArray = ids.ToArray();
        string[] nameArray = names.ToArray();
        int[] order = new int[idArray.Length];
        for (int i = 0; i < order.Length; i++)
            order[i] = i;
        token.ThrowIfCancellationRequested();
        Array.Sort(order, (a, b) =>
        {
            int c = string.Compare(idArray[a], idArray[b], StringComparison.OrdinalIgnoreCase);
            return c != 0 ? c : string.CompareOrdinal(nameArray[a], nameArray[b]);
        });
        return new ActivityStringsSortedList(idArray, nameArray, numProjects.ToArray(), order);
    }
}

/// <summary>The milestones of an <see cref="ActivityStringsSet"/>, sorted; a row is an index of the set.</summary>
public sealed partial class ActivityStringsSortedList
{
    internal readonly string[] ids;
    internal readonly string[] names;
    internal readonly int[] numProjects;
    readonly int[] orderedIndices;

    internal ActivityStringsSortedList(string[] ids, string[] names, int[] numProjects, int[] orderedIndices)
    {
        this.ids = ids;
        this.names = names;
        this.numProjects = numProjects;
        this.orderedIndices = orderedIndices;
    }

    public IEnumerable<int> OrderedIndices => orderedIndices;

    public string AllocateActivityId(int index) => ids[index];

    /// <summary>Fills <paramref name="output"/> with the rows, in order, whose id or name holds <paramref name="searchText"/> (any case).</summary>
    public void Search(string searchText, List<int> output)
    {
        foreach (int i in orderedIndices)
            if (ids[i].Contains(searchText, StringComparison.OrdinalIgnoreCase) || names[i].Contains(searchText, StringComparison.OrdinalIgnoreCase))
                output.Add(i);
    }
}
