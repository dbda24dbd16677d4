using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;

namespace Da
{
  public static partial class DatasetManagement
  {
    public abstract partial class ExternalMsg : IEquatable<ExternalMsg>, IStructuralEquatable
    {
      /// <summary>
      /// Formats the message with the structured "%+A" printf pattern, so the text names the case
      /// and, with the plus flag, shows each field with its name; the formatter is rebuilt on every
      /// call.
      /// </summary>
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ExternalMsg, string>>(new PrintfFormat<FSharpFunc<ExternalMsg, string>, Unit, string, string, ExternalMsg>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Hashes by case. DatasetLoaded starts from seed 1 and ErrorOccurred from seed 2; every
      /// other case returns 0. Each field is folded in as hash = -1640531527 + (fieldHash + (hash
      /// &lt;&lt; 6) + (hash &gt;&gt; 2)). For example, from seed 1 the first step adds fieldHash +
      /// 64 + 0, because 1 &lt;&lt; 6 is 64 and 1 &gt;&gt; 2 is 0. Any field that Equals compares
      /// must feed this hash, or equal messages could hash differently.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this is ExternalMsg.DatasetLoaded datasetLoaded)
        {
          var hash = 1;
          // Item3 is hashed through the supplied comparer, matching the comp.Equals check in the
          // comparer-based Equals.
          hash = -1640531527 + (comp.GetHashCode(datasetLoaded.item3) + ((hash << 6) + (hash >> 2)));
          // A null name adds 0. A non-null name uses the ordinary string hash and ignores comp,
          // which matches the string.Equals used by both Equals overloads.
          hash = -1640531527 + (((datasetLoaded._datasetName == null) ? (0) : (datasetLoaded._datasetName).GetHashCode()) + ((hash << 6) + (hash >> 2)));
          // The stored dataset's own structural hash is called directly, so this step needs
          // _storedDataset to be non-null.
          hash = -1640531527 + (datasetLoaded._storedDataset.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
          return hash;
        }
        else
        {
          if (this is ExternalMsg.ErrorOccurred errorOccurred)
          {
            var hash = 2;
            // ErrorOccurred folds the exception's generic hash into seed 2: 2 << 6 is 128 and 2 >>
            // 2 is 0, so the result is -1640531527 + exceptionHash + 128.
            return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Exception>(comp, errorOccurred.item) + ((hash << 6) + (hash >> 2)));
          }
          else
          {
            // Cases without fields, such as _CloseDialog, all hash to 0. This fits Equals, which
            // treats any two instances of the same fieldless case as equal.
            return 0;
          }
        }
      }

      /// <summary>
      /// Uses the generic equality comparer, so the plain hash and the comparer-based hash give the
      /// same value when called with that comparer.
      /// </summary>
      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Comparer-based structural equality. CaseOf gives ErrorOccurred 2, DatasetLoaded 1 and
      /// everything else 0, the same numbering as the hash seeds. Messages from different cases are
      /// unequal before any field is read, and a null argument is never equal.
      /// </summary>
      public bool Equals(ExternalMsg obj, IEqualityComparer comp)
      {
        static int CaseOf(ExternalMsg msg) => msg is ExternalMsg.ErrorOccurred ? 2 : msg is ExternalMsg.DatasetLoaded ? 1 : 0;

        if (obj == null)
        {
          return false;
        }
        if (CaseOf(this) != CaseOf(obj))
        {
          return false;
        }
        if (this is ExternalMsg.DatasetLoaded datasetLoaded)
        {
          // The cast cannot fail here because CaseOf has already shown that obj is also a
          // DatasetLoaded.
          var other = (ExternalMsg.DatasetLoaded)obj;
          // Fields are compared in order with short-circuiting: the stored dataset structurally,
          // the name ordinally (two nulls count as equal), then Item3 through comp.
          return datasetLoaded._storedDataset.Equals(other._storedDataset, comp)
            && string.Equals(datasetLoaded._datasetName, other._datasetName)
            && comp.Equals(datasetLoaded.item3, other.item3);
        }
        if (this is ExternalMsg.ErrorOccurred errorOccurred)
        {
          var other = (ExternalMsg.ErrorOccurred)obj;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Exception>(comp, errorOccurred.item, other.item);
        }
        // Fieldless cases have no data to compare, so a matching case is enough for equality.
        return true;
      }

      /// <summary>
      /// Untyped overload: null or any object that is not an ExternalMsg gives false; everything
      /// else goes to the typed comparer overload.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (obj is ExternalMsg other)
        {
          return Equals(other, comp);
        }
        return false;
      }

      /// <summary>
      /// Same case-then-fields logic as the comparer overload, but the dataset and Item3 use their
      /// own Equals and the exception uses F# generic equality without a comparer. item3 must be
      /// non-null, since Equals is called on it.
      /// </summary>
      public bool Equals(ExternalMsg obj)
      {
        static int CaseOf(ExternalMsg msg) => msg is ExternalMsg.ErrorOccurred ? 2 : msg is ExternalMsg.DatasetLoaded ? 1 : 0;

        if (obj == null)
        {
          return false;
        }
        if (CaseOf(this) != CaseOf(obj))
        {
          return false;
        }
        if (this is ExternalMsg.DatasetLoaded datasetLoaded)
        {
          var other = (ExternalMsg.DatasetLoaded)obj;
          return datasetLoaded._storedDataset.Equals(other._storedDataset)
            && string.Equals(datasetLoaded._datasetName, other._datasetName)
            && datasetLoaded.item3.Equals(other.item3);
        }
        if (this is ExternalMsg.ErrorOccurred errorOccurred)
        {
          var other = (ExternalMsg.ErrorOccurred)obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Exception>(errorOccurred.item, other.item);
        }
        return true;
      }

      /// <summary>
      /// Sealed together with GetHashCode, so subclasses cannot change one without the other. Calls
      /// are routed to the typed Equals.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        if (obj is ExternalMsg other)
        {
          return Equals(other);
        }
        return false;
      }

      /// <summary>
      /// Fieldless case. It has no state, so all its instances are equal and hash to 0. Its
      /// internal constructor limits creation to this assembly.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerTypeProxy(typeof(ExternalMsg.CloseDialogDebugTypeProxy))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      internal class _CloseDialog : ExternalMsg
      {
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DatasetManagement.ExternalMsg))]
        [DebuggerNonUserCode]
        internal _CloseDialog()
        {

        }
      }

      /// <summary>
      /// Case 1 of the message. It carries a stored dataset, a name and an Item3 value, all
      /// readonly and set only by the internal constructor, so instances cannot change after they
      /// are built.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerTypeProxy(typeof(ExternalMsg.DatasetLoadedDebugTypeProxy))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class DatasetLoaded : ExternalMsg
      {
        /// <summary>
        /// Backing fields are hidden from the debugger variable view; the matching public
        /// properties and the debug proxy show them instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly StoredDataset _storedDataset;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string _datasetName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DelayCalculation.LoadedDataset item3;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DatasetManagement.ExternalMsg))]
        [DebuggerNonUserCode]
        internal DatasetLoaded(StoredDataset _storedDataset, string _datasetName, DelayCalculation.LoadedDataset item3)
        {
          this._storedDataset = _storedDataset;
          this._datasetName = _datasetName;
          this.item3 = item3;
        }

        /// <summary>
        /// The mapping attributes record case index 1 and field positions 0, 1 and 2, in the same
        /// order as the constructor parameters. F# reflection uses these attributes to rebuild the
        /// case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public StoredDataset storedDataset
        {
          [DebuggerNonUserCode]
          get
          {
            return _storedDataset;
          }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        [DebuggerNonUserCode]
        public string datasetName
        {
          [DebuggerNonUserCode]
          get
          {
            return _datasetName;
          }
        }

        /// <summary>
        /// Exposes item3. Because the property has no descriptive name, callers reach this field
        /// only by this name or its position.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
        [DebuggerNonUserCode]
        public DelayCalculation.LoadedDataset Item3
        {
          [DebuggerNonUserCode]
          get
          {
            return item3;
          }
        }

      }

      /// <summary>
      /// Case 2 of the message. It wraps a single exception, which Equals and GetHashCode compare
      /// through F# generic equality.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerTypeProxy(typeof(ExternalMsg.ErrorOccurredDebugTypeProxy))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class ErrorOccurred : ExternalMsg
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Exception item;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DatasetManagement.ExternalMsg))]
        [DebuggerNonUserCode]
        internal ErrorOccurred(Exception item)
        {
          this.item = item;
        }

        /// <summary>
        /// Field 0 of case 2, matching the ErrorOccurred seed in GetHashCode.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public Exception Item
        {
          [DebuggerNonUserCode]
          get
          {
            return item;
          }
        }

      }

      [SpecialName]
      internal class CloseDialogDebugTypeProxy
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ExternalMsg._CloseDialog _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DatasetManagement.ExternalMsg))]
        [DebuggerNonUserCode]
        public CloseDialogDebugTypeProxy(ExternalMsg._CloseDialog obj)
        {
          _obj = obj;
        }
      }

      /// <summary>
      /// The debugger shows this proxy in place of a DatasetLoaded. Each property reads straight
      /// from the wrapped instance's fields, so nothing is copied or computed.
      /// </summary>
      [SpecialName]
      internal class DatasetLoadedDebugTypeProxy
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ExternalMsg.DatasetLoaded _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DatasetManagement.ExternalMsg))]
        [DebuggerNonUserCode]
        public DatasetLoadedDebugTypeProxy(ExternalMsg.DatasetLoaded obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public StoredDataset storedDataset
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj._storedDataset;
          }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        [DebuggerNonUserCode]
        public string datasetName
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj._datasetName;
          }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
        [DebuggerNonUserCode]
        public DelayCalculation.LoadedDataset Item3
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item3;
          }
        }
      }

      /// <summary>
      /// The debugger shows this proxy in place of an ErrorOccurred; it shows only the wrapped
      /// exception.
      /// </summary>
      [SpecialName]
      internal class ErrorOccurredDebugTypeProxy
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ExternalMsg.ErrorOccurred _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DatasetManagement.ExternalMsg))]
        [DebuggerNonUserCode]
        public ErrorOccurredDebugTypeProxy(ExternalMsg.ErrorOccurred obj)
        {
          _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public Exception Item
        {
          [DebuggerNonUserCode]
          get
          {
            return _obj.item;
          }
        }
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public partial class Msg : IEquatable<Msg>, IStructuralEquatable
    {
      /// <summary>
      /// The case number checked by every Is* property. The numbers have gaps, for example 1 and 5
      /// to 11: the cases that carry data are built as subclasses, such as case 1 through
      /// NewLoadDialogCompletedOrCanceled. Only fieldless cases get a shared instance here.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;

      /// <summary>
      /// Each fieldless case is created once, when the type is initialized, and the same instance
      /// is handed out every time. Callers therefore allocate nothing, and two requests for the
      /// same case return the same reference.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_LoadDialog = new Msg(0);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_CancelDialog = new Msg(2);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_BrowseForFiles = new Msg(3);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_BrowseForFolder = new Msg(4);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_OpenNewDataset = new Msg(12);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_RequestQuickLoad = new Msg(14);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_MakeCurrentEncodingDefault = new Msg(19);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_OpenLog = new Msg(20);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_LoadDataset = new Msg(21);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_CancelUnalignedActivities = new Msg(26);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_SubmitUnalignedActivities = new Msg(27);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_CancelRdaConversion = new Msg(29);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_SubmitRdaConversion = new Msg(30);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_ShowExportXerCatalogDialog = new Msg(31);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_CloseExportXerCatalogDialog = new Msg(32);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_ShowScheduleMergeDialog = new Msg(33);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_CloseScheduleMergeDialog = new Msg(34);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_ObfuscateDataset = new Msg(35);

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly Msg _unique_NoOp = new Msg(40);

      /// <summary>
      /// Internal, so code outside the assembly gets messages only through the static properties
      /// and New* factories.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DatasetManagement.Msg))]
      [DebuggerNonUserCode]
      internal Msg(int _tag)
      {
        this._tag = _tag;
      }

      /// <summary>
      /// Returns the shared tag-0 instance rather than creating a new one.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg LoadDialog
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        get
        {
          return _unique_LoadDialog;
        }
      }

      /// <summary>
      /// Tests the case by its tag number instead of the type, so the check also holds for shared
      /// instances.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsLoadDialog
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 0;
        }
      }

      /// <summary>
      /// Case 1 carries an optional OpenProjectModel and needs a fresh subclass instance on each
      /// call. The option may be None; the case name covers both completion and cancelling.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      [DebuggerNonUserCode]
      public static Msg NewLoadDialogCompletedOrCanceled(FSharpOption<OpenProjectModel> item)
      {
        return new Msg.LoadDialogCompletedOrCanceled(item);
      }

      /// <summary>
      /// True for any message created by NewLoadDialogCompletedOrCanceled, which has tag 1.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsLoadDialogCompletedOrCanceled
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 1;
        }
      }

      /// <summary>
      /// Shared tag-2 instance.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg CancelDialog
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        [DebuggerNonUserCode]
        get
        {
          return _unique_CancelDialog;
        }
      }

      /// <summary>
      /// Tag 2 matches the number given to the cached CancelDialog instance.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCancelDialog
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 2;
        }
      }

      /// <summary>
      /// Shared tag-3 instance. BrowseForFolder follows with tag 4 in the shared instance list.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static Msg BrowseForFiles
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        [DebuggerNonUserCode]
        get
        {
          return _unique_BrowseForFiles;
        }
      }

      /// <summary>
      /// Tag 3 matches the number given to the cached BrowseForFiles instance.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsBrowseForFiles
      {
        [DebuggerNonUserCode]
        get
        {
          return Tag == 3;
        }
      }
    }

  }
}
