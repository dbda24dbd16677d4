/*
 * Builds the debugger views for several dataset-management messages, and the small function
 * objects that the dataset update logic passes to task and async workflows. Loading goes through
 * loadDatasetsDebouncer: LoadDatasetsDebouncedStep starts the load, DebouncerResultToOption turns
 * a superseded run into None, and the option is wrapped as LoadDialogCompletedOrCanceled. Saving
 * awaits the stored-dataset task first and then the dataset task. Browse and add operations turn
 * their results into completion messages, and LoadErrorToMsg, SaveErrorToMsg and both browse error
 * converters wrap any exception as ExternalMsg.ErrorOccurred. Converters that keep no state are
 * shared static instances, while closures capture their model and context when they are built.
 */
#nullable enable

using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;

namespace Da
{
    public static partial class DatasetManagement
    {
        public partial class Msg
        {
            internal partial class SetShouldAlignActivitiesProxy
            {
                /// <summary>
                /// Keeps the public and non-public fields and properties of Msg from being trimmed,
                /// because this view reads the case's backing fields directly; removing the
                /// attribute can break the view in trimmed builds.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.DatasetManagement.Msg))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public SetShouldAlignActivitiesProxy(global::Da.DatasetManagement.Msg.SetShouldAlignActivities obj) { this._obj = obj; }
                /// <summary>
                /// Exposes the case's flag under its field name so the debugger shows the flag
                /// rather than a raw backing field; the getter only reads, so inspecting it never
                /// changes the message.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public bool shouldAlign { [global::System.Diagnostics.DebuggerNonUserCode] get { return this._obj._shouldAlign; } }
            }

            /// <summary>
            /// Debugger view over a ShowRdaConversionDialog message: each property reads one
            /// backing field of the wrapped case, in the field order given by its
            /// CompilationMapping attribute.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            internal class ShowRdaConversionDialogProxy
            {
                /// <summary>
                /// The wrapped message case, hidden from the debugger so only the named properties
                /// below appear; the constructor sets it and nothing here reassigns it.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal global::Da.DatasetManagement.Msg.ShowRdaConversionDialog _obj;
                /// <summary>
                /// Stores the case without copying or checking it, so a null argument only fails
                /// later, when a property is read.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.DatasetManagement.Msg))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public ShowRdaConversionDialogProxy(global::Da.DatasetManagement.Msg.ShowRdaConversionDialog obj) { this._obj = obj; }
                /// <summary>
                /// CompilationMapping ties this property to the first field of the same case; the
                /// next two properties take the following positions, and the three must keep this
                /// order to match the case's fields.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 28, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public global::Da.DatasetManagement.StoredDataset storedDataset { [global::System.Diagnostics.DebuggerNonUserCode] get { return this._obj._storedDataset; } }
                /// <summary>
                /// Dataset name carried by the message, read straight from the case's backing
                /// field.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 28, 1)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string datasetName { [global::System.Diagnostics.DebuggerNonUserCode] get { return this._obj._datasetName; } }
                /// <summary>
                /// The third field has no name of its own in the case, so it surfaces under the
                /// positional name Item3 and reads the field item3.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 28, 2)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public global::Da.DelayCalculation.LoadedDataset Item3 { [global::System.Diagnostics.DebuggerNonUserCode] get { return this._obj.item3; } }
            }

            /// <summary>
            /// Debugger view over the completion message that carries an output folder and a count
            /// of files that had errors.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            internal class ObfuscateDatasetCompletedProxy
            {
                /// <summary>
                /// Wrapped case, hidden in the debugger so only outputDir and filesWithError are
                /// listed.
                /// </summary>
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal global::Da.DatasetManagement.Msg.ObfuscateDatasetCompleted _obj;
                /// <summary>
                /// Same trimming guard as the other views: Msg's fields and properties must survive
                /// for the getters below to read them.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.DatasetManagement.Msg))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public ObfuscateDatasetCompletedProxy(global::Da.DatasetManagement.Msg.ObfuscateDatasetCompleted obj) { this._obj = obj; }
                /// <summary>
                /// Folder the operation wrote to, taken as is from the message; no check is made
                /// that it exists.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 36, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public string outputDir { [global::System.Diagnostics.DebuggerNonUserCode] get { return this._obj._outputDir; } }
                /// <summary>
                /// Number of files that ended with an error; a value of 0 means every file
                /// succeeded, as far as the message reports.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 36, 1)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public int filesWithError { [global::System.Diagnostics.DebuggerNonUserCode] get { return this._obj._filesWithError; } }
            }

            /// <summary>
            /// Debugger view over an OperationCompleted message, which pairs the resulting project
            /// model with a flag.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            internal class OperationCompletedProxy
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal global::Da.DatasetManagement.Msg.OperationCompleted _obj;
                /// <summary>
                /// Same trimming guard as the other views, so the getters below can still reach the
                /// case's fields.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.DatasetManagement.Msg))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public OperationCompletedProxy(global::Da.DatasetManagement.Msg.OperationCompleted obj) { this._obj = obj; }
                /// <summary>
                /// The model field is unnamed in the case, so it appears as Item1 and reads the
                /// field item1.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 37, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public global::Da.DatasetManagement.OpenProjectModel Item1 { [global::System.Diagnostics.DebuggerNonUserCode] get { return this._obj.item1; } }
                /// <summary>
                /// Reads the second field; ToOperationCompleted builds this case with the flag set
                /// to true.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 37, 1)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public bool saveDatasetFiles { [global::System.Diagnostics.DebuggerNonUserCode] get { return this._obj._saveDatasetFiles; } }
            }

            /// <summary>
            /// Debugger view over OperationCompletedOrCanceled, whose only field is an optional
            /// model.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            internal class OperationCompletedOrCanceledProxy
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal global::Da.DatasetManagement.Msg.OperationCompletedOrCanceled _obj;
                /// <summary>
                /// Same trimming guard as the other views, applied to this single-field case.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.DatasetManagement.Msg))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public OperationCompletedOrCanceledProxy(global::Da.DatasetManagement.Msg.OperationCompletedOrCanceled obj) { this._obj = obj; }
                /// <summary>
                /// An F# option: null stands for None, so a null here in the debugger means no
                /// model was produced.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 38, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public FSharpOption<global::Da.DatasetManagement.OpenProjectModel> Item { [global::System.Diagnostics.DebuggerNonUserCode] get { return this._obj.item; } }
            }

            /// <summary>
            /// Debugger view over the External case, which wraps one ExternalMsg meant for code
            /// outside this module.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            internal class ExternalProxy
            {
                [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
                internal global::Da.DatasetManagement.Msg.External _obj;
                /// <summary>
                /// Same trimming guard as the other views, so Item can still read the wrapped
                /// field.
                /// </summary>
                [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.DatasetManagement.Msg))]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public ExternalProxy(global::Da.DatasetManagement.Msg.External obj) { this._obj = obj; }
                /// <summary>
                /// The wrapped ExternalMsg, for example ErrorOccurred or CloseDialog as built by
                /// the converters below.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 39, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                public global::Da.DatasetManagement.ExternalMsg Item { [global::System.Diagnostics.DebuggerNonUserCode] get { return this._obj.item; } }
            }
        }

        /// <summary>
        /// Captures the model and the dataset so that a save can be started later as a Func of
        /// CancellationToken returning Task&lt;Unit&gt;.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SaveDatasetClosure
        {
            /// <summary>
            /// Project model to save with; passed as the second argument to saveDataset.
            /// </summary>
            public global::Da.DatasetManagement.OpenProjectModel newModel;
            /// <summary>
            /// Dataset to save; passed first, so the argument order is the reverse of the field
            /// order here.
            /// </summary>
            public global::Da.DatasetManagement.StoredDataset dataset;
            /// <summary>
            /// Keeps both references without copying, so later changes to either object are seen
            /// when Invoke runs.
            /// </summary>
            public SaveDatasetClosure(global::Da.DatasetManagement.OpenProjectModel newModel, global::Da.DatasetManagement.StoredDataset dataset) { this.newModel = newModel; this.dataset = dataset; }
            /// <summary>
            /// The token is ignored; each call starts a new saveDataset task rather than reusing an
            /// earlier one, so calling Invoke twice saves twice.
            /// </summary>
            internal global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.Threading.CancellationToken _arg1) { return global::Da.DatasetManagement.Persistence.saveDataset(this.dataset, this.newModel); }
        }

        /// <summary>
        /// Captures the application context and model so that loadOpenProjectModel can be handed to
        /// the debouncer as a Func of CancellationToken returning Task&lt;OpenProjectModel&gt;.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LoadOpenProjectModelClosure
        {
            /// <summary>
            /// Context passed through unchanged as the first argument of loadOpenProjectModel.
            /// </summary>
            public global::Da.Types.ApplicationContext appCtx;
            /// <summary>
            /// Model the load starts from; loadOpenProjectModel returns the resulting model in its
            /// task.
            /// </summary>
            public global::Da.DatasetManagement.OpenProjectModel model;
            public LoadOpenProjectModelClosure(global::Da.Types.ApplicationContext appCtx, global::Da.DatasetManagement.OpenProjectModel model) { this.appCtx = appCtx; this.model = model; }
            /// <summary>
            /// The token supplied by the caller is not passed to loadOpenProjectModel, so the load
            /// itself never receives it.
            /// </summary>
            internal global::System.Threading.Tasks.Task<global::Da.DatasetManagement.OpenProjectModel> Invoke(global::System.Threading.CancellationToken _arg1) { return global::Da.DatasetManagement.Persistence.loadOpenProjectModel(this.appCtx, this.model); }
        }

        /// <summary>
        /// Turns a debouncer result into an option-valued task step, so a superseded load yields no
        /// model instead of an outdated one.
        /// </summary>
        [Serializable]
        internal sealed class DebouncerResultToOption : global::Microsoft.FSharp.Core.FSharpFunc<Da.Cs.TaskDebouncer<global::Da.DatasetManagement.OpenProjectModel>.Result, global::FSharp.Control.Tasks.TaskBuilder.Step<FSharpOption<global::Da.DatasetManagement.OpenProjectModel>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DebouncerResultToOption() { }
            /// <summary>
            /// A result that is not fresh returns None (null); a fresh one returns
            /// Some(result.Value). For example, if two loads overlap and the first finishes after
            /// the second has started, the first result is not fresh and becomes None.
            /// </summary>
            public override global::FSharp.Control.Tasks.TaskBuilder.Step<FSharpOption<global::Da.DatasetManagement.OpenProjectModel>> Invoke(Da.Cs.TaskDebouncer<global::Da.DatasetManagement.OpenProjectModel>.Result result) { return !result.IsFresh ? global::FSharp.Control.Tasks.TaskBuilder.Step<FSharpOption<global::Da.DatasetManagement.OpenProjectModel>>.NewReturn(null) : global::FSharp.Control.Tasks.TaskBuilder.Step<FSharpOption<global::Da.DatasetManagement.OpenProjectModel>>.NewReturn(global::Microsoft.FSharp.Core.FSharpOption<global::Da.DatasetManagement.OpenProjectModel>.Some(result.Value)); }
            /// <summary>
            /// Single shared instance, safe to reuse because the converter holds no state; the
            /// static constructor creates it before first use.
            /// </summary>
            internal static readonly global::Da.DatasetManagement.DebouncerResultToOption Instance;
            static DebouncerResultToOption() { Instance = new global::Da.DatasetManagement.DebouncerResultToOption(); }
        }

        /// <summary>
        /// Task-builder step that runs one load through loadDatasetsDebouncer and reduces the
        /// outcome to an option of the loaded model.
        /// </summary>
        [Serializable]
        internal sealed class LoadDatasetsDebouncedStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::FSharp.Control.Tasks.TaskBuilder.Step<FSharpOption<global::Da.DatasetManagement.OpenProjectModel>>>
        {
            public global::Da.Types.ApplicationContext appCtx;
            public global::Da.DatasetManagement.OpenProjectModel model;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LoadDatasetsDebouncedStep(global::Da.Types.ApplicationContext appCtx, global::Da.DatasetManagement.OpenProjectModel model) { this.appCtx = appCtx; this.model = model; }
            /// <summary>
            /// Wraps LoadOpenProjectModelClosure.Invoke in a Func so the debouncer decides whether
            /// and when the load runs, then binds the resulting task to DebouncerResultToOption.
            /// The step's final value is Some(model) only for a fresh result, and None when a newer
            /// call has taken over.
            /// </summary>
            public override global::FSharp.Control.Tasks.TaskBuilder.Step<FSharpOption<global::Da.DatasetManagement.OpenProjectModel>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) { global::System.Threading.Tasks.Task<global::Da.Cs.TaskDebouncer<global::Da.DatasetManagement.OpenProjectModel>.Result> _arg2 = global::Da.DatasetManagement.loadDatasetsDebouncer.TryExecute(new global::System.Func<global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<global::Da.DatasetManagement.OpenProjectModel>>(new global::Da.DatasetManagement.LoadOpenProjectModelClosure(this.appCtx, this.model).Invoke)); global::Microsoft.FSharp.Core.FSharpFunc<Da.Cs.TaskDebouncer<global::Da.DatasetManagement.OpenProjectModel>.Result, global::FSharp.Control.Tasks.TaskBuilder.Step<FSharpOption<global::Da.DatasetManagement.OpenProjectModel>>> _arg3 = global::Da.DatasetManagement.DebouncerResultToOption.Instance; return global::FSharp.Control.Tasks.TaskBuilder.BindS.op_GreaterGreaterEquals<Da.Cs.TaskDebouncer<global::Da.DatasetManagement.OpenProjectModel>.Result, FSharpOption<global::Da.DatasetManagement.OpenProjectModel>>(global::FSharp.Control.Tasks.TaskBuilder.BindS.Priority1, _arg2).Invoke(_arg3); }
        }

        /// <summary>
        /// Async wrapper that starts the dataset load for the captured context and model and waits
        /// for it, yielding the optional model.
        /// </summary>
        [Serializable]
        internal sealed class LoadDatasetsAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<FSharpOption<global::Da.DatasetManagement.OpenProjectModel>>>
        {
            public global::Da.Types.ApplicationContext appCtx;
            public global::Da.DatasetManagement.OpenProjectModel model;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LoadDatasetsAsync(global::Da.Types.ApplicationContext appCtx, global::Da.DatasetManagement.OpenProjectModel model) { this.appCtx = appCtx; this.model = model; }
            /// <summary>
            /// StartLoadDatasets must run first to produce the running work, which
            /// AwaitLoadedDatasets then turns into an F# async; x is the unit argument passed
            /// through.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<FSharpOption<global::Da.DatasetManagement.OpenProjectModel>> Invoke(global::Microsoft.FSharp.Core.Unit x) { return global::Da.DatasetManagement.AwaitLoadedDatasets(global::Da.DatasetManagement.StartLoadDatasets(this.appCtx, this.model, x)); }
        }

        /// <summary>
        /// Maps the optional model from a load into a LoadDialogCompletedOrCanceled message.
        /// </summary>
        [Serializable]
        internal sealed class ToLoadDialogCompletedOrCanceled : global::Microsoft.FSharp.Core.FSharpFunc<FSharpOption<global::Da.DatasetManagement.OpenProjectModel>, global::Da.DatasetManagement.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ToLoadDialogCompletedOrCanceled() { }
            /// <summary>
            /// The option is passed on unchanged, so a None, such as DebouncerResultToOption gives
            /// for a stale load, becomes a message with no model.
            /// </summary>
            public override global::Da.DatasetManagement.Msg Invoke(FSharpOption<global::Da.DatasetManagement.OpenProjectModel> _arg2) { return global::Da.DatasetManagement.Msg.NewLoadDialogCompletedOrCanceled(_arg2); }
            internal static readonly global::Da.DatasetManagement.ToLoadDialogCompletedOrCanceled Instance;
            static ToLoadDialogCompletedOrCanceled() { Instance = new global::Da.DatasetManagement.ToLoadDialogCompletedOrCanceled(); }
        }

        /// <summary>
        /// Turns any exception raised while loading into a message for the outer code.
        /// </summary>
        [Serializable]
        internal sealed class LoadErrorToMsg : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Da.DatasetManagement.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LoadErrorToMsg() { }
            /// <summary>
            /// Wraps the exception as ExternalMsg.ErrorOccurred inside Msg.External, so the error
            /// leaves this module instead of being handled here.
            /// </summary>
            public override global::Da.DatasetManagement.Msg Invoke(global::System.Exception exn) { return global::Da.DatasetManagement.Msg.NewExternal(global::Da.DatasetManagement.ExternalMsg.NewErrorOccurred(exn)); }
            internal static readonly global::Da.DatasetManagement.LoadErrorToMsg Instance;
            static LoadErrorToMsg() { Instance = new global::Da.DatasetManagement.LoadErrorToMsg(); }
        }

        /// <summary>
        /// Converts a stored dataset into an item for a SuperListBox.
        /// </summary>
        [Serializable]
        internal sealed class ToSuperListBoxItem : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.DatasetManagement.StoredDataset, global::Controls.SuperListBoxItem>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ToSuperListBoxItem() { }
            /// <summary>
            /// Uses the dataset's listBoxId and the dataset itself, with every other constructor
            /// argument fixed, so all datasets get the same item settings and differ only by id and
            /// payload.
            /// </summary>
            public override global::Controls.SuperListBoxItem Invoke(global::Da.DatasetManagement.StoredDataset dataset) { return new global::Controls.SuperListBoxItem(dataset.listBoxId, dataset, -1, 0, true, false, false, false, false); }
            internal static readonly global::Da.DatasetManagement.ToSuperListBoxItem Instance;
            static ToSuperListBoxItem() { Instance = new global::Da.DatasetManagement.ToSuperListBoxItem(); }
        }

        /// <summary>
        /// Continuation that finishes a suspended await on a task that returns no value.
        /// </summary>
        [Serializable]
        internal sealed class AwaitContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::FSharp.Control.Tasks.TaskBuilder.Step<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Runtime.CompilerServices.TaskAwaiter awt;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AwaitContinuation(global::System.Runtime.CompilerServices.TaskAwaiter awt) { this.awt = awt; }
            /// <summary>
            /// GetResult rethrows if the awaited task failed or was canceled, so the error reaches
            /// the workflow; otherwise the step returns unit (null).
            /// </summary>
            public override global::FSharp.Control.Tasks.TaskBuilder.Step<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) { this.awt.GetResult(); return global::FSharp.Control.Tasks.TaskBuilder.Step<global::Microsoft.FSharp.Core.Unit>.NewReturn(null); }
        }

        /// <summary>
        /// Continuation that runs after the stored-dataset save task finishes, then moves on to the
        /// dataset save task.
        /// </summary>
        [Serializable]
        internal sealed class SaveStoredDatasetContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::FSharp.Control.Tasks.TaskBuilder.Step<global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Second save task, awaited only after the first has completed.
            /// </summary>
            public global::System.Threading.Tasks.Task saveDatasetProcessing;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Runtime.CompilerServices.TaskAwaiter awt;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SaveStoredDatasetContinuation(global::System.Threading.Tasks.Task saveDatasetProcessing, global::System.Runtime.CompilerServices.TaskAwaiter awt) { this.saveDatasetProcessing = saveDatasetProcessing; this.awt = awt; }
            /// <summary>
            /// Reads the second task into a local, calls GetResult on the first so a failure there
            /// throws before the second is awaited, then hands the second task to
            /// AwaitSaveDatasetStep.
            /// </summary>
            public override global::FSharp.Control.Tasks.TaskBuilder.Step<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) { global::System.Threading.Tasks.Task tupledArg0 = this.saveDatasetProcessing; this.awt.GetResult(); return global::Da.DatasetManagement.AwaitSaveDatasetStep(tupledArg0, null); }
        }

        /// <summary>
        /// Step that waits for two save tasks in a fixed order: the stored-dataset save first, then
        /// the dataset save.
        /// </summary>
        [Serializable]
        internal sealed class SaveDatasetsStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::FSharp.Control.Tasks.TaskBuilder.Step<global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Task awaited first; if it fails, the exception surfaces and the second task is not
            /// awaited by this step.
            /// </summary>
            public global::System.Threading.Tasks.Task saveStoredDatasetProcessing;
            /// <summary>
            /// Task awaited second, through AwaitSaveDatasetStep.
            /// </summary>
            public global::System.Threading.Tasks.Task saveDatasetProcessing;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SaveDatasetsStep(global::System.Threading.Tasks.Task saveStoredDatasetProcessing, global::System.Threading.Tasks.Task saveDatasetProcessing) { this.saveStoredDatasetProcessing = saveStoredDatasetProcessing; this.saveDatasetProcessing = saveDatasetProcessing; }
            /// <summary>
            /// If the first task has already completed, the code goes straight on to the second
            /// await without suspending; otherwise it returns an Await step whose continuation,
            /// SaveStoredDatasetContinuation, does the same work once the task completes. Both
            /// paths must keep the same order and error behaviour.
            /// </summary>
            public override global::FSharp.Control.Tasks.TaskBuilder.Step<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) { IComparable _arg2 = global::FSharp.Control.Tasks.TaskBuilder.BindS.Priority1; global::System.Runtime.CompilerServices.TaskAwaiter awt = this.saveStoredDatasetProcessing.GetAwaiter(); if (awt.IsCompleted) { global::System.Threading.Tasks.Task tupledArg0 = this.saveDatasetProcessing; awt.GetResult(); return global::Da.DatasetManagement.AwaitSaveDatasetStep(tupledArg0, null); } else { return global::FSharp.Control.Tasks.TaskBuilder.Step<global::Microsoft.FSharp.Core.Unit>.NewAwait(awt, new global::Da.DatasetManagement.SaveStoredDatasetContinuation(this.saveDatasetProcessing, awt)); } }
        }

        /// <summary>
        /// Async wrapper over the two-task save, so the save can run as an F# async command.
        /// </summary>
        [Serializable]
        internal sealed class SaveDatasetsAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Captured task for the stored-dataset save, passed first to StartSaveDatasets.
            /// </summary>
            public global::System.Threading.Tasks.Task saveStoredDatasetProcessing;
            /// <summary>
            /// Captured task for the dataset save, passed second; swapping the two changes which
            /// one is awaited first.
            /// </summary>
            public global::System.Threading.Tasks.Task saveDatasetProcessing;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SaveDatasetsAsync(global::System.Threading.Tasks.Task saveStoredDatasetProcessing, global::System.Threading.Tasks.Task saveDatasetProcessing) { this.saveStoredDatasetProcessing = saveStoredDatasetProcessing; this.saveDatasetProcessing = saveDatasetProcessing; }
            /// <summary>
            /// StartSaveDatasets builds the work from both tasks and x, and AwaitSavedDatasets
            /// turns it into the returned async of unit.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit x) { return global::Da.DatasetManagement.AwaitSavedDatasets(global::Da.DatasetManagement.StartSaveDatasets(this.saveStoredDatasetProcessing, this.saveDatasetProcessing, x)); }
        }

        /// <summary>
        /// Maps the end of a successful save to a request to close the dialog.
        /// </summary>
        [Serializable]
        internal sealed class ToCloseDialog : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Da.DatasetManagement.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ToCloseDialog() { }
            /// <summary>
            /// Ignores its unit argument and always returns External(CloseDialog).
            /// </summary>
            public override global::Da.DatasetManagement.Msg Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) { return global::Da.DatasetManagement.Msg.NewExternal(global::Da.DatasetManagement.ExternalMsg.CloseDialog); }
            internal static readonly global::Da.DatasetManagement.ToCloseDialog Instance;
            static ToCloseDialog() { Instance = new global::Da.DatasetManagement.ToCloseDialog(); }
        }

        /// <summary>
        /// Turns a save failure into an error message for the outer code.
        /// </summary>
        [Serializable]
        internal sealed class SaveErrorToMsg : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Da.DatasetManagement.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SaveErrorToMsg() { }
            /// <summary>
            /// Same wrapping as LoadErrorToMsg: the exception goes into ExternalMsg.ErrorOccurred.
            /// </summary>
            public override global::Da.DatasetManagement.Msg Invoke(global::System.Exception exn) { return global::Da.DatasetManagement.Msg.NewExternal(global::Da.DatasetManagement.ExternalMsg.NewErrorOccurred(exn)); }
            internal static readonly global::Da.DatasetManagement.SaveErrorToMsg Instance;
            static SaveErrorToMsg() { Instance = new global::Da.DatasetManagement.SaveErrorToMsg(); }
        }

        /// <summary>
        /// Async wrapper around the file picker, yielding an optional array of paths.
        /// </summary>
        [Serializable]
        internal sealed class BrowseForFilesAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<FSharpOption<string[]>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BrowseForFilesAsync() { }
            /// <summary>
            /// browseForFiles runs when Invoke is called, not when the instance is created, so the
            /// shared instance can be reused for each browse.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<FSharpOption<string[]>> Invoke(global::Microsoft.FSharp.Core.Unit x) { return global::Da.DatasetManagement.AwaitBrowsedFiles(global::Da.DatasetManagement.browseForFiles()); }
            internal static readonly global::Da.DatasetManagement.BrowseForFilesAsync Instance;
            static BrowseForFilesAsync() { Instance = new global::Da.DatasetManagement.BrowseForFilesAsync(); }
        }

        /// <summary>
        /// Maps the optional file list into a BrowseForFilesCompleted message.
        /// </summary>
        [Serializable]
        internal sealed class ToBrowseForFilesCompleted : global::Microsoft.FSharp.Core.FSharpFunc<FSharpOption<string[]>, global::Da.DatasetManagement.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ToBrowseForFilesCompleted() { }
            /// <summary>
            /// Passes the option through unchanged, so None and an empty array stay different
            /// values in the message.
            /// </summary>
            public override global::Da.DatasetManagement.Msg Invoke(FSharpOption<string[]> _arg2) { return global::Da.DatasetManagement.Msg.NewBrowseForFilesCompleted(_arg2); }
            internal static readonly global::Da.DatasetManagement.ToBrowseForFilesCompleted Instance;
            static ToBrowseForFilesCompleted() { Instance = new global::Da.DatasetManagement.ToBrowseForFilesCompleted(); }
        }

        /// <summary>
        /// Turns a failure during the file browse into an error message.
        /// </summary>
        [Serializable]
        internal sealed class BrowseForFilesErrorToMsg : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Da.DatasetManagement.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BrowseForFilesErrorToMsg() { }
            /// <summary>
            /// Same ErrorOccurred wrapping as the other error converters.
            /// </summary>
            public override global::Da.DatasetManagement.Msg Invoke(global::System.Exception exn) { return global::Da.DatasetManagement.Msg.NewExternal(global::Da.DatasetManagement.ExternalMsg.NewErrorOccurred(exn)); }
            internal static readonly global::Da.DatasetManagement.BrowseForFilesErrorToMsg Instance;
            static BrowseForFilesErrorToMsg() { Instance = new global::Da.DatasetManagement.BrowseForFilesErrorToMsg(); }
        }

        /// <summary>
        /// Async wrapper around the folder picker, yielding an optional folder path.
        /// </summary>
        [Serializable]
        internal sealed class BrowseForFolderAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<FSharpOption<string>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BrowseForFolderAsync() { }
            /// <summary>
            /// browseForFolder is called on each Invoke, and its result is awaited through
            /// AwaitBrowsedFolder.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<FSharpOption<string>> Invoke(global::Microsoft.FSharp.Core.Unit x) { return global::Da.DatasetManagement.AwaitBrowsedFolder(global::Da.DatasetManagement.browseForFolder()); }
            internal static readonly global::Da.DatasetManagement.BrowseForFolderAsync Instance;
            static BrowseForFolderAsync() { Instance = new global::Da.DatasetManagement.BrowseForFolderAsync(); }
        }

        /// <summary>
        /// Maps the optional folder path into a BrowseForFolderCompleted message.
        /// </summary>
        [Serializable]
        internal sealed class ToBrowseForFolderCompleted : global::Microsoft.FSharp.Core.FSharpFunc<FSharpOption<string>, global::Da.DatasetManagement.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ToBrowseForFolderCompleted() { }
            /// <summary>
            /// Passes the option through unchanged; no check is made on the path.
            /// </summary>
            public override global::Da.DatasetManagement.Msg Invoke(FSharpOption<string> _arg2) { return global::Da.DatasetManagement.Msg.NewBrowseForFolderCompleted(_arg2); }
            internal static readonly global::Da.DatasetManagement.ToBrowseForFolderCompleted Instance;
            static ToBrowseForFolderCompleted() { Instance = new global::Da.DatasetManagement.ToBrowseForFolderCompleted(); }
        }

        /// <summary>
        /// Turns a failure during the folder browse into an error message.
        /// </summary>
        [Serializable]
        internal sealed class BrowseForFolderErrorToMsg : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Da.DatasetManagement.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BrowseForFolderErrorToMsg() { }
            /// <summary>
            /// Same ErrorOccurred wrapping as the other error converters.
            /// </summary>
            public override global::Da.DatasetManagement.Msg Invoke(global::System.Exception exn) { return global::Da.DatasetManagement.Msg.NewExternal(global::Da.DatasetManagement.ExternalMsg.NewErrorOccurred(exn)); }
            internal static readonly global::Da.DatasetManagement.BrowseForFolderErrorToMsg Instance;
            static BrowseForFolderErrorToMsg() { Instance = new global::Da.DatasetManagement.BrowseForFolderErrorToMsg(); }
        }

        /// <summary>
        /// Captures a model and a list of paths so that adding them can run later as an F# async
        /// that returns the updated model.
        /// </summary>
        [Serializable]
        internal sealed class AddFilesAndFoldersAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Da.DatasetManagement.OpenProjectModel>>
        {
            public global::Da.DatasetManagement.OpenProjectModel model;
            /// <summary>
            /// Each entry pairs a path with its PathType; the array is kept as given, with no copy,
            /// and an empty array is still passed on.
            /// </summary>
            public global::System.ValueTuple<string, global::Da.DatasetManagement.PathType>[] paths;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AddFilesAndFoldersAsync(global::Da.DatasetManagement.OpenProjectModel model, global::System.ValueTuple<string, global::Da.DatasetManagement.PathType>[] paths) { this.model = model; this.paths = paths; }
            /// <summary>
            /// addFilesAndFolders takes the paths first and the model second, and
            /// AwaitAddedFilesAndFolders turns its result into the async.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Da.DatasetManagement.OpenProjectModel> Invoke(global::Microsoft.FSharp.Core.Unit x) { return global::Da.DatasetManagement.AwaitAddedFilesAndFolders(global::Da.DatasetManagement.addFilesAndFolders(this.paths, this.model)); }
        }

        /// <summary>
        /// Wraps a model returned by an operation into an OperationCompleted message.
        /// </summary>
        [Serializable]
        internal sealed class ToOperationCompleted : global::Microsoft.FSharp.Core.FSharpFunc<global::Da.DatasetManagement.OpenProjectModel, global::Da.DatasetManagement.Msg>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ToOperationCompleted() { }
            /// <summary>
            /// Always sets saveDatasetFiles to true, so every operation finished through this
            /// converter asks for the dataset files to be saved.
            /// </summary>
            public override global::Da.DatasetManagement.Msg Invoke(global::Da.DatasetManagement.OpenProjectModel m) { return global::Da.DatasetManagement.Msg.NewOperationCompleted(m, true); }
            internal static readonly global::Da.DatasetManagement.ToOperationCompleted Instance;
            static ToOperationCompleted() { Instance = new global::Da.DatasetManagement.ToOperationCompleted(); }
        }

        [Serializable]
        internal sealed partial class AddFilesAndFoldersErrorToMsg : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Da.DatasetManagement.Msg>
        {
            /// <summary>
            /// Constructor for a converter from exception to Msg; like the other converters, it
            /// keeps no state of its own.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AddFilesAndFoldersErrorToMsg() { }
        }
    }
}
