namespace Controls;

/// <summary>A span between two coordinates on one axis, such as the part of a Gantt bar between two instants.</summary>
public readonly struct CoordinateInterval
{
    public CoordinateInterval(double start,double end)
    {
        Start=start;
        End=end;
    }

    public double Start{get;}
    public double End{get;}

    /// <summary>No span (a bar without this part).</summary>
    public static CoordinateInterval Empty=>default;
}
