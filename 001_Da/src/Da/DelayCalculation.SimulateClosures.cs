/*
 * Defines the value types and F# closure classes behind a staged delay calculation. CacheMode
 * equality and ordering depend only on its tag. Three holders each pair cached schedule inputs
 * and/or outputs with an onDispose callback typed to receive the holder itself.
 * InitFractionComplete, ReportPeriodFraction and SimulateDiff each keep a reference to a
 * fractionCompleteByPeriod dictionary, so when they are built with the same instance, the entries
 * InitFractionComplete seeds at 0.0 are the ones the others see. Progress flows from an int
 * percent passed to a Report* closure, which wraps it in a CalculationProgress with a fixed or
 * referenced stage number, stage count and name, and forwards it to an IProgress.
 */
#pragma warning disable 1591

namespace Da
{
  using Microsoft.FSharp.Core;
  using System;
  using System.Collections.Generic;
  using System.Collections;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.Threading;

  public static partial class DelayCalculation
  {
    public sealed partial class CacheMode : IEquatable<CacheMode>, IStructuralEquatable, IComparable<CacheMode>, IComparable, IStructuralComparable {
      /// <summary>
      /// Puts null first, then orders by tag: null against null gives 0, null against an instance
      /// gives -1, an instance against null gives 1, and otherwise the result is the tag
      /// difference. For example, tags 2 and 0 give 2, so callers should rely only on the sign.
      /// </summary>
      public int CompareTo(CacheMode obj) {
        CacheMode a = this;
        CacheMode b = obj;

        return ((CacheMode)a) == null ? b == null ? 0 : -1 : b == null ? 1 : a.tag - b.tag;
      }

      /// <summary>
      /// The cast makes any non-CacheMode argument throw InvalidCastException, while a null
      /// argument goes through the null branch of the typed overload.
      /// </summary>
      public int CompareTo(object obj) {
        return CompareTo((CacheMode) obj);
      }

      /// <summary>
      /// The comparer is never consulted, so results match the typed overload; equal tags return 0
      /// before the subtraction is reached.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) {
        CacheMode a = (CacheMode) obj;

        if (((CacheMode) this) != null)
        {
          if (((CacheMode) obj) != null)
          {
            int tag = this.tag;
            int num = a.tag;

            return tag == num ? 0 : tag - num;
          }

          return 1;
        }

        return ((CacheMode) obj) != null ? -1 : 0;
      }

      /// <summary>
      /// The hash is the tag alone and the comparer is ignored, which keeps hashing consistent with
      /// equality by tag.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        return ((CacheMode) this) == null ? 0 : tag;
      }

      public override sealed int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Two instances are equal exactly when their tags match, and a null argument is unequal to
      /// any instance.
      /// </summary>
      public bool Equals(CacheMode obj, IEqualityComparer comp) {
        if (((CacheMode) this) != null)
        {
          return ((CacheMode) obj) != null && tag == obj.tag;
        }

        return ((CacheMode) obj) == null;
      }

      /// <summary>
      /// Null or any other type returns false rather than throwing, unlike CompareTo(object).
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) {
        CacheMode a = this;
        CacheMode obj2 = obj as CacheMode;

        if (obj2 != null)
        {
          return a.Equals(obj2, comp);
        }

        return false;
      }

      public bool Equals(CacheMode obj) {
        if (((CacheMode) this) != null)
        {
          return ((CacheMode) obj) != null && tag == obj.tag;
        }

        return ((CacheMode) obj) == null;
      }

      /// <summary>
      /// Same null and type handling as the comparer overload, then equality by tag.
      /// </summary>
      public override sealed bool Equals(object obj) {
        CacheMode obj2 = obj as CacheMode;

        if (obj2 != null)
        {
          return Equals(obj2);
        }

        return false;
      }
    }


    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public partial class CachedScheduleOutputs : IDisposable {
      /// <summary>
      /// Pairs one schedule calculation output with onDispose, a callback whose argument type is
      /// this same wrapper.
      /// </summary>
      internal Drarotro.Scheduling.ScheduleCalculationOutputs outputs;

      internal FSharpFunc<DelayCalculation.CachedScheduleOutputs, Microsoft.FSharp.Core.Unit> onDispose;
    }


    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public partial class CachedScheduleInputs : IDisposable {
      /// <summary>
      /// Pairs one set of schedule inputs over unified calendar versions with an onDispose callback
      /// that takes this wrapper.
      /// </summary>
      internal Drarotro.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> inputs;

      internal FSharpFunc<DelayCalculation.CachedScheduleInputs, Microsoft.FSharp.Core.Unit> onDispose;
    }


    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public partial class CachedScheduleInputsAndOutputs : IDisposable {
      /// <summary>
      /// Holds inputs, schedule outputs and WBS outputs together so they travel as one cached unit,
      /// with an onDispose callback that takes this wrapper.
      /// </summary>
      internal Drarotro.Scheduling.ScheduleInputs<Types.UnifiedCalendarVersion> inputs;

      internal Drarotro.Scheduling.ScheduleCalculationOutputs outputs;

      internal WbsOutputs wbsOutputs;

      internal FSharpFunc<DelayCalculation.CachedScheduleInputsAndOutputs, Microsoft.FSharp.Core.Unit> onDispose;
    }


    /// <summary>
    /// A two-argument closure called with an index and a customized diff; it ignores the diff and
    /// seeds the captured dictionary with 0.0 for that index.
    /// </summary>
    [Serializable]
    internal sealed class InitFractionComplete : OptimizedClosures.FSharpFunc<int, Customization.CustomizedDiff, Microsoft.FSharp.Core.Unit> {
      public Dictionary<int, double> fractionCompleteByPeriod;

      [DebuggerHidden]
      [DebuggerNonUserCode]
      internal InitFractionComplete(Dictionary<int, double> fractionCompleteByPeriod) {
        this.fractionCompleteByPeriod = fractionCompleteByPeriod;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(int idx, Customization.CustomizedDiff _arg1) {
        // Dictionary.Add throws ArgumentException if the key already exists, so each index can be
        // seeded only once per dictionary; multiplying by 1 leaves the key equal to idx.
        fractionCompleteByPeriod.Add(idx * 1, 0.0);

        // F# represents unit as null, so returning null is the normal result here.
        return null;
      }
    }


    [Serializable]
    internal sealed partial class ReportPeriodFraction : FSharpFunc<double, Microsoft.FSharp.Core.Unit> {
      /// <summary>
      /// The dictionary is a reference type, so updates made through this field are visible to
      /// every closure holding the same instance; periodId ties this closure to a single key.
      /// </summary>
      public FSharpFunc<int, Microsoft.FSharp.Core.Unit> reportPercent;
      public Dictionary<int, double> fractionCompleteByPeriod;
      public double invNumPeriods;
      public int periodId;

      [DebuggerNonUserCode]
      [DebuggerHidden]
      internal ReportPeriodFraction(FSharpFunc<int, Microsoft.FSharp.Core.Unit> reportPercent, Dictionary<int, double> fractionCompleteByPeriod, 
        double invNumPeriods, int periodId) {
        this.reportPercent = reportPercent;
        this.fractionCompleteByPeriod = fractionCompleteByPeriod;
        this.invNumPeriods = invNumPeriods;
        this.periodId = periodId;
      }

    }


    [Serializable]
    internal sealed partial class SimulateDiff : FSharpFunc<Customization.CustomizedDiff, Simulation.DiffSimulation> {
      /// <summary>
      /// A function from one customized diff to its simulation result; these fields are everything
      /// it carries into each call.
      /// </summary>
      public Types.ApplicationContext appCtx;
      /// <summary>
      /// CancellationToken is a struct, but copies share their source, so cancelling the source is
      /// still observed through this copy.
      /// </summary>
      public CancellationToken token;
      public ScheduleInputsOutputsCache inputsCache;
      public Simulation.SimulationParameters simParams;
      public CacheMode cacheMode;
      public FSharpFunc<int, Microsoft.FSharp.Core.Unit> reportPercent;
      public CustomizedDataset dataset;
      public Dictionary<int, double> fractionCompleteByPeriod;
      public double invNumPeriods;
      /// <summary>
      /// An F# ref cell, so anything accumulated into its contents through this field is seen by
      /// every holder of the same cell.
      /// </summary>
      public FSharpRef<long> totalCacheReadMs;
      
      [DebuggerHidden]
      [DebuggerNonUserCode]
      internal SimulateDiff(Types.ApplicationContext appCtx, CancellationToken token, ScheduleInputsOutputsCache inputsCache,  
        Simulation.SimulationParameters simParams, CacheMode cacheMode, FSharpFunc<int, Microsoft.FSharp.Core.Unit> reportPercent, 
        CustomizedDataset dataset, Dictionary<int, double> fractionCompleteByPeriod, double invNumPeriods, 
        FSharpRef<long> totalCacheReadMs) {
        this.appCtx = appCtx;
        this.token = token;
        this.inputsCache = inputsCache;
        this.simParams = simParams;
        this.cacheMode = cacheMode;
        this.reportPercent = reportPercent;
        this.dataset = dataset;
        this.fractionCompleteByPeriod = fractionCompleteByPeriod;
        this.invNumPeriods = invNumPeriods;
        this.totalCacheReadMs = totalCacheReadMs;
      }

    }


    /// <summary>
    /// An immutable record: the four backing fields are set only by the constructor and exposed
    /// through read-only properties.
    /// </summary>
    [Serializable]
    [Struct]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public struct CalculationProgress : IEquatable<CalculationProgress>, IStructuralEquatable, IComparable<CalculationProgress>, IComparable, IStructuralComparable {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _stageNum;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _numStages;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _stageName;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int _percentComplete;
    
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public readonly int stageNum {
        [DebuggerNonUserCode]
        get { return _stageNum; }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public readonly int numStages {
        [DebuggerNonUserCode]
        get { return _numStages; }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public readonly string stageName {
        [DebuggerNonUserCode]
        get { return _stageName; }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public readonly int percentComplete {
        [DebuggerNonUserCode]
        get { return _percentComplete; }
      }

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CalculationProgress))]
      public CalculationProgress(int stageNum, int numStages, string stageName, int percentComplete) {
        this._stageNum = stageNum;
        this._numStages = numStages;
        this._stageName = stageName;
        this._percentComplete = percentComplete;
      }

      /// <summary>
      /// Uses F# %+A structured formatting, which prints the record with its field names and
      /// values.
      /// </summary>
      public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DelayCalculation.CalculationProgress, string>>(new PrintfFormat<FSharpFunc<DelayCalculation.CalculationProgress, string>, Microsoft.FSharp.Core.Unit, string, string, DelayCalculation.CalculationProgress>("%+A")).Invoke(this);
      }

      public int CompareTo(CalculationProgress obj) {
        return this.CompareTo((object) obj, LanguagePrimitives.GenericComparer);
      }

      public int CompareTo(object obj) {
        return CompareTo((CalculationProgress) obj);
      }

      /// <summary>
      /// Compares lexicographically: stageNum, then numStages, then stageName by ordinal character
      /// codes, then percentComplete. For example, (1,3,"Unify",90) sorts before (2,3,"Analyze
      /// Network",0) because the stage number decides first. The comparer is ignored, and unboxing
      /// null or another type throws.
      /// </summary>
      public int CompareTo(object obj, IComparer comp) {
        CalculationProgress other = (CalculationProgress) obj;

        int result = _stageNum.CompareTo(other._stageNum);
        if (result != 0)
        {
          return result;
        }

        result = _numStages.CompareTo(other._numStages);
        if (result != 0)
        {
          return result;
        }

        result = string.CompareOrdinal(_stageName, other._stageName);
        if (result != 0)
        {
          return result;
        }

        return _percentComplete.CompareTo(other._percentComplete);
      }

      /// <summary>
      /// Combines the fields in reverse declaration order. Each step adds a fixed constant, the
      /// field and the running hash shifted left 6 and right 2; with percentComplete 0, the first
      /// step gives -1640531527. A null stageName contributes 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        int hashCode = 0;
        hashCode = -1640531527 + (_percentComplete + ((hashCode << 6) + (hashCode >> 2)));

        int nameHash;

        if (_stageName == null) {
          nameHash = 0;
        }
        else
        {
          nameHash = _stageName.GetHashCode();
        }

        hashCode = -1640531527 + (nameHash + ((hashCode << 6) + (hashCode >> 2)));
        hashCode = -1640531527 + (_numStages + ((hashCode << 6) + (hashCode >> 2)));
        hashCode = -1640531527 + (_stageNum + ((hashCode << 6) + (hashCode >> 2)));

        return hashCode;
      }

      public override int GetHashCode() {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Equal only when all four fields match; stageName uses string.Equals, which is ordinal and
      /// case-sensitive and treats two nulls as equal, consistent with the hash.
      /// </summary>
      public bool Equals(CalculationProgress obj, IEqualityComparer comp) {
        if (_stageNum == obj._stageNum)
        {
          if (_numStages == obj._numStages)
          {
            if (string.Equals(_stageName, obj._stageName))
            {
              return _percentComplete == obj._percentComplete;
            }

            return false;
          }

          return false;
        }

        return false;
      }

      /// <summary>
      /// A null or a boxed value of another type returns false instead of throwing.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) {
        if (obj is CalculationProgress)
        {
          CalculationProgress num = (CalculationProgress) obj;

          return this.Equals(num, comp);
        }

        return false;
      }

      public bool Equals(CalculationProgress obj) {
        if (_stageNum == obj._stageNum)
        {
          if (_numStages == obj._numStages)
          {
            if (string.Equals(_stageName, obj._stageName))
            {
              return _percentComplete == obj._percentComplete;
            }

            return false;
          }

          return false;
        }

        return false;
      }

      public override bool Equals(object obj) {
        if (obj is CalculationProgress)
        {
          return this.Equals((CalculationProgress) obj);
        }

        return false;
      }
    }


    [Serializable]
    internal sealed class ReportUnifyProgress : FSharpFunc<int, Microsoft.FSharp.Core.Unit> {
      public IProgress<DelayCalculation.CalculationProgress> progress;

      [DebuggerNonUserCode]
      [DebuggerHidden]
      internal ReportUnifyProgress(IProgress<DelayCalculation.CalculationProgress> progress) {
        this.progress = progress;
      }

      /// <summary>
      /// Reports the given percent as the Unify stage, stage 1 of 3.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(int percent) {
        progress.Report(new DelayCalculation.CalculationProgress(1, 3, "Unify", percent));

        return null;
      }
    }


    [Serializable]
    internal sealed class ReportSimulateProgress : FSharpFunc<int, Microsoft.FSharp.Core.Unit> {
      public IProgress<DelayCalculation.CalculationProgress> progress;

      [DebuggerNonUserCode]
      [DebuggerHidden]
      internal ReportSimulateProgress(IProgress<DelayCalculation.CalculationProgress> progress) {
        this.progress = progress;
      }

      /// <summary>
      /// Reports the given percent as the Simulate stage, stage 3 of 3.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(int percent) {
        progress.Report(new DelayCalculation.CalculationProgress(3, 3, "Simulate", percent));

        return null;
      }
    }


    [Serializable]
    internal sealed class ReportAnalyzeNetworkProgress : FSharpFunc<int, Microsoft.FSharp.Core.Unit> {
      public IProgress<DelayCalculation.CalculationProgress> progress;

      [DebuggerNonUserCode]
      [DebuggerHidden]
      internal ReportAnalyzeNetworkProgress(IProgress<DelayCalculation.CalculationProgress> progress) {
        this.progress = progress;
      }

      /// <summary>
      /// Reports the given percent as Analyze Network, stage 2 of 3.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(int percent) {
        progress.Report(new DelayCalculation.CalculationProgress(2, 3, "Analyze Network", percent));

        return null;
      }
    }


    [Serializable]
    internal sealed class ReportFirstStageAnalyzeProgress : FSharpFunc<int, Microsoft.FSharp.Core.Unit> {
      public IProgress<DelayCalculation.CalculationProgress> progress;

      [DebuggerHidden]
      [DebuggerNonUserCode]
      internal ReportFirstStageAnalyzeProgress(IProgress<DelayCalculation.CalculationProgress> progress) {
        this.progress = progress;
      }

      /// <summary>
      /// Reports Analyze Network as stage 1 of 2, for a run counted as two stages rather than
      /// three.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(int percent) {
        progress.Report(new DelayCalculation.CalculationProgress(1, 2, "Analyze Network", percent));

        return null;
      }
    }


    [Serializable]
    internal sealed class ReportFinalSimulateProgress : FSharpFunc<int, Microsoft.FSharp.Core.Unit> {
      public IProgress<DelayCalculation.CalculationProgress> progress;
      public FSharpRef<int> numStages;

      [DebuggerNonUserCode]
      [DebuggerHidden]
      internal ReportFinalSimulateProgress(IProgress<DelayCalculation.CalculationProgress> progress, FSharpRef<int> numStages) {
        this.progress = progress;
        this.numStages = numStages;
      }

      /// <summary>
      /// Reads numStages.contents at each call rather than at construction, so later changes to the
      /// cell take effect. With contents 2, an input of 40 reports (2, 2, "Simulate", 40), always
      /// as the final stage.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(int percent) {
        progress
          .Report(new DelayCalculation.CalculationProgress(numStages.contents, numStages.contents, "Simulate", percent));

        return null;
      }
    }
  }
}
