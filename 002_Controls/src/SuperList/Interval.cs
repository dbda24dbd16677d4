using System;

namespace Controls;

/// <summary>A vertical span [TopY, BottomY) of the list box's content: a row, the viewport, the content itself.</summary>
public readonly struct Interval
{
    private Interval(double topY,double height)
    {
        TopY=topY;
        Height=height;
    }

    public static Interval Create(double topY,double height)=>new Interval(topY,height);

    public double TopY{get;}
    public double Height{get;}
    public double BottomY=>TopY+Height;
    public double CenterY=>TopY+0.5*Height;

    /// <summary>The interval grown by <paramref name="amount"/> above and below.</summary>
    public Interval Expand(double amount)=>new Interval(TopY-amount,Height+2*amount);

    /// <summary>The overlap of both intervals; of height 0 when they do not overlap.</summary>
    public Interval Intersect(in Interval other)
    {
        var topY=Math.Max(TopY,other.TopY);
        return new Interval(topY,Math.Max(0,Math.Min(BottomY,other.BottomY)-topY));
    }

    public bool Intersects(in Interval other)=>Math.Max(TopY,other.TopY)<Math.Min(BottomY,other.BottomY);

    public bool Contains(double y)=>TopY<=y&&y<BottomY;
}
