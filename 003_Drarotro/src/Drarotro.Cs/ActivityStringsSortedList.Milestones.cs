namespace Drarotro.Cs;

public sealed partial class ActivityStringsSortedList
{
    /// <summary>The name of the milestone at <paramref name="index"/>; for the catalogue's milestones table.</summary>
    public string GetName(int index) => names[index];

    /// <summary>The number of projects that hold the milestone at <paramref name="index"/>.</summary>
    public int GetNumProjects(int index) => numProjects[index];
}
