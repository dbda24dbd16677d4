// Stand-in for the Elmish.WPF package (not served by any registry): the view model that WPF binds by name. Each
// binding is read through its getter on the current model; when the model changes, the bindings whose value changed
// raise PropertyChanged, commands raise CanExecuteChanged, and sub-models update their own view models.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Dynamic;
using System.Windows;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Elmish.WPF
{
    /// One binding of a view model: its current value, what setting it does, and how it follows a new model.
    internal interface IVmBinding<TModel>
    {
        object Value { get; }
        bool TrySet(object value);
        /// Takes the new model; true when the value changed (the view model then raises PropertyChanged).
        bool Update(TModel model);
    }

    internal sealed class ViewModel<TModel, TMsg> : DynamicObject, INotifyPropertyChanged
    {
        readonly Dictionary<string, IVmBinding<TModel>> bindings = new Dictionary<string, IVmBinding<TModel>>();

        internal TModel Model { get; private set; }
        internal FSharpFunc<TMsg, Unit> Dispatch { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        internal ViewModel(TModel model, FSharpFunc<TMsg, Unit> dispatch, FSharpList<Binding<TModel, TMsg>> bindingList)
        {
            Model = model;
            Dispatch = dispatch;
            foreach (var binding in bindingList)
            {
                if (!bindings.ContainsKey(binding.Name)) // as Elmish.WPF: the first binding of a name wins
                    bindings.Add(binding.Name, binding.Create(this));
            }
        }

        internal void UpdateModel(TModel model)
        {
            Model = model;
            foreach (var pair in bindings)
            {
                if (pair.Value.Update(model))
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(pair.Key));
            }
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            if (bindings.TryGetValue(binder.Name, out var binding))
            {
                result = binding.Value;
                return true;
            }
            result = null;
            return false;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value) =>
            bindings.TryGetValue(binder.Name, out var binding) && binding.TrySet(value);

        public override IEnumerable<string> GetDynamicMemberNames() => bindings.Keys;
    }

    /// oneWay / twoWay (and their Opt forms): the value the getter reads; a two-way setter dispatches its Msg.
    internal sealed class ValueBinding<TModel> : IVmBinding<TModel>
    {
        readonly Func<TModel, object> get;
        readonly Action<object> set;
        object value;

        internal ValueBinding(TModel model, Func<TModel, object> get, Action<object> set)
        {
            this.get = get;
            this.set = set;
            value = get(model);
        }

        public object Value => value;

        public bool TrySet(object newValue)
        {
            if (set == null) return false;
            set(newValue);
            return true;
        }

        public bool Update(TModel model)
        {
            var newValue = get(model);
            if (Equals(newValue, value)) return false;
            value = newValue;
            return true;
        }
    }

    internal sealed class Command : ICommand
    {
        readonly Action<object> execute;
        readonly Func<object, bool> canExecute;
        readonly bool uiBound;
        EventHandler canExecuteChanged;

        internal Command(Action<object> execute, Func<object, bool> canExecute, bool uiBound)
        {
            this.execute = execute;
            this.canExecute = canExecute;
            this.uiBound = uiBound;
        }

        public event EventHandler CanExecuteChanged
        {
            add { canExecuteChanged += value; if (uiBound) CommandManager.RequerySuggested += value; }
            remove { canExecuteChanged -= value; if (uiBound) CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);
        public void Execute(object parameter) => execute(parameter);
        internal void RaiseCanExecuteChanged() => canExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    /// cmd, cmdIf, cmdParam, cmdParamIf: an ICommand whose Execute dispatches the Msg; CanExecute from the If forms.
    internal sealed class CommandBinding<TModel> : IVmBinding<TModel>
    {
        readonly Command command;
        readonly bool hasCanExecute;

        internal CommandBinding(Action<object> execute, Func<object, bool> canExecute, bool uiBound)
        {
            command = new Command(execute, canExecute, uiBound);
            hasCanExecute = canExecute != null;
        }

        public object Value => command;
        public bool TrySet(object value) => false;

        public bool Update(TModel model)
        {
            if (hasCanExecute) command.RaiseCanExecuteChanged();
            return false;
        }
    }

    /// subModel and subModelOpt: a nested view model over (model, sub-model); null while the sub-model is absent.
    internal sealed class SubModelBinding<TModel, TSubModel, TMsg> : IVmBinding<TModel>
    {
        readonly Func<TModel, FSharpValueOption<TSubModel>> getSubModel;
        readonly FSharpFunc<Unit, FSharpList<Binding<Tuple<TModel, TSubModel>, TMsg>>> bindings;
        readonly FSharpFunc<TMsg, Unit> dispatch;
        readonly bool sticky;
        ViewModel<Tuple<TModel, TSubModel>, TMsg> child;

        internal SubModelBinding(TModel model, Func<TModel, FSharpValueOption<TSubModel>> getSubModel,
            FSharpFunc<Unit, FSharpList<Binding<Tuple<TModel, TSubModel>, TMsg>>> bindings, FSharpFunc<TMsg, Unit> dispatch, bool sticky)
        {
            this.getSubModel = getSubModel;
            this.bindings = bindings;
            this.dispatch = dispatch;
            this.sticky = sticky;
            Update(model);
        }

        public object Value => child;
        public bool TrySet(object value) => false;

        public bool Update(TModel model)
        {
            var sub = getSubModel(model);
            if (sub.IsNone)
            {
                if (child == null || sticky) return false;
                child = null;
                return true;
            }
            var bindingModel = Tuple.Create(model, sub.Value);
            if (child != null)
            {
                child.UpdateModel(bindingModel);
                return false;
            }
            child = new ViewModel<Tuple<TModel, TSubModel>, TMsg>(bindingModel, dispatch, bindings.Invoke(null));
            return true;
        }
    }

    /// subModelSeq: an ObservableCollection of view models kept by id; a new model updates, adds, moves and removes them.
    internal sealed class SubModelSeqBinding<TModel, TBindingModel, TId, TSubMsg> : IVmBinding<TModel>
    {
        readonly Func<TModel, IEnumerable<TBindingModel>> getBindingModels;
        readonly Func<TBindingModel, TId> getId;
        readonly Func<TId, FSharpFunc<TSubMsg, Unit>> dispatchOf;
        readonly FSharpFunc<Unit, FSharpList<Binding<TBindingModel, TSubMsg>>> bindings;
        readonly ObservableCollection<ViewModel<TBindingModel, TSubMsg>> items = new ObservableCollection<ViewModel<TBindingModel, TSubMsg>>();
        Dictionary<TId, ViewModel<TBindingModel, TSubMsg>> byId = new Dictionary<TId, ViewModel<TBindingModel, TSubMsg>>();

        internal SubModelSeqBinding(TModel model, Func<TModel, IEnumerable<TBindingModel>> getBindingModels, Func<TBindingModel, TId> getId,
            Func<TId, FSharpFunc<TSubMsg, Unit>> dispatchOf, FSharpFunc<Unit, FSharpList<Binding<TBindingModel, TSubMsg>>> bindings)
        {
            this.getBindingModels = getBindingModels;
            this.getId = getId;
            this.dispatchOf = dispatchOf;
            this.bindings = bindings;
            Update(model);
        }

        public object Value => items;
        public bool TrySet(object value) => false;

        public bool Update(TModel model)
        {
            var target = new List<ViewModel<TBindingModel, TSubMsg>>();
            var newById = new Dictionary<TId, ViewModel<TBindingModel, TSubMsg>>();
            foreach (var bindingModel in getBindingModels(model))
            {
                var id = getId(bindingModel);
                if (newById.TryGetValue(id, out var vm) || byId.TryGetValue(id, out vm))
                    vm.UpdateModel(bindingModel);
                else
                    vm = new ViewModel<TBindingModel, TSubMsg>(bindingModel, dispatchOf(id), bindings.Invoke(null));
                newById[id] = vm;
                target.Add(vm);
            }
            byId = newById;
            for (int i = 0; i < target.Count; i++)
            {
                if (i < items.Count && ReferenceEquals(items[i], target[i])) continue;
                int j = -1;
                for (int k = i + 1; k < items.Count; k++)
                    if (ReferenceEquals(items[k], target[i])) { j = k; break; }
                if (j >= 0) items.Move(j, i);
                else items.Insert(i, target[i]);
            }
            while (items.Count > target.Count) items.RemoveAt(items.Count - 1);
            return false;
        }
    }

    /// subModelWin: the window its factory makes, opened, hidden or closed as the WindowState the getter returns says,
    /// with the sub-model's view model as its DataContext. A close by the user is cancelled and dispatches onCloseRequested.
    internal sealed class SubModelWinBinding<TModel, TSubModel, TSubMsg> : IVmBinding<TModel>
    {
        readonly Func<TModel, WindowState<TSubModel>> getState;
        readonly FSharpFunc<Unit, FSharpList<Binding<Tuple<TModel, TSubModel>, TSubMsg>>> bindings;
        readonly Func<Window> getWindow;
        readonly FSharpFunc<TSubMsg, Unit> subDispatch;
        readonly Action onCloseRequested;
        readonly bool isModal;
        ViewModel<Tuple<TModel, TSubModel>, TSubMsg> child;
        Window window;
        bool shown, closingByModel;

        internal SubModelWinBinding(TModel model, Func<TModel, WindowState<TSubModel>> getState,
            FSharpFunc<Unit, FSharpList<Binding<Tuple<TModel, TSubModel>, TSubMsg>>> bindings, Func<Window> getWindow,
            FSharpFunc<TSubMsg, Unit> subDispatch, Action onCloseRequested, bool isModal)
        {
            this.getState = getState;
            this.bindings = bindings;
            this.getWindow = getWindow;
            this.subDispatch = subDispatch;
            this.onCloseRequested = onCloseRequested;
            this.isModal = isModal;
            Update(model);
        }

        public object Value => child;
        public bool TrySet(object value) => false;

        public bool Update(TModel model)
        {
            var state = getState(model);
            if (state.Tag == WindowState<TSubModel>.Tags.Closed)
            {
                if (window == null) return false;
                closingByModel = true;
                window.Close();
                window = null;
                child = null;
                shown = closingByModel = false;
                return true;
            }
            var bindingModel = Tuple.Create(model, state.item);
            bool changed = child == null;
            if (child == null)
                child = new ViewModel<Tuple<TModel, TSubModel>, TSubMsg>(bindingModel, subDispatch, bindings.Invoke(null));
            else
                child.UpdateModel(bindingModel);
            if (window == null)
            {
                window = getWindow();
                window.DataContext = child;
                window.Closing += OnClosing;
            }
            bool visible = state.Tag == WindowState<TSubModel>.Tags.Visible;
            if (visible && !shown)
            {
                shown = true;
                var w = window;
                if (isModal) w.Dispatcher.InvokeAsync(() => { if (ReferenceEquals(w, window) && shown && !w.IsVisible) w.ShowDialog(); });
                else w.Show();
            }
            else if (!visible && shown)
            {
                shown = false;
                window.Hide();
            }
            return changed;
        }

        void OnClosing(object sender, CancelEventArgs e)
        {
            if (closingByModel) return;
            e.Cancel = true;
            // Dispatched after the event: the update it runs may close this window, which WPF refuses while it is closing.
            if (onCloseRequested != null) ((Window)sender).Dispatcher.InvokeAsync(onCloseRequested);
        }
    }
}
