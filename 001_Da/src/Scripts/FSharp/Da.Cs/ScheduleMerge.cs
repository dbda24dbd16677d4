/*
 * Immutable record types for merging schedule data, each with value equality, hashing and, for
 * most of them, ordering. SubProjectInfo matches on a lineage id and a list of SubProjectEntry
 * snapshots. MergeExcelReport bundles merged outputs, sub-project infos, input and output modes
 * and a folder path, and its comparison and equality pass through those lists into the element
 * types' own equality and ordering. MergeInfo ties a project id, a lineage id and a data date.
 * GroupByProjectShortName pairs a short-name string with a dictionary of MergeInfo lists keyed by
 * file name. FieldMismatchType is a union base type that keeps one shared instance for its
 * field-name case and builds a new MissingFields instance on each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Da
{
  public static partial class ScheduleMerge
  {
    public sealed partial class SubProjectInfo : IEquatable<SubProjectInfo>, global::System.Collections.IStructuralEquatable, IComparable<SubProjectInfo>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Returns false when obj is null or is not a SubProjectInfo; otherwise the typed overload
      /// does the work with the caller's comparer.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        SubProjectInfo self = this;
        SubProjectInfo other = obj as SubProjectInfo;

        return (other != null) && self.Equals(other, comp);
      }

      public bool Equals(SubProjectInfo obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            // The lineage ids are checked first, so a cheap int mismatch returns false before any
            // snapshot list is walked.
            if (this._lineageId == obj._lineageId)
            {
              // F# lists compare element by element here: the snapshots are equal only if both
              // lists have the same length and each SubProjectEntry equals its partner at the same
              // position.
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<ScheduleMerge.SubProjectEntry>>(this._snapshots, obj._snapshots);
            }

            return false;
          }

          return false;
        }

        return (obj != null) ? false : true;
      }

      /// <summary>
      /// Object-level equality: a null or a different type gives false, and a SubProjectInfo goes
      /// to the typed Equals.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        SubProjectInfo other = obj as SubProjectInfo;

        return (other != null) && Equals(other);
      }
    }

    /// <summary>
    /// Immutable report record that holds everything one merge run produced. Equality, hashing and
    /// ordering all use the five fields, and ordering tests them in declaration order.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class MergeExcelReport : IEquatable<MergeExcelReport>, global::System.Collections.IStructuralEquatable, IComparable<MergeExcelReport>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// First sort key in CompareTo and the last value folded into the hash.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<OutputMergedXer> _mergedProjectInfos;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<SubProjectInfo> _subProjectInfos;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ScheduleMergeMode _inputMode;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ScheduleMergeOutputMode _outputMode;

      /// <summary>
      /// May be null. A null folder hashes as 0, and under ordinal comparison it sorts before any
      /// non-null folder.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string _containingFolder;

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public FSharpList<OutputMergedXer> MergedProjectInfos
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get =>
          this._mergedProjectInfos;
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public FSharpList<SubProjectInfo> SubProjectInfos
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get =>
          this._subProjectInfos;
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public ScheduleMergeMode InputMode
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get =>
          this._inputMode;
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
      public ScheduleMergeOutputMode OutputMode
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get =>
          this._outputMode;
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
      public string ContainingFolder
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get =>
          this._containingFolder;
      }

      /// <summary>
      /// Stores each argument as given, with no checks. F# lists are immutable, so the two list
      /// fields cannot be changed through this record after construction.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(MergeExcelReport))]
      public MergeExcelReport(FSharpList<OutputMergedXer> mergedProjectInfos, FSharpList<SubProjectInfo> subProjectInfos, ScheduleMergeMode inputMode, ScheduleMergeOutputMode outputMode, string containingFolder)
      {
        this._mergedProjectInfos = mergedProjectInfos;
        this._subProjectInfos = subProjectInfos;
        this._inputMode = inputMode;
        this._outputMode = outputMode;
        this._containingFolder = containingFolder;
      }

      /// <summary>
      /// The %+A format prints every field by name and walks both lists in full, so the text grows
      /// with the report.
      /// </summary>
      public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MergeExcelReport, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<MergeExcelReport, string>, Unit, string, string, ScheduleMerge.MergeExcelReport>("%+A")).Invoke(this);

      /// <summary>
      /// Lexicographic ordering: each field is compared only if all earlier fields tie. For
      /// example, if the merged lists are equal and the sub-project lists are equal but the input
      /// modes differ, the input-mode result is returned and the folders are never looked at.
      /// </summary>
      public int CompareTo(MergeExcelReport obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            IComparer comp = LanguagePrimitives.GenericComparer;
            FSharpList<OutputMergedXer> thisMerged = this._mergedProjectInfos;
            FSharpList<OutputMergedXer> otherMerged = obj._mergedProjectInfos;
            // F# list comparison goes element by element, and when one list is a prefix of the
            // other, the shorter list sorts first.
            int mergedResult = thisMerged.CompareTo((object)otherMerged, comp);

            if (mergedResult < 0)
            {
              return mergedResult;
            }
            else if (mergedResult > 0)
            {
              return mergedResult;
            }

            // The comparer is fetched again before each field, but it is the same generic comparer
            // every time.
            comp = LanguagePrimitives.GenericComparer;
            FSharpList<SubProjectInfo> thisSubProjects = this._subProjectInfos;
            FSharpList<SubProjectInfo> otherSubProjects = obj._subProjectInfos;
            int subProjectResult = thisSubProjects.CompareTo((object)otherSubProjects, comp);

            if (subProjectResult < 0)
            {
              return subProjectResult;
            }
            else if (subProjectResult > 0)
            {
              return subProjectResult;
            }

            comp = LanguagePrimitives.GenericComparer;
            ScheduleMergeMode thisInputMode = this._inputMode;
            ScheduleMergeMode otherInputMode = obj._inputMode;
            int inputModeResult = thisInputMode.CompareTo((object)otherInputMode, comp);

            if (inputModeResult < 0)
            {
              return inputModeResult;
            }
            else if (inputModeResult > 0)
            {
              return inputModeResult;
            }

            comp = LanguagePrimitives.GenericComparer;
            ScheduleMergeOutputMode thisOutputMode = this._outputMode;
            ScheduleMergeOutputMode otherOutputMode = obj._outputMode;
            int outputModeResult = thisOutputMode.CompareTo((object)otherOutputMode, comp);

            if (outputModeResult < 0)
            {
              return outputModeResult;
            }
            else if (outputModeResult > 0)
            {
              return outputModeResult;
            }

            comp = LanguagePrimitives.GenericComparer;
            string thisFolder = this._containingFolder;

            // Ordinal comparison uses raw character codes, so "B" sorts before "a" and case is
            // never folded.
            return string.CompareOrdinal(thisFolder, obj._containingFolder);
          }
          else
          {
            // Any non-null report sorts after a null one.
            return 1;
          }
        }
        else if (obj != null)
        {
          return -1;
        }

        return 0;
      }

      /// <summary>
      /// The cast throws InvalidCastException for a non-report argument. A null argument casts to
      /// null and gives 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        ScheduleMerge.MergeExcelReport other = (ScheduleMerge.MergeExcelReport)obj;

        return CompareTo(other);
      }

      /// <summary>
      /// Uses the same field order as CompareTo(MergeExcelReport), but the caller's comparer is
      /// passed down into the lists and modes so nested elements use it too. The folder is still
      /// compared ordinally.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        ScheduleMerge.MergeExcelReport other = (ScheduleMerge.MergeExcelReport)obj;

        if (this != null)
        {
          if (other != null)
          {
            FSharpList<OutputMergedXer> thisMerged = this._mergedProjectInfos;
            FSharpList<OutputMergedXer> otherMerged = other._mergedProjectInfos;
            int mergedResult = thisMerged.CompareTo((object)otherMerged, comp);

            if (mergedResult < 0)
            {
              return mergedResult;
            }
            else if (mergedResult > 0)
            {
              return mergedResult;
            }

            FSharpList<SubProjectInfo> thisSubProjects = this._subProjectInfos;
            FSharpList<SubProjectInfo> otherSubProjects = other._subProjectInfos;
            int subProjectResult = thisSubProjects.CompareTo((object)otherSubProjects, comp);

            if (subProjectResult < 0)
            {
              return subProjectResult;
            }
            else if (subProjectResult > 0)
            {
              return subProjectResult;
            }

            ScheduleMergeMode thisInputMode = this._inputMode;
            ScheduleMergeMode otherInputMode = other._inputMode;
            int inputModeResult = thisInputMode.CompareTo((object)otherInputMode, comp);

            if (inputModeResult < 0)
            {
              return inputModeResult;
            }
            else if (inputModeResult > 0)
            {
              return inputModeResult;
            }

            ScheduleMergeOutputMode thisOutputMode = this._outputMode;
            ScheduleMergeOutputMode otherOutputMode = other._outputMode;
            int outputModeResult = thisOutputMode.CompareTo((object)otherOutputMode, comp);

            if (outputModeResult < 0)
            {
              return outputModeResult;
            }
            else if (outputModeResult > 0)
            {
              return outputModeResult;
            }

            string thisFolder = this._containingFolder;

            return string.CompareOrdinal(thisFolder, other._containingFolder);
          }
          else
          {
            return 1;
          }
        }
        else if (other != null)
        {
          return -1;
        }

        return 0;
      }

      /// <summary>
      /// Folds the fields in reverse declaration order, folder first and merged outputs last. Each
      /// step adds a fixed constant, the field hash, and num shifted left 6 plus num shifted right
      /// 2, so the same values in a different order give a different hash.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          int num = 0;
          string folder = this._containingFolder;

          // Because num starts at 0, both shift terms are 0 on this first step, and num becomes
          // just the constant plus the folder hash, or the constant plus 0 for a null folder.
          num = -1640531527 + (((folder != null) ? ((object)folder).GetHashCode() : 0) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (this._outputMode.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (this._inputMode.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (this._subProjectInfos.GetHashCode(comp) + ((num << 6) + (num >> 2)));

          return -1640531527 + (this._mergedProjectInfos.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        }

        return 0;
      }

      /// <summary>
      /// Uses the library's generic equality comparer, so the list fields hash structurally through
      /// their elements.
      /// </summary>
      public sealed override int GetHashCode() =>
        GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Tests the fields in declaration order and stops at the first mismatch. The caller's
      /// comparer reaches the lists and modes, while the folder uses ordinal string.Equals, where
      /// two nulls count as equal.
      /// </summary>
      public bool Equals(MergeExcelReport obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            FSharpList<OutputMergedXer> thisMerged = this._mergedProjectInfos;
            FSharpList<OutputMergedXer> otherMerged = obj._mergedProjectInfos;

            if (thisMerged.Equals((object)otherMerged, comp))
            {
              FSharpList<SubProjectInfo> thisSubProjects = this._subProjectInfos;
              FSharpList<SubProjectInfo> otherSubProjects = obj._subProjectInfos;

              if (thisSubProjects.Equals((object)otherSubProjects, comp))
              {
                ScheduleMergeMode thisInputMode = this._inputMode;
                ScheduleMergeMode otherInputMode = obj._inputMode;

                if (thisInputMode.Equals(otherInputMode, comp))
                {
                  ScheduleMergeOutputMode thisOutputMode = this._outputMode;
                  ScheduleMergeOutputMode otherOutputMode = obj._outputMode;

                  return thisOutputMode.Equals(otherOutputMode, comp) ? string.Equals(this._containingFolder, obj._containingFolder) : false;
                }

                return false;
              }

              return false;
            }

            return false;
          }

          return false;
        }

        return (obj != null) ? false : true;
      }

      /// <summary>
      /// A null or a non-report argument gives false before any field is checked.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        ScheduleMerge.MergeExcelReport self = this;
        ScheduleMerge.MergeExcelReport other = obj as ScheduleMerge.MergeExcelReport;

        return (other != null) && self.Equals(other, comp);
      }

      /// <summary>
      /// Same field order and short-circuiting as the comparer overload, but the lists use the
      /// library's generic equality and the modes use their own Equals.
      /// </summary>
      public bool Equals(MergeExcelReport obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<OutputMergedXer>>(this._mergedProjectInfos, obj._mergedProjectInfos))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<SubProjectInfo>>(this._subProjectInfos, obj._subProjectInfos))
              {
                if (this._inputMode.Equals(obj._inputMode))
                {
                  if (this._outputMode.Equals(obj._outputMode))
                  {
                    return string.Equals(this._containingFolder, obj._containingFolder);
                  }

                  return false;
                }

                return false;
              }

              return false;
            }

            return false;
          }

          return false;
        }

        return (obj != null) ? false : true;
      }

      /// <summary>
      /// Object-level entry point, used for example by hash-based collections together with
      /// GetHashCode().
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        ScheduleMerge.MergeExcelReport other = obj as ScheduleMerge.MergeExcelReport;

        return (other != null) && Equals(other);
      }
    }

    /// <summary>
    /// Immutable key that identifies one schedule by project id, lineage id and data date. It
    /// orders in that field sequence and is equal only when all three match.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class MergeInfo : IEquatable<MergeInfo>, global::System.Collections.IStructuralEquatable, IComparable<MergeInfo>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _projectId;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _lineageId;

      /// <summary>
      /// Compared and tested for equality through DateTime, which uses the tick count alone.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly DateTime _dataDate;

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public int projectId
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get =>
          this._projectId;
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public int lineageId
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get =>
          this._lineageId;
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public DateTime dataDate
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get =>
          this._dataDate;
      }

      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(MergeInfo))]
      public MergeInfo(int projectId, int lineageId, DateTime dataDate)
      {
        this._projectId = projectId;
        this._lineageId = lineageId;
        this._dataDate = dataDate;
      }

      public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MergeInfo, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<MergeInfo, string>, Unit, string, string, ScheduleMerge.MergeInfo>("%+A")).Invoke(this);

      /// <summary>
      /// Compares by project id, then lineage id, then data date. Each later field is consulted
      /// only when all earlier ones tie.
      /// </summary>
      public int CompareTo(MergeInfo obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            IComparer comp = LanguagePrimitives.GenericComparer;
            int thisProjectId = this._projectId;
            int otherProjectId = obj._projectId;
            // Gives exactly -1, 0 or 1 and cannot overflow the way subtraction could. For example,
            // 3 against 7 gives 0 - 1 = -1, and 7 against 3 gives 1 - 0 = 1.
            int projectResult = (thisProjectId > otherProjectId ? 1 : 0) - (thisProjectId < otherProjectId ? 1 : 0);

            if (projectResult < 0)
            {
              return projectResult;
            }
            else if (projectResult > 0)
            {
              return projectResult;
            }

            comp = LanguagePrimitives.GenericComparer;
            int thisLineageId = this._lineageId;
            int otherLineageId = obj._lineageId;
            int lineageResult = (thisLineageId > otherLineageId ? 1 : 0) - (thisLineageId < otherLineageId ? 1 : 0);

            if (lineageResult < 0)
            {
              return lineageResult;
            }
            else if (lineageResult > 0)
            {
              return lineageResult;
            }

            comp = LanguagePrimitives.GenericComparer;
            DateTime thisDataDate = this._dataDate;

            // DateTime.Compare looks only at ticks, so two dates with the same ticks but a
            // different DateTimeKind tie.
            return DateTime.Compare(thisDataDate, obj._dataDate);
          }
          else
          {
            return 1;
          }
        }
        else if (obj != null)
        {
          return -1;
        }

        return 0;
      }

      /// <summary>
      /// Throws InvalidCastException for a non-MergeInfo argument. A null argument yields 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        ScheduleMerge.MergeInfo other = (ScheduleMerge.MergeInfo)obj;

        return CompareTo(other);
      }

      /// <summary>
      /// The comp argument is never used here because all three fields are compared directly, so
      /// the result always matches CompareTo(MergeInfo).
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        ScheduleMerge.MergeInfo other = (ScheduleMerge.MergeInfo)obj;

        if (this != null)
        {
          if (other != null)
          {
            int thisProjectId = this._projectId;
            int otherProjectId = other._projectId;
            int projectResult = (thisProjectId > otherProjectId ? 1 : 0) - (thisProjectId < otherProjectId ? 1 : 0);

            if (projectResult < 0)
            {
              return projectResult;
            }
            else if (projectResult > 0)
            {
              return projectResult;
            }

            int thisLineageId = this._lineageId;
            int otherLineageId = other._lineageId;
            int lineageResult = (thisLineageId > otherLineageId ? 1 : 0) - (thisLineageId < otherLineageId ? 1 : 0);

            if (lineageResult < 0)
            {
              return lineageResult;
            }
            else if (lineageResult > 0)
            {
              return lineageResult;
            }

            DateTime thisDataDate = this._dataDate;

            return DateTime.Compare(thisDataDate, other._dataDate);
          }
          else
          {
            return 1;
          }
        }
        else if (other != null)
        {
          return -1;
        }

        return 0;
      }

      /// <summary>
      /// Folds the date first, then the lineage id, then the project id, using the same
      /// constant-and-shift mixing as the report. For a date hash h, num becomes the constant plus
      /// h, and the lineage id is then added to that value shifted left 6 and right 2.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          int num = 0;

          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, this._dataDate) + ((num << 6) + (num >> 2)));
          // The int ids are added directly as their own hash values, with no hashing call.
          num = -1640531527 + (this._lineageId + ((num << 6) + (num >> 2)));

          return -1640531527 + (this._projectId + ((num << 6) + (num >> 2)));
        }

        return 0;
      }

      public sealed override int GetHashCode() =>
        GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Does not consult comp, so its result is always the same as Equals(MergeInfo).
      /// </summary>
      public bool Equals(MergeInfo obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (this._projectId == obj._projectId)
            {
              if (this._lineageId == obj._lineageId)
              {
                // Compares ticks only, so a Local and a Utc DateTime with the same tick count are
                // equal here.
                return DateTime.Equals(this._dataDate, obj._dataDate);
              }

              return false;
            }

            return false;
          }

          return false;
        }

        return (obj != null) ? false : true;
      }

      /// <summary>
      /// A null or a non-MergeInfo argument gives false.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        ScheduleMerge.MergeInfo self = this;
        ScheduleMerge.MergeInfo other = obj as ScheduleMerge.MergeInfo;

        return (other != null) && self.Equals(other, comp);
      }

      public bool Equals(MergeInfo obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (this._projectId == obj._projectId)
            {
              if (this._lineageId == obj._lineageId)
              {
                return DateTime.Equals(this._dataDate, obj._dataDate);
              }

              return false;
            }

            return false;
          }

          return false;
        }

        return (obj != null) ? false : true;
      }

      public sealed override bool Equals(object obj)
      {
        ScheduleMerge.MergeInfo other = obj as ScheduleMerge.MergeInfo;

        return (other != null) && Equals(other);
      }
    }

    /// <summary>
    /// Groups MergeInfo lists under a project short name, keyed by file name. It supports only
    /// equality and hashing, so instances cannot be sorted.
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class GroupByProjectShortName : IEquatable<GroupByProjectShortName>, global::System.Collections.IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string _projectShortNameString;

      /// <summary>
      /// Holds the caller's dictionary reference rather than a copy, so adding or removing entries
      /// through that reference is visible through this record.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Dictionary<string, List<ScheduleMerge.MergeInfo>> _mergeLineageByFileName;

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public string projectShortNameString
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get =>
          this._projectShortNameString;
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public Dictionary<string, List<ScheduleMerge.MergeInfo>> mergeLineageByFileName
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get =>
          this._mergeLineageByFileName;
      }

      /// <summary>
      /// Stores both arguments as given. Neither one is checked for null.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GroupByProjectShortName))]
      public GroupByProjectShortName(string projectShortNameString, Dictionary<string, List<ScheduleMerge.MergeInfo>> mergeLineageByFileName)
      {
        this._projectShortNameString = projectShortNameString;
        this._mergeLineageByFileName = mergeLineageByFileName;
      }

      public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<GroupByProjectShortName, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<GroupByProjectShortName, string>, Unit, string, string, ScheduleMerge.GroupByProjectShortName>("%+A")).Invoke(this);

      /// <summary>
      /// Hashes the dictionary first, then the short name, and a null name contributes 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          int num = 0;
          // Dictionary does not override GetHashCode, so this is the instance's identity hash, and
          // it stays the same whatever entries the dictionary holds.
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Dictionary<string, List<ScheduleMerge.MergeInfo>>>(comp, this._mergeLineageByFileName) + ((num << 6) + (num >> 2)));
          string shortName = this._projectShortNameString;

          return -1640531527 + (((shortName != null) ? ((object)shortName).GetHashCode() : 0) + ((num << 6) + (num >> 2)));
        }

        return 0;
      }

      public sealed override int GetHashCode() =>
        GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// The short names must match ordinally and case-sensitively before the dictionaries are
      /// compared.
      /// </summary>
      public bool Equals(GroupByProjectShortName obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (string.Equals(this._projectShortNameString, obj._projectShortNameString))
            {
              // Dictionary does not override Equals, so two groups are equal only when they share
              // the same dictionary instance, even if two separate dictionaries hold the same
              // entries.
              return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Dictionary<string, List<ScheduleMerge.MergeInfo>>>(comp, this._mergeLineageByFileName, obj._mergeLineageByFileName);
            }

            return false;
          }

          return false;
        }

        return (obj != null) ? false : true;
      }

      /// <summary>
      /// A null or a different type gives false. Otherwise the comparer overload decides.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        ScheduleMerge.GroupByProjectShortName other = obj as ScheduleMerge.GroupByProjectShortName;
        return (other != null) && Equals(other, comp);
      }

      /// <summary>
      /// Same rule as the comparer overload: the names match ordinally and the dictionary is
      /// compared by reference.
      /// </summary>
      public bool Equals(GroupByProjectShortName obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (string.Equals(this._projectShortNameString, obj._projectShortNameString))
            {
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Dictionary<string, List<ScheduleMerge.MergeInfo>>>(this._mergeLineageByFileName, obj._mergeLineageByFileName);
            }

            return false;
          }

          return false;
        }

        return (obj != null) ? false : true;
      }

      /// <summary>
      /// Object-level equality used by collections. It agrees with GetHashCode() because both treat
      /// the dictionary by reference.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        ScheduleMerge.GroupByProjectShortName other = obj as ScheduleMerge.GroupByProjectShortName;
        return (other != null) && Equals(other);
      }
    }

    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public abstract partial class FieldMismatchType : IEquatable<FieldMismatchType>, global::System.Collections.IStructuralEquatable, IComparable<FieldMismatchType>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// A single shared instance for the case that carries no data, so every field-name mismatch
      /// refers to this one object.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly ScheduleMerge.FieldMismatchType _unique_FieldNameMismatch = new ScheduleMerge.FieldMismatchType._FieldNameMismatch();

      /// <summary>
      /// Internal, so code outside this assembly cannot derive new cases.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ScheduleMerge.FieldMismatchType))]
      internal FieldMismatchType()
      {
      }

      /// <summary>
      /// Builds a new MissingFields case around the given text on every call. Unlike the field-name
      /// case, it is not shared.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
      public static ScheduleMerge.FieldMismatchType NewMissingFields(string item) =>
        new ScheduleMerge.FieldMismatchType.MissingFields(item);
    }
  }
}
