/*
 * Helpers for merge error checks, plus a lookup that turns a merge lineage record into a
 * sub-project entry. Error checks scan a FileErrorCollection for fatal-severity errors or errors
 * that carry table values. FindSubProject first searches every merged schedule's project lookup
 * for a matching path and XER id, then uses the found project short name to search the WBS
 * lookups. Each search is linear and returns the first match in list order. No state is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using pca = Drarotro.XerCatalogParser;

namespace Da
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class ScheduleMerge
    {
        internal static bool IsFatal(MergeError er)
        {
            // Severity is compared with F# structural equality rather than reference equality.
            return er.Format.Severity.Equals(Severity.Fatal, LanguagePrimitives.GenericEqualityComparer);
        }

        internal static bool HasFatalError(FileErrorCollection e)
        {
            // Stops at the first fatal error; an empty error list yields false.
            foreach (MergeError er in e.Errors)
            {
                if (IsFatal(er))
                {
                    return true;
                }
            }
            return false;
        }

        internal static bool HasTablesUsed(MergeError er)
        {
            // A null TableValuesOption is F# None, so any Some value counts as the error using
            // tables.
            return er.TableValuesOption != null;
        }

        internal static bool HasTableValueError(FileErrorCollection e)
        {
            foreach (MergeError er in e.Errors)
            {
                if (HasTablesUsed(er))
                {
                    return true;
                }
            }
            return false;
        }

        internal static bool FieldEquals(string fld, string x)
        {
            // Ordinal comparison; two nulls count as equal.
            return string.Equals(x, fld);
        }

        internal static string ConstituentName(ConstituentEntry s)
        {
            return s.XERPath;
        }

        internal static FSharpList<ConstituentEntry> Constituents(mergedSchedule ms)
        {
            return ms.constituents;
        }

        internal static ProjLookupKey ProjKey(Tuple<ProjLookupKey, string> entry)
        {
            return entry.Item1;
        }

        internal static string ProjShortName(Tuple<ProjLookupKey, string> entry)
        {
            return entry.Item1.shortName;
        }

        internal static bool ProjMatches(string path, int id, Tuple<ProjLookupKey, string> entry)
        {
            ProjLookupKey key = entry.Item1;
            // Path is compared only when the project id matches; both must agree.
            if (key.projectId == id)
            {
                return string.Equals(key.path, path);
            }
            return false;
        }

        internal static string WbsShortName(Tuple<WbsLookupKey, string> entry)
        {
            return entry.Item1.shortName;
        }

        internal static bool WbsMatches(int id, string projShortName, Tuple<WbsLookupKey, string> entry)
        {
            WbsLookupKey key = entry.Item1;
            // Unlike TryFindWbsShortName, this check ignores the key's path and matches only on
            // short name and original WBS id.
            if (string.Equals(projShortName, key.shortName))
            {
                return key.origWbsId == id;
            }
            return false;
        }

        internal static string DescribeCatalogProject(pca.CatalogProject2 p)
        {
            FSharpValueOption<string> projectName = p.ProjectName;
            // With no ProjectName and ProjectId 42 in file "a.xer", this yields "Project 42 in
            // file a.xer".
            string name = projectName.IsSome ? projectName.Item : string.Concat("Project ", p.ProjectId);
            return string.Concat(name, " in file ", p.ContainingFile);
        }

        internal static FSharpOption<string> TryFindProjShortName(List<Tuple<FSharpOption<string>, mergedSchedule>> mergedScheduleOutput, string path, int id)
        {
            foreach (Tuple<FSharpOption<string>, mergedSchedule> output in mergedScheduleOutput)
            {
                // Item1 of projects is the list of key/value pairs; outputs earlier in the list
                // take precedence.
                foreach (Tuple<ProjLookupKey, string> entry in output.Item2.projects.Item1)
                {
                    ProjLookupKey key = entry.Item1;
                    if (key.projectId == id && string.Equals(key.path, path))
                    {
                        return FSharpOption<string>.Some(key.shortName);
                    }
                }
            }
            // Null is F# None, meaning no project matched.
            return null;
        }

        internal static FSharpOption<string> TryFindWbsShortName(List<Tuple<FSharpOption<string>, mergedSchedule>> mergedScheduleOutput, string path, int id, string projShortName)
        {
            foreach (Tuple<FSharpOption<string>, mergedSchedule> output in mergedScheduleOutput)
            {
                foreach (Tuple<WbsLookupKey, string> entry in output.Item2.wbs.Item1)
                {
                    WbsLookupKey key = entry.Item1;
                    // The returned short name equals projShortName, so a hit confirms that a WBS
                    // entry with this path, id and project exists.
                    if (key.origWbsId == id && string.Equals(key.path, path) && string.Equals(key.shortName, projShortName))
                    {
                        return FSharpOption<string>.Some(key.shortName);
                    }
                }
            }
            return null;
        }

        internal static FSharpOption<SubProjectEntry> FindSubProject(List<Tuple<FSharpOption<string>, mergedSchedule>> mergedScheduleOutput, MergeLineage l)
        {
            string path = l.path;
            int id = l.xerId;
            DateTime date = l.dataDate;
            // The project must be resolved first, because its short name filters the WBS search.
            FSharpOption<string> projShortName = TryFindProjShortName(mergedScheduleOutput, path, id);
            if (projShortName == null)
            {
                return null;
            }
            FSharpOption<string> wbsShortName = TryFindWbsShortName(mergedScheduleOutput, path, id, projShortName.Value);
            if (wbsShortName == null)
            {
                return null;
            }
            // Both name fields of the entry receive short names, and the WBS lookup returns the
            // project short name, so both hold the same string; the lineage's data date is carried
            // through unchanged.
            return FSharpOption<SubProjectEntry>.Some(new SubProjectEntry(path, wbsShortName.Value, projShortName.Value, date));
        }
    }
}
