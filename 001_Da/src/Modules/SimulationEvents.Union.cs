using System.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da
{
  // The rest of SimulationEventDetail and DurationAdjustment: the union's tag,
  // constructor and case makers; structural comparison and hashing (by tag, then by the case's item; field by field).
  public static partial class Simulation
  {
    public abstract partial class SimulationEventDetail
    {
      internal readonly int _tag;

      internal SimulationEventDetail(int _tag) { this._tag = _tag; }

      public int Tag => _tag;

      public static SimulationEventDetail NewStartJumps(StartJump[] item) => new StartJumps(item);

      public static SimulationEventDetail NewFinishJumps(FinishJump[] item) => new FinishJumps(item);

      public static SimulationEventDetail NewRecovery(RecoveryDetails item) => new Recovery(item);

      public static SimulationEventDetail NewInterval(ActivityInterval[] item) => new Interval(item);

      object caseItem() => this switch
      {
        StartJumps c => c.item,
        FinishJumps c => c.item,
        Recovery c => c.item,
        Interval c => c.item,
        Revision c => c.item,
        ForwardPassModeChangedTo c => c.item,
        IrregularActuals c => c.item,
        DurationAdjustments c => c.item,
        _ => null
      };

      public int CompareTo(SimulationEventDetail obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

      public int CompareTo(object obj) => CompareTo((SimulationEventDetail)obj);

      public int CompareTo(object obj, IComparer comp)
      {
        var other = (SimulationEventDetail)obj;
        if (other == null) return 1;
        return _tag != other._tag ? _tag - other._tag : GenericComparisonWithComparerIntrinsic(comp, caseItem(), other.caseItem());
      }

      public int GetHashCode(IEqualityComparer comp) =>
        -1640531527 + (GenericHashWithComparerIntrinsic(comp, caseItem()) + ((_tag << 6) + (_tag >> 2)));

      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public sealed partial class DurationAdjustment
    {
      (int, int, int, int, int, bool) fields() =>
        (_actId, _beforeRemainingDuration, _afterRemainingDuration, _beforeFloat, _afterFloat, _hasImpact);

      public bool Equals(DurationAdjustment obj) => obj != null && fields().Equals(obj.fields());

      public override bool Equals(object obj) => Equals(obj as DurationAdjustment);

      public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as DurationAdjustment);

      public override int GetHashCode() => fields().GetHashCode();

      public int GetHashCode(IEqualityComparer comp) => GetHashCode();

      public int CompareTo(DurationAdjustment obj) => obj == null ? 1 : fields().CompareTo(obj.fields());

      public int CompareTo(object obj) => CompareTo((DurationAdjustment)obj);

      public int CompareTo(object obj, IComparer comp) => CompareTo((DurationAdjustment)obj);
    }
  }
}
