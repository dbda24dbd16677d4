/*
 * Holds report-side data and view-model types, all nested in the static Core class and built on
 * FSharp.Core primitives. ProjectOverviewData has structural equality and summary flags derived
 * from activity counts. ReportDataVM turns a timeline transform, given as fractions of the
 * reporting period, into a concrete date range. It raises PropertyChanged only when a value
 * actually changes. ExportError is a closed set of seven tagged singleton cases, compared, hashed
 * and ordered by tag alone. ExportVM holds export settings behind an initialization guard and
 * raises PropertyChanged for each setting and for the CanExport flag that depends on them.
 */
namespace Da.Report
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Da.Shared;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using UtilFs.Collections;

    public static partial class Core
    {
        public sealed partial class ProjectOverviewData : IEquatable<Core.ProjectOverviewData>, IStructuralEquatable
        {
            /// <summary>
            /// The hash is delegated to the comparer-taking overload with the generic equality
            /// comparer, so it uses the same structural view of the fields as the equality members
            /// below.
            /// </summary>
            public override sealed int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Structural equality for callers that supply their own comparer. A null argument
            /// gives false. Otherwise fields are compared one by one, and the first mismatch ends
            /// the check.
            /// </summary>
            public bool Equals(
                Core.ProjectOverviewData obj,
                IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // The name is compared ordinally first, then the period error array,
                        // target activity, period bounds and threshold, all with the supplied
                        // comparer. Whatever fields remain are left to
                        // Core.projectOverviewDataEqualsRest, which gets the same comparer.
                        return string.Equals(this.ProjectName, obj.ProjectName) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypedIndexArray<Core.PeriodValidationErrors>>(comp, this.PeriodErrors, obj.PeriodErrors) && this.TargetActivityId.Equals((object)obj.TargetActivityId, comp) && this.FirstPeriodIndex == obj.FirstPeriodIndex && this.LastPeriodIndex == obj.LastPeriodIndex && this.NearCriticalThreshold.Equals((object)obj.NearCriticalThreshold, comp) && Core.projectOverviewDataEqualsRest(this, obj, comp);
                    }

                    return false;
                }

                return object.ReferenceEquals((object)obj, (object)null);
            }

            /// <summary>
            /// Anything that is not a ProjectOverviewData, including null, is unequal. A matching
            /// object goes through the typed overload above with the caller's comparer.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                ProjectOverviewData other = obj as ProjectOverviewData;
                if (other is not null)
                {
                    return this.Equals(other, comp);
                }

                return false;
            }

            /// <summary>
            /// True when any of the three counts is positive. For example, zero resource-dependent
            /// and zero unaligned activities but one XER date error still gives true.
            /// </summary>
            public bool HasImportNotifications => this.NumResourceDependentActivities > 0 || this.NumUnalignedActivities > 0 || this.NumXerDateErrors > 0;

            /// <summary>
            /// This and the next three flags split the two activity counts into four cases. For
            /// counts that are zero or positive, exactly one of the four holds. For example, 2
            /// resource-dependent and 0 unaligned makes only this one true.
            /// </summary>
            public bool HasResourceDependentButNoUnalignedActivities => this.NumResourceDependentActivities > 0 && this.NumUnalignedActivities == 0;

            public bool HasUnalignedButNoResourceDependentActivities => this.NumUnalignedActivities > 0 && this.NumResourceDependentActivities == 0;

            public bool HasResourceDependentAndUnalignedActivities => this.NumResourceDependentActivities > 0 && this.NumUnalignedActivities > 0;

            public bool HasNoResourceDependentOrUnalignedActivities => this.NumResourceDependentActivities == 0 && this.NumUnalignedActivities == 0;

            /// <summary>
            /// IEquatable equality uses the F# ER (equivalence-relation) comparer throughout, which
            /// counts NaN as equal to NaN. With the comparer overload, a partial-equivalence
            /// comparer passed by the caller may treat NaN as unequal to itself.
            /// </summary>
            public bool Equals(Core.ProjectOverviewData obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return string.Equals(this.ProjectName, obj.ProjectName) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TypedIndexArray<Core.PeriodValidationErrors>>(this.PeriodErrors, obj.PeriodErrors) && this.TargetActivityId.Equals(obj.TargetActivityId) && this.FirstPeriodIndex == obj.FirstPeriodIndex && this.LastPeriodIndex == obj.LastPeriodIndex && this.NearCriticalThreshold.Equals((object)obj.NearCriticalThreshold, LanguagePrimitives.GenericEqualityERComparer) && Core.projectOverviewDataEqualsRest(this, obj, LanguagePrimitives.GenericEqualityERComparer);
                    }

                    return false;
                }

                return object.ReferenceEquals((object)obj, (object)null);
            }

            /// <summary>
            /// A null or a different type gives false. Otherwise it uses the ER-based typed
            /// overload, so Equals(object) and GetHashCode agree with IEquatable semantics.
            /// </summary>
            public override sealed bool Equals(object obj)
            {
                var that = obj as ProjectOverviewData;
                if (that is not null)
                {
                    return this.Equals(that);
                }
                else
                {
                    return false;
                }
            }
        }

        [Serializable]
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public partial class ReportDataVM : INotifyPropertyChanged
        {
            /// <summary>
            /// The PropertyChanged event source. Setters call Trigger on it with this instance as
            /// sender.
            /// </summary>
            internal FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs> ev;

            /// <summary>
            /// The last transform assigned. Its visibleStartFraction and visibleFinishFraction
            /// place the visible window inside the period.
            /// </summary>
            internal ActivityTimelineTransform currentTransform;

            /// <summary>
            /// The date window derived from currentTransform. Its setter raises a notification only
            /// on change.
            /// </summary>
            internal TimescaleRange currentRange;

            internal ActivityTimelineToolTipData currentToolTipData;

            /// <summary>
            /// periodStart and periodFinish bound the whole timeline. Set them before assigning
            /// CurrentTransform, because the range is computed from them at that moment and is not
            /// recomputed when they change later.
            /// </summary>
            internal DateTime periodStart;

            internal DateTime periodFinish;

            /// <summary>
            /// Plain storage with no change notification. Changing the period alone does not move
            /// CurrentRange or notify listeners.
            /// </summary>
            public DateTime PeriodStart
            {
                [DebuggerNonUserCode]
                get
                    => this.periodStart;
                [DebuggerNonUserCode]
                set
                    => this.periodStart = value;
            }

            public DateTime PeriodFinish
            {
                [DebuggerNonUserCode]
                get
                    => this.periodFinish;
                [DebuggerNonUserCode]
                set
                    => this.periodFinish = value;
            }

            /// <summary>
            /// Write-only setter. On a real change it stores the transform, recomputes CurrentRange
            /// from the period and the transform's fractions, then announces CurrentTransform.
            /// </summary>
            public ActivityTimelineTransform CurrentTransform
            {
                set
                {
                    Core.ReportDataVM reportDataVM = this;
                    // Change detection runs before the field is overwritten. Assigning an equal
                    // transform stores it but raises nothing and leaves CurrentRange as it is.
                    bool flag = !value.Equals(this.currentTransform, LanguagePrimitives.GenericEqualityComparer);
                    this.currentTransform = value;
                    if (flag)
                    {
                        double totalMinutes;
                        // Period length in minutes. If periodFinish precedes periodStart this is
                        // negative, and the range runs backwards from the start.
                        totalMinutes = (this.periodFinish - this.periodStart).TotalMinutes;
                        // Each fraction is scaled by the period length and rounded to whole
                        // minutes. Math.Round rounds a midpoint to the even value. For example, a
                        // one-day period (1440 minutes) with fractions 0.25 and 0.5 gives start
                        // plus 360 minutes to start plus 720 minutes, which is 06:00 to 12:00.
                        reportDataVM.CurrentRange = new TimescaleRange(this.periodStart.AddMinutes(Math.Round(totalMinutes * this.currentTransform.visibleStartFraction)), this.periodStart.AddMinutes(Math.Round(totalMinutes * this.currentTransform.visibleFinishFraction)));
                        // Assigning through the CurrentRange property means a CurrentRange
                        // notification, if the range changed, fires before this CurrentTransform
                        // notification.
                        this.ev.Trigger((object)this, new PropertyChangedEventArgs("CurrentTransform"));
                    }
                }
            }

            /// <summary>
            /// Write-only setter. It stores the value every time but notifies only when it differs
            /// under the generic equality comparer.
            /// </summary>
            public TimescaleRange CurrentRange
            {
                set
                {
                    bool flag = !value.Equals(this.currentRange, LanguagePrimitives.GenericEqualityComparer);
                    this.currentRange = value;
                    if (!flag)
                    {
                        return;
                    }

                    this.ev.Trigger((object)this, new PropertyChangedEventArgs("CurrentRange"));
                }
            }
        }

        /// <summary>
        /// Closed set of export failure cases, modeled as an F# union with seven cases and no
        /// fields. Each case is a single shared instance identified by its integer tag, 0 through
        /// 6, in declaration order.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
        public sealed class ExportError : 
          IEquatable<Core.ExportError>,
          IStructuralEquatable,
          IComparable<Core.ExportError>,
          IComparable,
          IStructuralComparable
        {
            /// <summary>
            /// The case number. It is the only state, so equality, hashing and ordering all come
            /// from it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// One shared instance per case, built once in the static initializer. The public
            /// static properties return these, so repeated reads of the same case give the same
            /// reference.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Core.ExportError _unique_CouldNotCreateDirectory = new Core.ExportError(0);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Core.ExportError _unique_DirectoryOverwriteScanFailed = new Core.ExportError(1);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Core.ExportError _unique_SaveAsFailedLockedByOtherProcess = new Core.ExportError(2);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Core.ExportError _unique_SaveAsFailedUnknown = new Core.ExportError(3);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Core.ExportError _unique_SaveAsFailedDueToExtensionNotXLSM = new Core.ExportError(4);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Core.ExportError _unique_SaveAsFailedDueToExtensionNotXLSX = new Core.ExportError(5);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal static readonly Core.ExportError _unique_Unknown = new Core.ExportError(6);

            /// <summary>
            /// The internal constructor keeps other assemblies from minting tags outside 0–6. The
            /// DynamicDependency attribute keeps the listed members of this type from being removed
            /// by trimming.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (Core.ExportError))]
            [DebuggerNonUserCode]
            internal ExportError(int _tag) => this._tag = _tag;

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Core.ExportError CouldNotCreateDirectory
            {
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
                get => Core.ExportError._unique_CouldNotCreateDirectory;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsCouldNotCreateDirectory
            {
                // Each Is* property compares the Tag with its case's number. This mirrors the
                // UnionCase index on the matching static property.
                [DebuggerNonUserCode] get => this.Tag == 0;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Core.ExportError DirectoryOverwriteScanFailed
            {
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
                get => Core.ExportError._unique_DirectoryOverwriteScanFailed;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsDirectoryOverwriteScanFailed
            {
                [DebuggerNonUserCode] get => this.Tag == 1;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Core.ExportError SaveAsFailedLockedByOtherProcess
            {
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
                get => Core.ExportError._unique_SaveAsFailedLockedByOtherProcess;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsSaveAsFailedLockedByOtherProcess
            {
                [DebuggerNonUserCode] get => this.Tag == 2;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Core.ExportError SaveAsFailedUnknown
            {
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
                get => Core.ExportError._unique_SaveAsFailedUnknown;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsSaveAsFailedUnknown
            {
                [DebuggerNonUserCode] get => this.Tag == 3;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Core.ExportError SaveAsFailedDueToExtensionNotXLSM
            {
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
                get => Core.ExportError._unique_SaveAsFailedDueToExtensionNotXLSM;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsSaveAsFailedDueToExtensionNotXLSM
            {
                [DebuggerNonUserCode] get => this.Tag == 4;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Core.ExportError SaveAsFailedDueToExtensionNotXLSX
            {
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
                get => Core.ExportError._unique_SaveAsFailedDueToExtensionNotXLSX;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsSaveAsFailedDueToExtensionNotXLSX
            {
                [DebuggerNonUserCode] get => this.Tag == 5;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public static Core.ExportError Unknown
            {
                [DebuggerNonUserCode]
                [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
                get => Core.ExportError._unique_Unknown;
            }

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsUnknown
            {
                [DebuggerNonUserCode] get => this.Tag == 6;
            }

            /// <summary>
            /// Exposes the case number. Code that switches on it depends on the declaration order
            /// of the cases.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag
            {
                [DebuggerNonUserCode] get => this._tag;
            }

            /// <summary>
            /// Debugger text, produced through F# structured printf formatting of this value.
            /// </summary>
            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Core.ExportError, string>>(new PrintfFormat<FSharpFunc<Core.ExportError, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            /// <summary>
            /// Formats the value with the F# "%+A" structured printer, which for a case with no
            /// fields prints the case name.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Core.ExportError, string>>(new PrintfFormat<FSharpFunc<Core.ExportError, string>, Unit, string, string, Core.ExportError>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Cases are ordered by tag difference. For example, SaveAsFailedUnknown (3) against
            /// CouldNotCreateDirectory (0) gives 3, and the reverse gives -3. Equal cases give 0.
            /// </summary>
            public int CompareTo(Core.ExportError obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int tag = this._tag;
                        int num = obj._tag;
                        return tag == num ? 0 : tag - num;
                    }

                    // A non-null value sorts after null.
                    return 1;
                }

                return object.ReferenceEquals((object)obj, (object)null) ? 0 : -1;
            }

            /// <summary>
            /// The argument is cast directly, so passing an object of another type throws
            /// InvalidCastException.
            /// </summary>
            public int CompareTo(object obj) => this.CompareTo((Core.ExportError)obj);

            /// <summary>
            /// The comparer is not consulted, since tags are plain integers. The same direct cast
            /// applies to a non-ExportError argument.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                Core.ExportError exportError = (Core.ExportError)obj;
                if (this != null)
                {
                    if (obj != null)
                    {
                        int tag = this._tag;
                        int num = exportError._tag;
                        return tag == num ? 0 : tag - num;
                    }

                    return 1;
                }

                return object.ReferenceEquals((object)obj, (object)null) ? 0 : -1;
            }

            /// <summary>
            /// The hash is the tag itself, 0 to 6, so each case has a distinct hash and any
            /// comparer gives the same result.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                return this != null ? this._tag : 0;
            }

            public override sealed int GetHashCode() => this.GetHashCode((IEqualityComparer)LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Equality is tag equality. The comparer argument does not change the result.
            /// </summary>
            public bool Equals(Core.ExportError obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int tag = this._tag;
                        int num = obj._tag;
                        return tag == num;
                    }

                    return false;
                }

                return object.ReferenceEquals((object)obj, (object)null);
            }

            /// <summary>
            /// A null or a non-ExportError argument fails the type pattern and gives false before
            /// any tag check.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (obj is not Core.ExportError exportError)
                {
                    return false;
                }

                return this != null ? (obj != null ? this._tag == exportError._tag : false) : object.ReferenceEquals((object)exportError, (object)null);
            }

            public bool Equals(Core.ExportError obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int tag = this._tag;
                        int num = obj._tag;
                        return tag == num;
                    }

                    return false;
                }

                return object.ReferenceEquals((object)obj, (object)null);
            }

            /// <summary>
            /// Same tag rule as the typed overload, with the type test up front so that values of
            /// other types compare unequal and do not throw.
            /// </summary>
            public override sealed bool Equals(object obj)
            {
                if (obj is not Core.ExportError exportError)
                {
                    return false;
                }

                if (this != null)
                {
                    return obj != null && this._tag == exportError._tag;
                }

                return object.ReferenceEquals((object)exportError, (object)null);
            }
        }

        [Serializable]
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
        public partial class ExportVM : INotifyPropertyChanged
        {
            internal FSharpRef<Core.ExportVM> @this;

            /// <summary>
            /// Backing PropertyChanged source. Each setter below calls Trigger with this instance
            /// as sender.
            /// </summary>
            internal FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs> ev;

            /// <summary>
            /// The command exposed by BrowseCommand. It is read only after initialization has
            /// completed.
            /// </summary>
            internal Core.BrowseExportPathCommand browseCommand;

            internal bool isInConsolidatedMode;

            internal string consolidatedPath;

            internal string separatedDirectory;

            internal string exportPrefix;

            internal bool useExportPrefix;

            internal int percentComplete;

            internal bool isExporting;

            internal bool autoOpen;

            internal bool enableMacros;

            internal bool includeIntermediateLongestPaths;

            internal bool includeProjectOverviewRevisions;

            internal bool includeProjectOverviewLongestPaths;

            internal string resultMessage;

            internal bool resultMessageIsError;

            /// <summary>
            /// Initialization marker. Every accessor below checks that it has reached 1 before
            /// touching any field, so the view-model cannot be read or written before it is fully
            /// built.
            /// </summary>
            internal int init;

            public Core.BrowseExportPathCommand BrowseCommand
            {
                get
                {
                    // FSharp.Core's FailInit raises an initialization error. A member called
                    // during construction fails fast instead of returning a half-initialized
                    // field.
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    return this.browseCommand;
                }
            }

            public bool IsInConsolidatedMode
            {
                get
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    return this.isInConsolidatedMode;
                }
                // Setting the same value returns without notifying. A real change stores the value
                // and raises notifications for the property itself and for CanExport.
                set
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    if (value == this.isInConsolidatedMode)
                    {
                        return;
                    }

                    this.isInConsolidatedMode = value;
                    this.ev.Trigger((object)this, new PropertyChangedEventArgs("IsInConsolidatedMode"));
                    // CanExport is computed from the mode, so bindings on it must be told to
                    // re-read it whenever the mode flips.
                    this.ev.Trigger((object)this, new PropertyChangedEventArgs("CanExport"));
                }
            }

            public string ConsolidatedPath
            {
                get
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    return this.consolidatedPath;
                }
                // An unchanged path (ordinal string comparison) does nothing. A new one goes to
                // updateConsolidatedPath, which does the storing and notifying.
                set
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    if (string.Equals(value, this.consolidatedPath))
                    {
                        return;
                    }

                    this.updateConsolidatedPath(value);
                }
            }

            public string SeparatedDirectory
            {
                get
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    return this.separatedDirectory;
                }
                set
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    // A different directory is stored, then both SeparatedDirectory and CanExport
                    // are announced, because CanExport reads this path in separated mode.
                    if (string.Equals(value, this.separatedDirectory))
                    {
                        return;
                    }

                    this.separatedDirectory = value;
                    this.ev.Trigger((object)this, new PropertyChangedEventArgs("SeparatedDirectory"));
                    this.ev.Trigger((object)this, new PropertyChangedEventArgs("CanExport"));
                }
            }

            public string ExportPrefix
            {
                get
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    return this.exportPrefix;
                }
                // Only ExportPrefix is announced on change, since CanExport does not depend on the
                // prefix.
                set
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    if (string.Equals(value, this.exportPrefix))
                    {
                        return;
                    }

                    this.exportPrefix = value;
                    this.ev.Trigger((object)this, new PropertyChangedEventArgs("ExportPrefix"));
                }
            }

            public bool UseExportPrefix
            {
                get
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    return this.useExportPrefix;
                }
                set
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    if (value == this.useExportPrefix)
                    {
                        return;
                    }

                    this.useExportPrefix = value;
                    this.ev.Trigger((object)this, new PropertyChangedEventArgs("UseExportPrefix"));
                }
            }

            /// <summary>
            /// Read-only flag. In consolidated mode it needs a non-empty ConsolidatedPath,
            /// otherwise a non-empty SeparatedDirectory. The path not in use is ignored.
            /// </summary>
            public bool CanExport
            {
                get
                {
                    Core.ExportVM exportVm = this;
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    // For example, consolidated mode with ConsolidatedPath "" gives false even
                    // when SeparatedDirectory is set. Turning consolidated mode off then gives
                    // true if SeparatedDirectory is non-empty.
                    return exportVm.IsInConsolidatedMode ? !string.IsNullOrEmpty(exportVm.ConsolidatedPath) : !string.IsNullOrEmpty(exportVm.SeparatedDirectory);
                }
            }

            public int PercentComplete
            {
                get
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    return this.percentComplete;
                }
                // Unlike the settings above, this setter has no change check. It stores the value
                // and notifies on every assignment, even when the value repeats. No range is
                // enforced.
                set
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    this.percentComplete = value;
                    this.ev.Trigger((object)this, new PropertyChangedEventArgs("PercentComplete"));
                }
            }

            public bool IsExporting
            {
                get
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    return this.isExporting;
                }
                // Stores and notifies on every assignment, with no equality short-circuit.
                set
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    this.isExporting = value;
                    this.ev.Trigger((object)this, new PropertyChangedEventArgs("IsExporting"));
                }
            }

            public bool AutoOpen
            {
                get
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    return this.autoOpen;
                }
                // Stores and notifies on every assignment, with no equality short-circuit.
                set
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    this.autoOpen = value;
                    this.ev.Trigger((object)this, new PropertyChangedEventArgs("AutoOpen"));
                }
            }

            public bool EnableMacros
            {
                get
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    return this.enableMacros;
                }
                // An unchanged value does nothing. A new value is handed to updateEnableMacros,
                // which owns storing and notifying.
                set
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    if (value == this.enableMacros)
                    {
                        return;
                    }

                    this.updateEnableMacros(value);
                }
            }

            public bool IncludeIntermediateLongestPaths
            {
                get
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    return this.includeIntermediateLongestPaths;
                }
                // Stores and notifies on every assignment. There is no equality check here, unlike
                // IsInConsolidatedMode or UseExportPrefix.
                set
                {
                    if (this.init < 1)
                    {
                        LanguagePrimitives.IntrinsicFunctions.FailInit();
                    }
                    this.includeIntermediateLongestPaths = value;
                    this.ev.Trigger((object)this, new PropertyChangedEventArgs("IncludeIntermediateLongestPaths"));
                }
            }
        }
    }
}
