/*
 * Holds one row id plus a list of extra row ids as a serializable value, with F#-style equality
 * and hashing over both fields. The comparer-taking overloads let F# structural collections supply
 * their own comparer, while the plain overrides fall back to the default generic comparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Da
{
  public static partial class Gantt
  {
    [Serializable]
    public struct ActivityRowIds : IEquatable<ActivityRowIds>, IStructuralEquatable
    {
      public int singleRowId { get; set; }

      public List<int> extraRowIds { get; set; }

      public ActivityRowIds(int singleRowId, List<int> extraRowIds)
      {
        this.singleRowId = singleRowId;
        this.extraRowIds = extraRowIds;
      }

      /// <summary>
      /// Formatting is delegated to F# printf with the %+A structured format.
      /// </summary>
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ActivityRowIds, string>, Unit, string, string, ActivityRowIds>("%+A")).Invoke(this);

      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        // Starting from zero, each step adds a field's hash to the running hash shifted left 6 and
        // right 2, offset by a fixed constant. Field order changes the result, so reordering these
        // lines changes every hash.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<List<int>>(comp, extraRowIds) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (singleRowId + ((hash << 6) + (hash >> 2)));
        return hash;
      }
      public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      /// <summary>
      /// The cheap integer comparison runs first, so the list comparison only happens when the ids
      /// match.
      /// </summary>
      public bool Equals(ActivityRowIds obj, IEqualityComparer comp) => singleRowId == obj.singleRowId && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<List<int>>(comp, extraRowIds, obj.extraRowIds);
      public bool Equals(object obj, IEqualityComparer comp) => obj is ActivityRowIds && Equals((ActivityRowIds) obj, comp);
      public bool Equals(ActivityRowIds obj) => singleRowId == obj.singleRowId && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<List<int>>(extraRowIds, obj.extraRowIds);
      public override bool Equals(object obj) => obj is ActivityRowIds && Equals((ActivityRowIds) obj);
    }
  }
}
