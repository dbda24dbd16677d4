/*
 * Holds the small types and reusable function objects used by the schedule merge. These are a
 * two-case output mode, a calendar lookup record, an exception that carries a bucket index and a
 * probe flag, equality for merge lineages, and FSharpFunc classes that filter and convert parsed
 * catalog results. Each filter and converter takes a (path, parse result) pair, where Tag 1 is the
 * Error case. ParseErrorPicker keeps only the errors, while CatalogWithFailuresPicker and
 * UsableProjects look only at successful catalogs. ToProject builds a Project from a catalog
 * project, and BucketPass captures per-bucket state and shared counters so that probeBucket can be
 * called with just an index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Drarotro.XerCatalogParser;
using static Drarotro.XerParsingHelpers;
namespace Da;

public static partial class ScheduleMerge
{
    /// <summary>
    /// Union with two cases, SingleFile (tag 0) and ByDataDate (tag 1). Each case is held as one
    /// shared static instance, and equality, hashing and ordering all reduce to comparing _tag.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class ScheduleMergeOutputMode : IEquatable<ScheduleMergeOutputMode>, IStructuralEquatable, IComparable<ScheduleMergeOutputMode>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Case number: 0 means SingleFile and 1 means ByDataDate. No other value is created in
        /// this class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        /// <summary>
        /// Cached instance, so every read of SingleFile returns this same object instead of
        /// allocating a new one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ScheduleMergeOutputMode _unique_SingleFile = new ScheduleMergeOutputMode(0);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ScheduleMergeOutputMode _unique_ByDataDate = new ScheduleMergeOutputMode(1);

        /// <summary>
        /// The constructor is internal, so outside code can only obtain the two cached cases
        /// through the static properties.
        /// </summary>
        [DebuggerNonUserCode]
        internal ScheduleMergeOutputMode(int _tag)
        {
            this._tag = _tag;
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static ScheduleMergeOutputMode SingleFile
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            get
            {
                return _unique_SingleFile;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSingleFile
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 0;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static ScheduleMergeOutputMode ByDataDate
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode]
            get
            {
                return _unique_ByDataDate;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsByDataDate
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 1;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag;
            }
        }

        /// <summary>
        /// Debugger text uses the "%+0.8A" structured format, which limits how deep and wide the
        /// printed value goes.
        /// </summary>
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ScheduleMergeOutputMode, string>>(
                new PrintfFormat<FSharpFunc<ScheduleMergeOutputMode, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ScheduleMergeOutputMode, string>>(
                new PrintfFormat<FSharpFunc<ScheduleMergeOutputMode, string>, Unit, string, string, ScheduleMergeOutputMode>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Any instance sorts after null, which returns 1. Otherwise the result is the tag
        /// difference: SingleFile compared with ByDataDate gives 0 - 1 = -1, so SingleFile orders
        /// first.
        /// </summary>
        public int CompareTo(ScheduleMergeOutputMode obj)
        {
            if (obj is null)
            {
                return 1;
            }
            return _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for an object of another type. A null argument
            // casts to null and so yields 1.
            return CompareTo((ScheduleMergeOutputMode)obj);
        }

        /// <summary>
        /// The supplied comparer is ignored because the tag alone decides the order.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((ScheduleMergeOutputMode)obj);
        }

        /// <summary>
        /// The hash is the tag itself, 0 or 1, and the comparer is not used.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return _tag;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ScheduleMergeOutputMode obj, IEqualityComparer comp)
        {
            return obj is not null && _tag == obj._tag;
        }

        /// <summary>
        /// Null or an object of another type gives false rather than throwing.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as ScheduleMergeOutputMode;
            return other is not null ? Equals(other, comp) : false;
        }

        public bool Equals(ScheduleMergeOutputMode obj)
        {
            return obj is not null && _tag == obj._tag;
        }

        public sealed override bool Equals(object obj)
        {
            var other = obj as ScheduleMergeOutputMode;
            return other is not null ? Equals(other) : false;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class CalendarFullLookupKey : IEquatable<CalendarFullLookupKey>, IStructuralEquatable, IComparable<CalendarFullLookupKey>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Record fields of the calendar lookup key. Only path gets a public accessor here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _path;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int _clndrId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _calName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _projectId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _baseClndr;

        /// <summary>
        /// ValueNone stands for no last-change timestamp, instead of a sentinel DateTime.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpValueOption<DateTime> _lastChange;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _clndrType;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string path
        {
            [DebuggerNonUserCode]
            get
            {
                return this._path;
            }
        }
    }

    /// <summary>
    /// Exception whose payload is a bucket index and a probe flag. Its equality and hash are
    /// structural over those two fields only, not over message or stack trace.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Exception)]
    [Serializable]
    internal class SuccessorFoundException : Exception, IStructuralEquatable
    {
        internal int _bucketIdx;
        internal bool _isProbe;
        internal SuccessorFoundException(int bucketIdx, bool isProbe)
        {
            this._bucketIdx = bucketIdx;
            this._isProbe = isProbe;
        }
        /// <summary>
        /// The parameterless form leaves bucketIdx at 0 and isProbe at false.
        /// </summary>
        internal SuccessorFoundException() { }
        protected SuccessorFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        { }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        internal int bucketIdx { get { return this._bucketIdx; } }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        internal bool isProbe { get { return this._isProbe; } }

        /// <summary>
        /// Message is the "%+A" rendering of the exception, which shows both payload fields.
        /// </summary>
        public override string Message
        {
            get
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SuccessorFoundException, string>>(
                    new PrintfFormat<FSharpFunc<SuccessorFoundException, string>, Unit, string, string, SuccessorFoundException>("%+A")).Invoke(this);
            }
        }

        /// <summary>
        /// Mixes isProbe (as 1 or 0) first and bucketIdx second, each step adding the shifted
        /// previous hash to -1640531527 plus the field. With isProbe true, the first step gives
        /// -1640531527 + 1 = -1640531526. Arithmetic wraps on overflow in the default unchecked
        /// context, and the comparer is unused.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + ((isProbe ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (bucketIdx + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode() { return GetHashCode(LanguagePrimitives.GenericEqualityComparer); }

        /// <summary>
        /// Same reference is equal. Another SuccessorFoundException is equal only when bucketIdx
        /// matches and then isProbe matches. Any other exception type or null is unequal.
        /// </summary>
        internal bool Equals(Exception obj, IEqualityComparer comp)
        {
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            else if (obj is null ? false : obj is SuccessorFoundException)
            {
                var other = (SuccessorFoundException)obj;
                return bucketIdx == other.bucketIdx
                 ? isProbe == other.isProbe
                 : false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Objects that are not exceptions, including null, compare false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as Exception;
            return other is not null ? Equals(other, comp) : false;
        }

        internal bool Equals(Exception obj)
        {
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            else if (obj is null ? false : obj is SuccessorFoundException)
            {
                var other = (SuccessorFoundException)obj;
                // Same test as the comparer overload, done through the default int and bool
                // comparers.
                return EqualityComparer<int>.Default.Equals((int)(bucketIdx), (int)(other.bucketIdx))
                 ? EqualityComparer<bool>.Default.Equals((bool)(isProbe), (bool)(other.isProbe))
                 : false;
            }
            else
            {
                return false;
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as Exception;
            return other is not null ? Equals(other) : false;
        }
    }

    public sealed partial class MergeLineage : IEquatable<MergeLineage>, IStructuralEquatable, IComparable<MergeLineage>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Routes through the typed overload, which receives the comparer argument.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as MergeLineage;
            return other is not null ? Equals(other, comp) : false;
        }

        public bool Equals(MergeLineage obj)
        {
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            else if (obj is null)
            {
                return false;
            }
            else
            {
                // Lineages are equal when path, then xerId, then dataDate all match, stopping at
                // the first mismatch. The static string.Equals treats two null paths as equal, and
                // DateTime.Equals compares ticks only.
                return string.Equals(_path, obj._path) ? _xerId == obj._xerId ? DateTime.Equals(_dataDate, obj._dataDate) : false : false;
            }
        }

        public sealed override bool Equals(object obj)
        {
            var other = obj as MergeLineage;
            return other is not null ? Equals(other) : false;
        }
    }

    /// <summary>
    /// Chooser that turns a failed parse into ValueSome(path, error) and a successful parse into
    /// ValueNone.
    /// </summary>
    [Serializable]
    internal sealed class ParseErrorPicker : FSharpFunc<Tuple<string, FSharpResult<FileCatalog2, ParseFileCatalogError>>, FSharpValueOption<Tuple<string, ParseFileCatalogError>>>
    {
        [DebuggerNonUserCode]
        internal ParseErrorPicker() { }

        public override FSharpValueOption<Tuple<string, ParseFileCatalogError>> Invoke(Tuple<string, FSharpResult<FileCatalog2, ParseFileCatalogError>> tupledArg)
        {
            var path2 = tupledArg.Item1;
            var result = tupledArg.Item2;
            // Tag 1 is the Error case of FSharpResult. The empty branch falls through to read
            // ErrorValue below.
            if (result.Tag == 1)
            {
            }
            else
            {
                return FSharpValueOption<Tuple<string, ParseFileCatalogError>>.ValueNone;
            }
            var err = result.ErrorValue;
            return FSharpValueOption<Tuple<string, ParseFileCatalogError>>.NewValueSome(new Tuple<string, ParseFileCatalogError>(path2, err));
        }
        internal static readonly ParseErrorPicker @this = new ParseErrorPicker();
    }
    /// <summary>
    /// Predicate that is true when a project's DataDate does not hold a valid DateTime.
    /// </summary>
    [Serializable]
    internal sealed class HasInvalidDataDate : FSharpFunc<CatalogProject2, bool>
    {
        [DebuggerNonUserCode]
        internal HasInvalidDataDate() { }

        public override bool Invoke(CatalogProject2 proj)
        {
            ParsedDateTime obj = proj.DataDate;
            return !obj.HasValidDateTime;
        }
        internal static readonly HasInvalidDataDate @this = new HasInvalidDataDate();
    }
    /// <summary>
    /// Chooser that keeps a successfully parsed catalog only when something inside it went wrong.
    /// Parse errors give ValueNone.
    /// </summary>
    [Serializable]
    internal sealed class CatalogWithFailuresPicker : FSharpFunc<Tuple<string, FSharpResult<FileCatalog2, ParseFileCatalogError>>, FSharpValueOption<Tuple<string, FileCatalog2>>>
    {
        [DebuggerNonUserCode]
        internal CatalogWithFailuresPicker() { }

        public override FSharpValueOption<Tuple<string, FileCatalog2>> Invoke(Tuple<string, FSharpResult<FileCatalog2, ParseFileCatalogError>> tupledArg)
        {
            var path2 = tupledArg.Item1;
            var result = tupledArg.Item2;
            if (result.Tag == 1)
            {
            }
            else
            {
                var fc = result.ResultValue;
                // Counts projects with an unusable data date by filtering and then enumerating the
                // whole sequence.
                var numProjectsWithInvalidDataDates = SeqModule.Length<CatalogProject2>(SeqModule.Filter<CatalogProject2>(HasInvalidDataDate.@this, fc.projects));
                // A catalog is reported when failed projects plus invalid-date projects exceed
                // zero. For example, 0 failures and 2 bad dates gives 2, so it is kept, while 0
                // and 0 gives ValueNone.
                if (fc.numFailedProjects + numProjectsWithInvalidDataDates > 0)
                {
                    return FSharpValueOption<Tuple<string, FileCatalog2>>.NewValueSome(new Tuple<string, FileCatalog2>(path2, fc));
                }
                return FSharpValueOption<Tuple<string, FileCatalog2>>.ValueNone;
            }
            return FSharpValueOption<Tuple<string, FileCatalog2>>.ValueNone;
        }
        internal static readonly CatalogWithFailuresPicker @this = new CatalogWithFailuresPicker();
    }
    /// <summary>
    /// Two-argument converter from (index, catalog project) to a Project, taking the index as the
    /// Project's first constructor argument.
    /// </summary>
    [Serializable]
    internal sealed class ToProject : OptimizedClosures.FSharpFunc<int, CatalogProject2, Project>
    {
        [DebuggerNonUserCode]
        internal ToProject() { }

        public override Project Invoke(int idx, CatalogProject2 proj)
        {
            // The id indexes and name indexes are each sorted ascending on their own, so the i-th
            // id and the i-th name need not belong to the same activity.
            var activityIdxs = Array.ConvertAll(proj.Activities, t => t.idIdx);
            Array.Sort(activityIdxs);
            var activityNames = Array.ConvertAll(proj.Activities, t => t.nameIdx);
            Array.Sort(activityNames);
            ParsedDateTime dataDate = proj.DataDate;
            ParsedDateTime obj = proj.PlannedStart;
            // An invalid PlannedStart becomes ValueNone instead of carrying an unusable DateTime.
            var plannedStart = obj.HasValidDateTime
                ? FSharpValueOption<DateTime>.NewValueSome(proj.PlannedStart.DateTime)
                : FSharpValueOption<DateTime>.ValueNone;
            // Each new Project starts with the boolean argument false and no ScoredLink.
            return new Project(idx, proj, dataDate.DateTime, plannedStart, activityIdxs, activityNames, false, FSharpValueOption<ScoredLink<Project, double>>.ValueNone);
        }
        internal static readonly ToProject @this = new ToProject();
    }
    /// <summary>
    /// Predicate that is true only for projects that are not external stubs and have a valid
    /// DataDate. A stub is rejected whatever its date.
    /// </summary>
    [Serializable]
    internal sealed class IsDatedNonStubProject : FSharpFunc<CatalogProject2, bool>
    {
        [DebuggerNonUserCode]
        internal IsDatedNonStubProject() { }

        public override bool Invoke(CatalogProject2 proj)
        {
            if (proj.IsExternalStub)
            {
            }
            else
            {
                ParsedDateTime obj = proj.DataDate;
                return obj.HasValidDateTime;
            }
            return false;
        }
        internal static readonly IsDatedNonStubProject @this = new IsDatedNonStubProject();
    }
    /// <summary>
    /// Maps one (path, parse result) pair to its usable projects, so a collect over all files skips
    /// failed parses.
    /// </summary>
    [Serializable]
    internal sealed class UsableProjects : FSharpFunc<Tuple<string, FSharpResult<FileCatalog2, ParseFileCatalogError>>, IEnumerable<CatalogProject2>>
    {
        [DebuggerNonUserCode]
        internal UsableProjects() { }

        public override IEnumerable<CatalogProject2> Invoke(Tuple<string, FSharpResult<FileCatalog2, ParseFileCatalogError>> tupledArg)
        {
            var result = tupledArg.Item2;
            // An Error result (Tag 1) falls through to the empty sequence at the end.
            if (result.Tag == 1)
            {
            }
            else
            {
                var fc = result.ResultValue;
                var projects = fc.projects;
                // Returns a lazy filtered sequence, so the IsDatedNonStubProject check runs only
                // when the result is enumerated.
                return SeqModule.Filter<CatalogProject2>(IsDatedNonStubProject.@this, projects);
            }
            return SeqModule.Empty<CatalogProject2>();
        }
        internal static readonly UsableProjects @this = new UsableProjects();
    }
    /// <summary>
    /// Key function that returns a Project's DataDate.
    /// </summary>
    [Serializable]
    internal sealed class ProjectDateKey : FSharpFunc<Project, DateTime>
    {
        [DebuggerNonUserCode]
        internal ProjectDateKey() { }

        public override DateTime Invoke(Project proj)
        {
            return proj.DataDate;
        }
        internal static readonly ProjectDateKey @this = new ProjectDateKey();
    }
    /// <summary>
    /// Captured state for one bucket pass: the bucket array, the current index i and its bucket,
    /// plus three FSharpRef counters. The counters are reference cells, so increments made by
    /// probeBucket are visible to every holder of the same cells.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [Serializable]
    internal sealed class BucketPass
    {
        public DataDateBucket[] poolBuckets;

        public FSharpRef<int> totalSkippedBuckets;

        public FSharpRef<int> probeSuccesses;

        public FSharpRef<int> prunes;

        /// <summary>
        /// Position of the captured bucket within poolBuckets.
        /// </summary>
        public int i;

        public DataDateBucket bucket;

        public BucketPass(DataDateBucket[] poolBuckets, FSharpRef<int> totalSkippedBuckets, FSharpRef<int> probeSuccesses, FSharpRef<int> prunes, int i, DataDateBucket bucket)
        {
            this.poolBuckets = poolBuckets;
            this.totalSkippedBuckets = totalSkippedBuckets;
            this.probeSuccesses = probeSuccesses;
            this.prunes = prunes;
            this.i = i;
            this.bucket = bucket;
        }

        /// <summary>
        /// Forwards to probeBucket with the captured values and the given index as the last
        /// argument.
        /// </summary>
        internal void Invoke(int index)
        {
            probeBucket(poolBuckets, i, bucket, totalSkippedBuckets, probeSuccesses, prunes, index);
        }
    }
    /// <summary>
    /// Pairs each Project's DataDate with its SuccessorSimilarity. As a ValueTuple the pair orders
    /// by date first and breaks ties by similarity.
    /// </summary>
    [Serializable]
    internal sealed class DateAndSuccessorSimilarity : FSharpFunc<Project, ValueTuple<DateTime, double>>
    {
        [DebuggerNonUserCode]
        internal DateAndSuccessorSimilarity() { }

        public override ValueTuple<DateTime, double> Invoke(Project p)
        {
            return new ValueTuple<DateTime, double>(p.DataDate, p.SuccessorSimilarity);
        }
        internal static readonly DateAndSuccessorSimilarity @this = new DateAndSuccessorSimilarity();
    }
}
