using System;
using System.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da
{
    // Records: equality, hashing and comparison are structural over the fields in order.

    /// <summary>The external early start of an activity changed between two updates.</summary>
    [Serializable]
    public sealed class ActivityExternalEarlyStartChangedEvent : IEquatable<ActivityExternalEarlyStartChangedEvent>, IStructuralEquatable, IComparable<ActivityExternalEarlyStartChangedEvent>, IComparable, IStructuralComparable
    {
        public readonly int actId;
        public readonly FSharpValueOption<int> oldExternalEarlyStart;
        public readonly FSharpValueOption<int> newExternalEarlyStart;

        public ActivityExternalEarlyStartChangedEvent(int actId, FSharpValueOption<int> oldExternalEarlyStart, FSharpValueOption<int> newExternalEarlyStart)
        {
            this.actId = actId;
            this.oldExternalEarlyStart = oldExternalEarlyStart;
            this.newExternalEarlyStart = newExternalEarlyStart;
        }

        object[] fields() => new object[] { actId, oldExternalEarlyStart, newExternalEarlyStart };

        public int CompareTo(object obj, IComparer comp)
        {
            object[] these = fields(), those = ((ActivityExternalEarlyStartChangedEvent)obj).fields();
            for (int i = 0; i < these.Length; i++)
            {
                int result = GenericComparisonWithComparerIntrinsic(comp, these[i], those[i]);
                if (result != 0) return result;
            }
            return 0;
        }
        public int CompareTo(ActivityExternalEarlyStartChangedEvent obj) => obj == null ? 1 : CompareTo(obj, LanguagePrimitives.GenericComparer);
        public int CompareTo(object obj) => CompareTo((ActivityExternalEarlyStartChangedEvent)obj);
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            foreach (object field in fields()) hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, field) + ((hash << 6) + (hash >> 2)));
            return hash;
        }
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is ActivityExternalEarlyStartChangedEvent other && GenericEqualityWithComparerIntrinsic(comp, fields(), other.fields());
        public bool Equals(ActivityExternalEarlyStartChangedEvent obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        public override bool Equals(object obj) => Equals(obj as ActivityExternalEarlyStartChangedEvent);
    }

    /// <summary>A relationship of an activity with another project was added, removed or modified between two updates.</summary>
    [Serializable]
    public sealed class ActivityExternalPredecessorModifiedEvent : IEquatable<ActivityExternalPredecessorModifiedEvent>, IStructuralEquatable, IComparable<ActivityExternalPredecessorModifiedEvent>, IComparable, IStructuralComparable
    {
        public readonly int actId;
        public readonly ExternalRelationshipChange change;
        public readonly FSharpValueOption<int> oldExternalEarlyStart;
        public readonly FSharpValueOption<int> newExternalEarlyStart;
        public readonly bool isExternal;

        public ActivityExternalPredecessorModifiedEvent(int actId, ExternalRelationshipChange change, FSharpValueOption<int> oldExternalEarlyStart, FSharpValueOption<int> newExternalEarlyStart, bool isExternal)
        {
            this.actId = actId;
            this.change = change;
            this.oldExternalEarlyStart = oldExternalEarlyStart;
            this.newExternalEarlyStart = newExternalEarlyStart;
            this.isExternal = isExternal;
        }

        object[] fields() => new object[] { actId, change, oldExternalEarlyStart, newExternalEarlyStart, isExternal };

        public int CompareTo(object obj, IComparer comp)
        {
            object[] these = fields(), those = ((ActivityExternalPredecessorModifiedEvent)obj).fields();
            for (int i = 0; i < these.Length; i++)
            {
                int result = GenericComparisonWithComparerIntrinsic(comp, these[i], those[i]);
                if (result != 0) return result;
            }
            return 0;
        }
        public int CompareTo(ActivityExternalPredecessorModifiedEvent obj) => obj == null ? 1 : CompareTo(obj, LanguagePrimitives.GenericComparer);
        public int CompareTo(object obj) => CompareTo((ActivityExternalPredecessorModifiedEvent)obj);
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            foreach (object field in fields()) hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, field) + ((hash << 6) + (hash >> 2)));
            return hash;
        }
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is ActivityExternalPredecessorModifiedEvent other && GenericEqualityWithComparerIntrinsic(comp, fields(), other.fields());
        public bool Equals(ActivityExternalPredecessorModifiedEvent obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        public override bool Equals(object obj) => Equals(obj as ActivityExternalPredecessorModifiedEvent);
    }

    /// <summary>A WBS node was renamed; the names are ids of the unified name table.</summary>
    [Serializable]
    public sealed class WbsNodeNameChangedEvent : IEquatable<WbsNodeNameChangedEvent>, IStructuralEquatable, IComparable<WbsNodeNameChangedEvent>, IComparable, IStructuralComparable
    {
        public readonly int inputDataIndex;
        public readonly int oldName;
        public readonly int newName;

        public WbsNodeNameChangedEvent(int inputDataIndex, int oldName, int newName)
        {
            this.inputDataIndex = inputDataIndex;
            this.oldName = oldName;
            this.newName = newName;
        }

        object[] fields() => new object[] { inputDataIndex, oldName, newName };

        public int CompareTo(object obj, IComparer comp)
        {
            object[] these = fields(), those = ((WbsNodeNameChangedEvent)obj).fields();
            for (int i = 0; i < these.Length; i++)
            {
                int result = GenericComparisonWithComparerIntrinsic(comp, these[i], those[i]);
                if (result != 0) return result;
            }
            return 0;
        }
        public int CompareTo(WbsNodeNameChangedEvent obj) => obj == null ? 1 : CompareTo(obj, LanguagePrimitives.GenericComparer);
        public int CompareTo(object obj) => CompareTo((WbsNodeNameChangedEvent)obj);
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            foreach (object field in fields()) hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, field) + ((hash << 6) + (hash >> 2)));
            return hash;
        }
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is WbsNodeNameChangedEvent other && GenericEqualityWithComparerIntrinsic(comp, fields(), other.fields());
        public bool Equals(WbsNodeNameChangedEvent obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        public override bool Equals(object obj) => Equals(obj as WbsNodeNameChangedEvent);
    }

    /// <summary>The project's start-to-start lag option changed.</summary>
    [Serializable]
    public sealed class StartToStartLagModeChangedEvent : IEquatable<StartToStartLagModeChangedEvent>, IStructuralEquatable, IComparable<StartToStartLagModeChangedEvent>, IComparable, IStructuralComparable
    {
        public readonly bool wasDefined;
        public readonly bool isDefined;

        public StartToStartLagModeChangedEvent(bool wasDefined, bool isDefined)
        {
            this.wasDefined = wasDefined;
            this.isDefined = isDefined;
        }

        object[] fields() => new object[] { wasDefined, isDefined };

        public int CompareTo(object obj, IComparer comp)
        {
            object[] these = fields(), those = ((StartToStartLagModeChangedEvent)obj).fields();
            for (int i = 0; i < these.Length; i++)
            {
                int result = GenericComparisonWithComparerIntrinsic(comp, these[i], those[i]);
                if (result != 0) return result;
            }
            return 0;
        }
        public int CompareTo(StartToStartLagModeChangedEvent obj) => obj == null ? 1 : CompareTo(obj, LanguagePrimitives.GenericComparer);
        public int CompareTo(object obj) => CompareTo((StartToStartLagModeChangedEvent)obj);
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            foreach (object field in fields()) hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, field) + ((hash << 6) + (hash >> 2)));
            return hash;
        }
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is StartToStartLagModeChangedEvent other && GenericEqualityWithComparerIntrinsic(comp, fields(), other.fields());
        public bool Equals(StartToStartLagModeChangedEvent obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        public override bool Equals(object obj) => Equals(obj as StartToStartLagModeChangedEvent);
    }

    /// <summary>The project's option to follow relationships with other projects changed.</summary>
    [Serializable]
    public sealed class AreExternalRelationshipsActiveChangedEvent : IEquatable<AreExternalRelationshipsActiveChangedEvent>, IStructuralEquatable, IComparable<AreExternalRelationshipsActiveChangedEvent>, IComparable, IStructuralComparable
    {
        public readonly bool areActive;

        public AreExternalRelationshipsActiveChangedEvent(bool areActive)
        {
            this.areActive = areActive;
        }

        object[] fields() => new object[] { areActive };

        public int CompareTo(object obj, IComparer comp)
        {
            object[] these = fields(), those = ((AreExternalRelationshipsActiveChangedEvent)obj).fields();
            for (int i = 0; i < these.Length; i++)
            {
                int result = GenericComparisonWithComparerIntrinsic(comp, these[i], those[i]);
                if (result != 0) return result;
            }
            return 0;
        }
        public int CompareTo(AreExternalRelationshipsActiveChangedEvent obj) => obj == null ? 1 : CompareTo(obj, LanguagePrimitives.GenericComparer);
        public int CompareTo(object obj) => CompareTo((AreExternalRelationshipsActiveChangedEvent)obj);
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            foreach (object field in fields()) hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, field) + ((hash << 6) + (hash >> 2)));
            return hash;
        }
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is AreExternalRelationshipsActiveChangedEvent other && GenericEqualityWithComparerIntrinsic(comp, fields(), other.fields());
        public bool Equals(AreExternalRelationshipsActiveChangedEvent obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        public override bool Equals(object obj) => Equals(obj as AreExternalRelationshipsActiveChangedEvent);
    }

    /// <summary>The project's progressed-activity scheduling option changed.</summary>
    [Serializable]
    public sealed class ProgressedSchedulingModeChangedEvent : IEquatable<ProgressedSchedulingModeChangedEvent>, IStructuralEquatable, IComparable<ProgressedSchedulingModeChangedEvent>, IComparable, IStructuralComparable
    {
        public readonly bool wasDefined;
        public readonly bool isDefined;

        public ProgressedSchedulingModeChangedEvent(bool wasDefined, bool isDefined)
        {
            this.wasDefined = wasDefined;
            this.isDefined = isDefined;
        }

        object[] fields() => new object[] { wasDefined, isDefined };

        public int CompareTo(object obj, IComparer comp)
        {
            object[] these = fields(), those = ((ProgressedSchedulingModeChangedEvent)obj).fields();
            for (int i = 0; i < these.Length; i++)
            {
                int result = GenericComparisonWithComparerIntrinsic(comp, these[i], those[i]);
                if (result != 0) return result;
            }
            return 0;
        }
        public int CompareTo(ProgressedSchedulingModeChangedEvent obj) => obj == null ? 1 : CompareTo(obj, LanguagePrimitives.GenericComparer);
        public int CompareTo(object obj) => CompareTo((ProgressedSchedulingModeChangedEvent)obj);
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            foreach (object field in fields()) hash = -1640531527 + (GenericHashWithComparerIntrinsic(comp, field) + ((hash << 6) + (hash >> 2)));
            return hash;
        }
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is ProgressedSchedulingModeChangedEvent other && GenericEqualityWithComparerIntrinsic(comp, fields(), other.fields());
        public bool Equals(ProgressedSchedulingModeChangedEvent obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        public override bool Equals(object obj) => Equals(obj as ProgressedSchedulingModeChangedEvent);
    }

}
