// Stand-in for the Elmish.WPF package (not served by any registry): the Binding type and the Binding functions the
// code calls, with their decompiled shapes: F# closures in, a curried FSharpFunc<string, Binding> out (the binding's
// name is the last argument, given by `.Invoke("Name")`), optional arguments as FSharpOption (null = None).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Elmish.WPF
{
    /// A named binding of the view model to a model of type TModel that dispatches TMsg.
    public sealed class Binding<TModel, TMsg>
    {
        public string Name { get; }
        internal readonly Func<ViewModel<TModel, TMsg>, IVmBinding<TModel>> Create;

        internal Binding(string name, Func<ViewModel<TModel, TMsg>, IVmBinding<TModel>> create)
        {
            Name = name;
            Create = create;
        }
    }

    public static class Binding
    {
        static FSharpFunc<string, Binding<TModel, TMsg>> named<TModel, TMsg>(Func<ViewModel<TModel, TMsg>, IVmBinding<TModel>> create) =>
            FuncConvert.FromFunc<string, Binding<TModel, TMsg>>(name => new Binding<TModel, TMsg>(name, create));

        static FSharpFunc<TMsg, Unit> dispatchOf<TModel, TMsg>(ViewModel<TModel, TMsg> vm,
            FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch) =>
            wrapDispatch == null ? vm.Dispatch : wrapDispatch.Value.Invoke(vm.Dispatch);

        static object ofOption<T>(FSharpOption<T> value) => value == null ? null : (object)value.Value;
        static object ofVOption<T>(FSharpValueOption<T> value) => value.IsSome ? (object)value.Value : null;

        // ---- one-way and two-way values

        public static FSharpFunc<string, Binding<TModel, TMsg>> oneWay<TModel, TProp, TMsg>(FSharpFunc<TModel, TProp> get) =>
            named<TModel, TMsg>(vm => new ValueBinding<TModel>(vm.Model, m => get.Invoke(m), null));

        public static FSharpFunc<string, Binding<TModel, TMsg>> oneWayOpt<TModel, TProp, TMsg>(FSharpFunc<TModel, FSharpOption<TProp>> get) =>
            named<TModel, TMsg>(vm => new ValueBinding<TModel>(vm.Model, m => ofOption(get.Invoke(m)), null));

        public static FSharpFunc<string, Binding<TModel, TMsg>> oneWayOpt<TModel, TProp, TMsg>(FSharpFunc<TModel, FSharpValueOption<TProp>> get) =>
            named<TModel, TMsg>(vm => new ValueBinding<TModel>(vm.Model, m => ofVOption(get.Invoke(m)), null));

        public static FSharpFunc<string, Binding<TModel, TMsg>> twoWay<TModel, TProp, TMsg>(FSharpFunc<TModel, TProp> get,
            FSharpFunc<TProp, FSharpFunc<TModel, TMsg>> set, FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch) =>
            named<TModel, TMsg>(vm =>
            {
                var dispatch = dispatchOf(vm, wrapDispatch);
                return new ValueBinding<TModel>(vm.Model, m => get.Invoke(m),
                    v => dispatch.Invoke(FSharpFunc<TProp, TModel>.InvokeFast(set, (TProp)v, vm.Model)));
            });

        public static FSharpFunc<string, Binding<TModel, TMsg>> twoWayOpt<TModel, TProp, TMsg>(FSharpFunc<TModel, FSharpOption<TProp>> get,
            FSharpFunc<FSharpOption<TProp>, FSharpFunc<TModel, TMsg>> set, FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch) =>
            named<TModel, TMsg>(vm =>
            {
                var dispatch = dispatchOf(vm, wrapDispatch);
                return new ValueBinding<TModel>(vm.Model, m => ofOption(get.Invoke(m)),
                    v => dispatch.Invoke(FSharpFunc<FSharpOption<TProp>, TModel>.InvokeFast(set, v == null ? null : FSharpOption<TProp>.Some((TProp)v), vm.Model)));
            });

        public static FSharpFunc<string, Binding<TModel, TMsg>> twoWayOpt<TModel, TProp, TMsg>(FSharpFunc<TModel, FSharpValueOption<TProp>> get,
            FSharpFunc<FSharpValueOption<TProp>, FSharpFunc<TModel, TMsg>> set, FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch) =>
            named<TModel, TMsg>(vm =>
            {
                var dispatch = dispatchOf(vm, wrapDispatch);
                return new ValueBinding<TModel>(vm.Model, m => ofVOption(get.Invoke(m)),
                    v => dispatch.Invoke(FSharpFunc<FSharpValueOption<TProp>, TModel>.InvokeFast(set,
                        v == null ? FSharpValueOption<TProp>.ValueNone : FSharpValueOption<TProp>.NewValueSome((TProp)v), vm.Model)));
            });

        // ---- commands

        static FSharpFunc<string, Binding<TModel, TMsg>> command<TModel, TMsg>(
            Func<object, TModel, FSharpValueOption<TMsg>> tryExec, Func<object, TModel, bool> canExec, bool uiBound,
            FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch) =>
            named<TModel, TMsg>(vm =>
            {
                var dispatch = dispatchOf(vm, wrapDispatch);
                return new CommandBinding<TModel>(
                    p => { var msg = tryExec(p, vm.Model); if (msg.IsSome) dispatch.Invoke(msg.Value); },
                    canExec == null ? null : p => canExec(p, vm.Model),
                    uiBound);
            });

        public static FSharpFunc<string, Binding<TModel, TMsg>> cmd<TModel, TMsg>(FSharpFunc<TModel, TMsg> exec,
            FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch) =>
            command<TModel, TMsg>((p, m) => FSharpValueOption<TMsg>.NewValueSome(exec.Invoke(m)), null, false, wrapDispatch);

        public static FSharpFunc<string, Binding<TModel, TMsg>> cmdIf<TModel, TMsg>(FSharpFunc<TModel, TMsg> exec, FSharpFunc<TModel, bool> canExec,
            FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch) =>
            command<TModel, TMsg>(
                (p, m) => canExec.Invoke(m) ? FSharpValueOption<TMsg>.NewValueSome(exec.Invoke(m)) : FSharpValueOption<TMsg>.ValueNone,
                (p, m) => canExec.Invoke(m), false, wrapDispatch);

        /// The command can execute when exec gives ValueSome.
        public static FSharpFunc<string, Binding<TModel, TMsg>> cmdIf<TModel, TMsg>(FSharpFunc<TModel, FSharpValueOption<TMsg>> exec,
            FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch) =>
            command<TModel, TMsg>((p, m) => exec.Invoke(m), (p, m) => exec.Invoke(m).IsSome, false, wrapDispatch);

        public static FSharpFunc<string, Binding<TModel, TMsg>> cmdParam<TModel, TMsg>(FSharpFunc<object, FSharpFunc<TModel, TMsg>> exec,
            FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch) =>
            command<TModel, TMsg>((p, m) => FSharpValueOption<TMsg>.NewValueSome(FSharpFunc<object, TModel>.InvokeFast(exec, p, m)), null, false, wrapDispatch);

        /// The command can execute with a parameter when exec gives ValueSome for it; with uiBoundCmdParam = Some true,
        /// WPF also asks again whenever its CommandManager suggests (the parameter comes from the UI).
        public static FSharpFunc<string, Binding<TModel, TMsg>> cmdParamIf<TModel, TMsg>(FSharpFunc<object, FSharpFunc<TModel, FSharpValueOption<TMsg>>> exec,
            FSharpOption<bool> uiBoundCmdParam, FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch) =>
            command<TModel, TMsg>((p, m) => FSharpFunc<object, TModel>.InvokeFast(exec, p, m),
                (p, m) => FSharpFunc<object, TModel>.InvokeFast(exec, p, m).IsSome,
                uiBoundCmdParam != null && uiBoundCmdParam.Value, wrapDispatch);

        // ---- sub-models

        public static FSharpFunc<string, Binding<TModel, TMsg>> subModel<TModel, TSubModel, TMsg>(FSharpFunc<TModel, TSubModel> getSubModel,
            FSharpFunc<Unit, FSharpList<Binding<Tuple<TModel, TSubModel>, TMsg>>> bindings) =>
            named<TModel, TMsg>(vm => new SubModelBinding<TModel, TSubModel, TMsg>(vm.Model,
                m => FSharpValueOption<TSubModel>.NewValueSome(getSubModel.Invoke(m)), bindings, vm.Dispatch, false));

        /// The view model is null while the sub-model is ValueNone (with sticky = Some true it keeps the last one).
        public static FSharpFunc<string, Binding<TModel, TMsg>> subModelOpt<TModel, TSubModel, TMsg>(FSharpFunc<TModel, FSharpValueOption<TSubModel>> getSubModel,
            FSharpFunc<Unit, FSharpList<Binding<Tuple<TModel, TSubModel>, TMsg>>> bindings, FSharpOption<bool> sticky) =>
            named<TModel, TMsg>(vm => new SubModelBinding<TModel, TSubModel, TMsg>(vm.Model, m => getSubModel.Invoke(m), bindings, vm.Dispatch,
                sticky != null && sticky.Value));

        /// A collection of view models over (model, sub-model), one per id; they dispatch the parent's Msg.
        public static FSharpFunc<string, Binding<TModel, TMsg>> subModelSeq<TModel, TSubModels, TSubModel, TId, TMsg>(
            FSharpFunc<TModel, TSubModels> getSubModels, FSharpFunc<TSubModel, TId> getId,
            FSharpFunc<Unit, FSharpList<Binding<Tuple<TModel, TSubModel>, TMsg>>> bindings)
            where TSubModels : IEnumerable<TSubModel> =>
            named<TModel, TMsg>(vm => new SubModelSeqBinding<TModel, Tuple<TModel, TSubModel>, TId, TMsg>(vm.Model,
                m => pairs(m, getSubModels.Invoke(m)), bm => getId.Invoke(bm.Item2), id => vm.Dispatch, bindings));

        static IEnumerable<Tuple<TModel, TSubModel>> pairs<TModel, TSubModel>(TModel model, IEnumerable<TSubModel> subModels)
        {
            foreach (var subModel in subModels) yield return Tuple.Create(model, subModel);
        }

        /// A collection of view models over toBindingModel (model, sub-model), one per id; a child's Msg reaches the
        /// parent as toMsg (id, msg).
        public static FSharpFunc<string, Binding<TModel, TMsg>> subModelSeq<TModel, TSubModels, TSubModel, TBindingModel, TId, TSubMsg, TMsg>(
            FSharpFunc<TModel, TSubModels> getSubModels, FSharpFunc<Tuple<TModel, TSubModel>, TBindingModel> toBindingModel,
            FSharpFunc<TBindingModel, TId> getId, FSharpFunc<Tuple<TId, TSubMsg>, TMsg> toMsg,
            FSharpFunc<Unit, FSharpList<Binding<TBindingModel, TSubMsg>>> bindings)
            where TSubModels : IEnumerable<TSubModel> =>
            named<TModel, TMsg>(vm => new SubModelSeqBinding<TModel, TBindingModel, TId, TSubMsg>(vm.Model,
                m => pairs(m, getSubModels.Invoke(m)).Select(pair => toBindingModel.Invoke(pair)), bm => getId.Invoke(bm),
                id => FuncConvert.FromAction<TSubMsg>(msg => vm.Dispatch.Invoke(toMsg.Invoke(Tuple.Create(id, msg)))), bindings));

        /// A window made by getWindow, shown as getState says; its DataContext is the view model over (model, sub-model),
        /// whose Msg reaches the parent through toMsg. When the user closes it, onCloseRequested is dispatched instead.
        public static FSharpFunc<string, Binding<TModel, TMsg>> subModelWin<TModel, TSubModel, TSubMsg, TMsg, TWindow>(
            FSharpFunc<TModel, WindowState<TSubModel>> getState, FSharpFunc<TSubMsg, TMsg> toMsg,
            FSharpFunc<Unit, FSharpList<Binding<Tuple<TModel, TSubModel>, TSubMsg>>> bindings, FSharpFunc<Unit, TWindow> getWindow,
            FSharpOption<TMsg> onCloseRequested, FSharpOption<bool> isModal) =>
            // TWindow is a Window; not said as a constraint, which would load WPF with this class (and fail where WPF is absent).
            named<TModel, TMsg>(vm => new SubModelWinBinding<TModel, TSubModel, TSubMsg>(vm.Model, m => getState.Invoke(m), bindings,
                () => (Window)(object)getWindow.Invoke(null),
                FuncConvert.FromAction<TSubMsg>(msg => vm.Dispatch.Invoke(toMsg.Invoke(msg))),
                onCloseRequested == null ? null : () => vm.Dispatch.Invoke(onCloseRequested.Value),
                isModal != null && isModal.Value));
    }
}
