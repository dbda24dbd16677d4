using System;

namespace Drarotro.Scheduling;

/// <summary>
/// An instant (minutes from the base date) with whether it is stable, that is, stays on a finish minute rather than
/// moving to the next working start. <see cref="MaxValue"/> stands for no date.
/// </summary>
public readonly struct InstantWithStability : IComparable<InstantWithStability>, IComparable
{
    readonly int instant;
    readonly bool isStable;

    InstantWithStability(int instant, bool isStable)
    {
        this.instant = instant;
        this.isStable = isStable;
    }

    /// <summary>An instant that is not the no-date value.</summary>
    public static InstantWithStability CreateNoMaxValue(int instant, bool isStable) => new InstantWithStability(instant, isStable);

    public static InstantWithStability CreateNoMaxValueStable(int instant) => new InstantWithStability(instant, true);

    public static readonly InstantWithStability MaxValue = new InstantWithStability(int.MaxValue, false);

    public int Instant => instant;
    public bool IsStable => isStable;
    public bool IsMaxValue => instant == int.MaxValue;

    /// <summary>Earlier instants first; at the same instant, the stable one first.</summary>
    public static bool operator <(InstantWithStability a, InstantWithStability b) =>
        a.instant < b.instant || (a.instant == b.instant && a.isStable && !b.isStable);

    public static bool operator >(InstantWithStability a, InstantWithStability b) => b < a;

    public int CompareTo(InstantWithStability other) => this < other ? -1 : other < this ? 1 : 0;

    public int CompareTo(object obj) => CompareTo((InstantWithStability)obj);
}

/// <summary>What set off a recalculation.</summary>
public enum Impulse : byte
{
    None = 0,
    Forward = 1,
    Backward = 2,
    ActStart = 3,
    ActFinish = 4,
    Finish = 5
}
