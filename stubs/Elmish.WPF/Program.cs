// Stand-in for the Elmish.WPF package (not served by any registry): ElmConfig and the Program members the code calls.
// The loop is Elmish 3.0.6's own (Elmish.ProgramModule); messages are dispatched on the element's dispatcher.
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Elmish.WPF
{
    /// Logging of the loop: each message and model to the console (LogConsole) or to Trace (LogTrace); with Measure,
    /// view-model updates slower than MeasureLimitMs go to Trace.
    public sealed class ElmConfig
    {
        public bool LogConsole { get; }
        public bool LogTrace { get; }
        public bool Measure { get; }
        public int MeasureLimitMs { get; }

        public ElmConfig(bool logConsole, bool logTrace, bool measure, int measureLimitMs)
        {
            LogConsole = logConsole;
            LogTrace = logTrace;
            Measure = measure;
            MeasureLimitMs = measureLimitMs;
        }
    }

    public static class Program
    {
        /// An Elmish program whose view is the bindings.
        public static global::Elmish.Program<Unit, TModel, TMsg, FSharpList<Binding<TModel, TMsg>>> mkProgramWpf<TModel, TMsg>(
            FSharpFunc<Unit, Tuple<TModel, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>> init,
            FSharpFunc<TMsg, FSharpFunc<TModel, Tuple<TModel, FSharpList<FSharpFunc<FSharpFunc<TMsg, Unit>, Unit>>>>> update,
            FSharpFunc<Unit, FSharpList<Binding<TModel, TMsg>>> bindings) =>
            ProgramModule.mkProgram(init, update,
                FuncConvert.FromFunc<TModel, FSharpFunc<TMsg, Unit>, FSharpList<Binding<TModel, TMsg>>>((model, dispatch) => bindings.Invoke(null)));

        /// Runs the program: the first model makes the view model that becomes the element's DataContext; each next
        /// model updates it. Messages are handled on the element's dispatcher.
        public static void startElmishLoop<TModel, TMsg>(ElmConfig config, FrameworkElement element,
            global::Elmish.Program<Unit, TModel, TMsg, FSharpList<Binding<TModel, TMsg>>> program)
        {
            ViewModel<TModel, TMsg> root = null;
            var view = ProgramModule.view(program);
            var setState = FuncConvert.FromAction<TModel, FSharpFunc<TMsg, Unit>>((model, dispatch) =>
            {
                if (root == null)
                {
                    root = new ViewModel<TModel, TMsg>(model, dispatch, FSharpFunc<TModel, FSharpFunc<TMsg, Unit>>.InvokeFast(view, model, dispatch));
                    element.DataContext = root;
                    return;
                }
                var watch = Stopwatch.StartNew();
                root.UpdateModel(model);
                if (config.Measure && watch.ElapsedMilliseconds >= config.MeasureLimitMs)
                    Trace.WriteLine($"Elmish.WPF: updating the view model took {watch.ElapsedMilliseconds} ms");
            });
            var uiDispatch = FuncConvert.FromFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>(inner =>
                FuncConvert.FromAction<TMsg>(msg => element.Dispatcher.Invoke(() => inner.Invoke(msg))));
            var loop = ProgramModule.withSyncDispatch(uiDispatch, ProgramModule.withSetState(setState, program));
            if (config.LogConsole) loop = ProgramModule.withConsoleTrace(loop);
            if (config.LogTrace)
                loop = ProgramModule.withTrace(FuncConvert.FromAction<TMsg, TModel>((msg, model) =>
                    Trace.WriteLine($"Elmish.WPF: {msg}\n  model: {model}")), loop);
            ProgramModule.run(loop);
        }
    }
}
