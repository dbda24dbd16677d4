/*
 * Holds the application's top-level state and how it is compared: PaneStates equality over five
 * pane fields, the Model record that bundles the title, pane states, Gantt columns, modal display,
 * optional dataset, a set of view controllers, screen flags and progress state, and the
 * RestorationStep union with its shared singleton cases. Model takes every value through its
 * constructor and exposes each one through a getter-only property. Model equality compares the
 * leading fields itself and hands the rest to the Program helpers modelEqualsAfterDataset and
 * modelEqualsERAfterSlimController, while its hash folds in all twenty-one fields. Model's
 * equality calls PaneStates.Equals for its pane field.
 */
using System;
using Microsoft.FSharp.Linq;
using Da.Shared;
using Microsoft.FSharp.Core;

using System.Collections.Generic;

namespace Da
{
    public static partial class Program
    {
        public sealed partial class PaneStates : global::System.IEquatable<global::Da.Program.PaneStates>, global::System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Comparer-taking overload used by Model.Equals(Model, comp) for its _paneStates
            /// field; it does not pass comp to any of the five field comparisons, so it gives the
            /// same answer as Equals(PaneStates).
            /// </summary>
            public bool Equals(Program.PaneStates obj, global::System.Collections.IEqualityComparer comp)
            {
                // Fields are compared in the order _gantt, _ganttDetails, _timeline,
                // _timelineDetails, _bottom, and && stops at the first mismatch; a null obj gives
                // false because the receiver is not null, so the obj != null test decides.
                return this == null ? obj == null : obj != null && _gantt.Equals(obj._gantt) && _ganttDetails.Equals(obj._ganttDetails) && _timeline.Equals(obj._timeline) && _timelineDetails.Equals(obj._timelineDetails) && _bottom.Equals(obj._bottom);
            }

            /// <summary>
            /// Non-generic structural overload required by IStructuralEquatable.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
            {
                // The as cast turns any object that is not a PaneStates into null, so passing a
                // string, for example, returns false instead of throwing.
                return this.Equals(obj as global::Da.Program.PaneStates, comp);
            }

            /// <summary>
            /// IEquatable overload, called from Model.Equals(Model) when two Models' pane states
            /// are compared.
            /// </summary>
            public bool Equals(global::Da.Program.PaneStates obj)
            {
                return this == null ? obj == null : obj != null && _gantt.Equals(obj._gantt) && _ganttDetails.Equals(obj._ganttDetails) && _timeline.Equals(obj._timeline) && _timelineDetails.Equals(obj._timelineDetails) && _bottom.Equals(obj._bottom);
            }

            /// <summary>
            /// Override of object.Equals, so collections and == on object see the same
            /// field-by-field result as the typed overloads.
            /// </summary>
            public override sealed bool Equals(object obj)
            {
                // A non-PaneStates argument becomes null through the as cast and the typed
                // overload returns false for it.
                return this.Equals(obj as global::Da.Program.PaneStates);
            }
        }

        /// <summary>
        /// Top-level application state, marked for F# as a record type; each value is fixed when
        /// the constructor runs and read back through a getter-only property whose
        /// CompilationMapping index gives its position, from 0 for title to 20 for newVersion.
        /// IEquatable and IStructuralEquatable let F# structural equality and .NET collections
        /// compare two states, with the comparer-taking members used when an IEqualityComparer is
        /// supplied.
        /// </summary>
        [global::System.Serializable]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class Model : global::System.IEquatable<global::Da.Program.Model>, global::System.Collections.IStructuralEquatable
        {
            /// <summary>
            /// Stores each argument in its field without checks: the ganttColumns array and the
            /// controller objects are held by reference, so changes the caller makes to them later
            /// show up in this Model, in its equality and in its hash. The DynamicDependency
            /// attribute keeps Model's public and non-public fields and properties when the app is
            /// trimmed, so reflection over them still works.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.Program.Model))]
            public Model(string title, global::Da.Program.PaneStates paneStates, global::Da.Shared.GanttColumn[] ganttColumns, global::Da.Program.ModalDisplay modalDisplay, FSharpValueOption<global::Da.Annotations.DatasetModel<Gantt.GanttViewState>> dataset, global::Da.Views.GanttController ganttController, global::Da.Views.SelectedActivityDetailsController ganttSelectedActivityDetailsController, global::Da.Views.SelectedWbsNodeDetailsController ganttSelectedWbsNodeDetailsController, global::Controls.SuperGridBoxController ganttPredecessorsController, global::Controls.SuperGridBoxController ganttSuccessorsController, global::Da.Views.GanttSlimController ganttSlimController, global::Da.Views.ScheduleDetailsController ganttScheduleDetailsController, global::Controls.SuperListBoxController timelineListBox, global::Controls.SuperListBoxController reportTableOfContentsListBox, global::Da.Shared.Screen screen, bool isNetworkScreenEnabled, FSharpValueOption<global::Da.DatasetManagement.OpenProjectModel> openProjectModel, bool isShuttingDown, global::Da.Helpers.CancellationSessionManager cancellationSessionManager, global::Da.Program.CalculationProgressVM calculationProgressVM, global::Microsoft.FSharp.Core.FSharpValueOption<string> newVersion)
            {
                this._title = title;
                this._paneStates = paneStates;
                // The array reference is kept as given; no copy is made here.
                this._ganttColumns = ganttColumns;
                this._modalDisplay = modalDisplay;
                // A struct option; ValueNone is stored as a valid value and later compared and
                // hashed like any other.
                this._dataset = dataset;
                this._ganttController = ganttController;
                this._ganttSelectedActivityDetailsController = ganttSelectedActivityDetailsController;
                this._ganttSelectedWbsNodeDetailsController = ganttSelectedWbsNodeDetailsController;
                this._ganttPredecessorsController = ganttPredecessorsController;
                this._ganttSuccessorsController = ganttSuccessorsController;
                this._ganttSlimController = ganttSlimController;
                this._ganttScheduleDetailsController = ganttScheduleDetailsController;
                this._timelineListBox = timelineListBox;
                this._reportTableOfContentsListBox = reportTableOfContentsListBox;
                this._screen = screen;
                this._isNetworkScreenEnabled = isNetworkScreenEnabled;
                this._openProjectModel = openProjectModel;
                this._isShuttingDown = isShuttingDown;
                this._cancellationSessionManager = cancellationSessionManager;
                this._calculationProgressVM = calculationProgressVM;
                this._newVersion = newVersion;
            }

            /// <summary>
            /// Title is compared ordinally with String.Equals and hashed with string.GetHashCode,
            /// where null counts as 0.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public string title
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._title;
                }
            }

            /// <summary>
            /// Compared through PaneStates.Equals in both equality overloads of Model.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public global::Da.Program.PaneStates paneStates
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._paneStates;
                }
            }

            /// <summary>
            /// Returns the stored array itself, so callers can change its elements in place;
            /// equality and hashing go through the F# generic functions, which look at the array
            /// contents rather than its reference.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public global::Da.Shared.GanttColumn[] ganttColumns
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._ganttColumns;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            public global::Da.Program.ModalDisplay modalDisplay
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._modalDisplay;
                }
            }

            /// <summary>
            /// ValueNone and ValueSome are both valid here; the comparer overload compares the
            /// option by boxing it, the plain overload uses GenericEqualityERIntrinsic.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
            public FSharpValueOption<global::Da.Annotations.DatasetModel<Gantt.GanttViewState>> dataset
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._dataset;
                }
            }

            /// <summary>
            /// Compared and hashed through F# generic equality, so the outcome depends on how
            /// GanttController defines its own equality and hash.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
            public global::Da.Views.GanttController ganttController
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._ganttController;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
            public global::Da.Views.SelectedActivityDetailsController ganttSelectedActivityDetailsController
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._ganttSelectedActivityDetailsController;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
            public global::Da.Views.SelectedWbsNodeDetailsController ganttSelectedWbsNodeDetailsController
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._ganttSelectedWbsNodeDetailsController;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
            public global::Controls.SuperGridBoxController ganttPredecessorsController
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._ganttPredecessorsController;
                }
            }

            /// <summary>
            /// Shares its type with ganttPredecessorsController, so the constructor cannot tell the
            /// two apart if they are passed in swapped order.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
            public global::Controls.SuperGridBoxController ganttSuccessorsController
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._ganttSuccessorsController;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 10)]
            public global::Da.Views.GanttSlimController ganttSlimController
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._ganttSlimController;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 11)]
            public global::Da.Views.ScheduleDetailsController ganttScheduleDetailsController
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._ganttScheduleDetailsController;
                }
            }

            /// <summary>
            /// Shares its type with reportTableOfContentsListBox; the constructor order alone keeps
            /// the two apart.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 12)]
            public global::Controls.SuperListBoxController timelineListBox
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._timelineListBox;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 13)]
            public global::Controls.SuperListBoxController reportTableOfContentsListBox
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._reportTableOfContentsListBox;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 14)]
            public global::Da.Shared.Screen screen
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._screen;
                }
            }

            /// <summary>
            /// Contributes 1 or 0 to the hash.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 15)]
            public bool isNetworkScreenEnabled
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._isNetworkScreenEnabled;
                }
            }

            /// <summary>
            /// Struct option compared and hashed through its own comparer-aware members.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 16)]
            public FSharpValueOption<global::Da.DatasetManagement.OpenProjectModel> openProjectModel
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._openProjectModel;
                }
            }

            /// <summary>
            /// Contributes 1 or 0 to the hash, like isNetworkScreenEnabled.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 17)]
            public bool isShuttingDown
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._isShuttingDown;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 18)]
            public global::Da.Helpers.CancellationSessionManager cancellationSessionManager
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._cancellationSessionManager;
                }
            }

            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 19)]
            public global::Da.Program.CalculationProgressVM calculationProgressVM
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._calculationProgressVM;
                }
            }

            /// <summary>
            /// Struct option of string; it is the first value folded into the hash.
            /// </summary>
            [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 20)]
            public global::Microsoft.FSharp.Core.FSharpValueOption<string> newVersion
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return this._newVersion;
                }
            }

            /// <summary>
            /// Builds an F# printf format "%+A" typed from Model to string and applies it to this
            /// record, giving the structured F# layout of every field; output size grows with
            /// nested values such as the dataset and the column array.
            /// </summary>
            public override string ToString()
            {
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.Model, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Da.Program.Model, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Da.Program.Model>("%+A")).Invoke(this);
            }

            /// <summary>
            /// Folds all twenty-one fields into one int, starting with newVersion and ending with
            /// title, each step feeding the running value through Combine. Reference fields use the
            /// comparer-aware F# generic hash, option and union fields their own GetHashCode(comp),
            /// booleans 1 or 0, and a null title 0. A field added to the record has to be added
            /// here and to both equality paths, or equal Models could hash differently.
            /// </summary>
            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                if (this == null)
                {
                    return 0;
                }

                // Mixes one field hash into the running seed: seed shifted left 6 plus seed
                // shifted right 2 (sign-keeping), plus the value, plus -1640531527, wrapping on
                // overflow in the default unchecked context. Example: seed 0 and value 5 give
                // -1640531527 + 5 = -1640531522; seed 4 and value 0 give 256 + 1 = 257, then
                // -1640531527 + 257 = -1640531270.
                int Combine(int seed, int value) => -1640531527 + (value + ((seed << 6) + (seed >> 2)));

                // Starting from 0, the first step yields just the constant plus newVersion's hash,
                // as in the first example above.
                int result = 0;
                // Order matters: feeding the same field hashes in another order generally gives a
                // different result, so reordering these lines changes every Model's hash.
                result = Combine(result, _newVersion.GetHashCode(comp));
                result = Combine(result, global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Da.Program.CalculationProgressVM>(comp, _calculationProgressVM));
                result = Combine(result, global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Da.Helpers.CancellationSessionManager>(comp, _cancellationSessionManager));
                // Booleans become 1 or 0 before mixing.
                result = Combine(result, _isShuttingDown ? 1 : 0);
                result = Combine(result, _openProjectModel.GetHashCode(comp));
                result = Combine(result, _isNetworkScreenEnabled ? 1 : 0);
                // Screen supplies its own comparer-aware hash.
                result = Combine(result, _screen.GetHashCode(comp));
                result = Combine(result, global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Controls.SuperListBoxController>(comp, _reportTableOfContentsListBox));
                result = Combine(result, global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Controls.SuperListBoxController>(comp, _timelineListBox));
                result = Combine(result, global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Da.Views.ScheduleDetailsController>(comp, _ganttScheduleDetailsController));
                result = Combine(result, global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Da.Views.GanttSlimController>(comp, _ganttSlimController));
                // Successors are hashed before predecessors here, the reverse of their field
                // order.
                result = Combine(result, global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Controls.SuperGridBoxController>(comp, _ganttSuccessorsController));
                result = Combine(result, global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Controls.SuperGridBoxController>(comp, _ganttPredecessorsController));
                result = Combine(result, global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Da.Views.SelectedWbsNodeDetailsController>(comp, _ganttSelectedWbsNodeDetailsController));
                result = Combine(result, global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Da.Views.SelectedActivityDetailsController>(comp, _ganttSelectedActivityDetailsController));
                result = Combine(result, global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Da.Views.GanttController>(comp, _ganttController));
                // The dataset option hashes through its own GetHashCode(comp), ValueNone included.
                result = Combine(result, _dataset.GetHashCode(comp));
                result = Combine(result, _modalDisplay.GetHashCode(comp));
                // The column array is hashed by content through the F# generic hash with the
                // comparer.
                result = Combine(result, global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Da.Shared.GanttColumn[]>(comp, _ganttColumns));
                result = Combine(result, _paneStates.GetHashCode(comp));
                // Title ignores comp and uses string.GetHashCode, with null mapped to 0.
                result = Combine(result, _title == null ? 0 : _title.GetHashCode());
                return result;
            }

            /// <summary>
            /// Passes F#'s GenericEqualityComparer so the parameterless hash agrees with the
            /// comparer-based one that F# structural equality uses.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Checks title ordinally, then pane states, the Gantt column arrays through comp,
            /// modal display and the dataset option, stopping at the first mismatch; only when all
            /// of these match does Program.modelEqualsAfterDataset decide the result, given both
            /// Models, comp and null.
            /// </summary>
            public bool Equals(global::Da.Program.Model obj, global::System.Collections.IEqualityComparer comp)
            {
                // _dataset is cast to object because the comparer overload of the struct option
                // takes an object argument.
                return this == null ? obj == null : obj != null && global::System.String.Equals(_title, obj._title) && _paneStates.Equals(obj._paneStates, comp) && ((global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Da.Shared.GanttColumn[]>(comp, _ganttColumns, obj._ganttColumns))) && _modalDisplay.Equals(obj._modalDisplay, comp) && _dataset.Equals((object)obj._dataset, comp) && global::Da.Program.modelEqualsAfterDataset(this, obj, comp, null);
            }

            /// <summary>
            /// Non-generic structural overload; any argument that is not a Model becomes null
            /// through the as cast and gives false.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
            {
                return this.Equals(obj as global::Da.Program.Model, comp);
            }

            /// <summary>
            /// Same leading order as the comparer overload, but this path goes on through the
            /// controllers up to ganttSlimController with GenericEqualityERIntrinsic before
            /// Program.modelEqualsERAfterSlimController decides the rest. The two overloads split
            /// the fields at different points, so a new field must be covered in both paths as well
            /// as in GetHashCode.
            /// </summary>
            public bool Equals(global::Da.Program.Model obj)
            {
                return this == null ? obj == null : obj != null && global::System.String.Equals(_title, obj._title) && _paneStates.Equals(obj._paneStates) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Da.Shared.GanttColumn[]>(_ganttColumns, obj._ganttColumns)) && _modalDisplay.Equals(obj._modalDisplay) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpValueOption<global::Da.Annotations.DatasetModel<Gantt.GanttViewState>>>(_dataset, obj._dataset)) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Da.Views.GanttController>(_ganttController, obj._ganttController)) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Da.Views.SelectedActivityDetailsController>(_ganttSelectedActivityDetailsController, obj._ganttSelectedActivityDetailsController)) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Da.Views.SelectedWbsNodeDetailsController>(_ganttSelectedWbsNodeDetailsController, obj._ganttSelectedWbsNodeDetailsController)) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Controls.SuperGridBoxController>(_ganttPredecessorsController, obj._ganttPredecessorsController)) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Controls.SuperGridBoxController>(_ganttSuccessorsController, obj._ganttSuccessorsController)) && (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Da.Views.GanttSlimController>(_ganttSlimController, obj._ganttSlimController)) && global::Da.Program.modelEqualsERAfterSlimController(this, obj, null);
            }

            /// <summary>
            /// Override of object.Equals; a Model compared with a PaneStates or any other type
            /// gives false through the as cast.
            /// </summary>
            public override sealed bool Equals(object obj)
            {
                return this.Equals(obj as global::Da.Program.Model);
            }

            /// <summary>
            /// Backing fields are hidden from the debugger so only the matching properties appear
            /// when a Model is inspected.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string _title;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.Program.PaneStates _paneStates;

            /// <summary>
            /// Holds the caller's array reference, not a copy.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.Shared.GanttColumn[] _ganttColumns;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.Program.ModalDisplay _modalDisplay;

            /// <summary>
            /// Struct option stored inline in the Model.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpValueOption<global::Da.Annotations.DatasetModel<Gantt.GanttViewState>> _dataset;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.Views.GanttController _ganttController;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.Views.SelectedActivityDetailsController _ganttSelectedActivityDetailsController;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.Views.SelectedWbsNodeDetailsController _ganttSelectedWbsNodeDetailsController;

            /// <summary>
            /// Predecessors and successors hold the same controller type and differ only by field.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Controls.SuperGridBoxController _ganttPredecessorsController;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Controls.SuperGridBoxController _ganttSuccessorsController;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.Views.GanttSlimController _ganttSlimController;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.Views.ScheduleDetailsController _ganttScheduleDetailsController;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Controls.SuperListBoxController _timelineListBox;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Controls.SuperListBoxController _reportTableOfContentsListBox;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.Shared.Screen _screen;

            /// <summary>
            /// Flag read back through isNetworkScreenEnabled and hashed as 1 or 0.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool _isNetworkScreenEnabled;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpValueOption<global::Da.DatasetManagement.OpenProjectModel> _openProjectModel;

            /// <summary>
            /// Flag read back through isShuttingDown and hashed as 1 or 0.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal bool _isShuttingDown;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.Helpers.CancellationSessionManager _cancellationSessionManager;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal global::Da.Program.CalculationProgressVM _calculationProgressVM;

            /// <summary>
            /// First field folded into the hash, last one in constructor order.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal FSharpValueOption<string> _newVersion;
        }

        [global::System.Serializable]
        [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        public partial class RestorationStep : global::System.IEquatable<global::Da.Program.RestorationStep>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Da.Program.RestorationStep>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Union whose cases are told apart by an integer tag; this constructor only stores the
            /// tag, and the cases shown without data are kept as shared static instances below, so
            /// NoRestoration is always the one object built with tag 0. The DynamicDependency
            /// attribute keeps the type's fields, nested types and properties when the app is
            /// trimmed.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Da.Program.RestorationStep))]
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RestorationStep(int _tag)
            {
                // _tag is readonly, so a case never changes after it is built.
                this._tag = _tag;
            }

            /// <summary>
            /// Returns the cached instance, so every request for this case gets the same object and
            /// no allocation happens.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public static global::Da.Program.RestorationStep NoRestoration
            {
                // Marks this getter as union case index 0 for F# reflection.
                [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    return global::Da.Program.RestorationStep._unique_NoRestoration;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool IsNoRestoration
            {
                [global::System.Diagnostics.DebuggerNonUserCode]
                get
                {
                    // Compares Tag with 0, the tag given to _unique_NoRestoration; the other
                    // singletons carry 3 and 4, so they test false.
                    return this.Tag == 0;
                }
            }

            /// <summary>
            /// Case number set once by the constructor.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly int _tag;

            /// <summary>
            /// Built once in the static initializer with tag 0 and returned by NoRestoration.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static readonly global::Da.Program.RestorationStep _unique_NoRestoration = new global::Da.Program.RestorationStep(0);

            /// <summary>
            /// Singleton with tag 3; tags 1 and 2 have no singleton among these fields.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static readonly global::Da.Program.RestorationStep _unique_RestoreNearCriticalMax = new global::Da.Program.RestorationStep(3);

            /// <summary>
            /// Singleton with tag 4.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            internal static readonly global::Da.Program.RestorationStep _unique_RestoreAnalysisSettings = new global::Da.Program.RestorationStep(4);
        }


    }
}
