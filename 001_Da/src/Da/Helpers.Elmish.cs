using Microsoft.FSharp.Core;

namespace Elmish.WPF
{
    /// <summary>
    /// The project's own Elmish.WPF helpers (not part of the package): commands that always send one fixed message.
    /// </summary>
    public static class Extensions
    {
        /// A command that sends msg whatever the model (the top-level WindowLoadedCommand sends CheckLicense).
        public static FSharpFunc<string, Binding<TModel, TMsg>> cmdOfMsg<TMsg, TModel>(TMsg msg,
            FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch) =>
            Binding.cmd<TModel, TMsg>(FuncConvert.FromFunc<TModel, TMsg>(_ => msg), wrapDispatch);

        /// A command that sends msg and can execute only while canExec holds for the model (OpenCommand, ManageLicenseCommand).
        public static FSharpFunc<string, Binding<TModel, TMsg>> cmdOfMsgIf<TMsg, TModel>(TMsg msg, FSharpFunc<TModel, bool> canExec,
            FSharpOption<FSharpFunc<FSharpFunc<TMsg, Unit>, FSharpFunc<TMsg, Unit>>> wrapDispatch) =>
            Binding.cmdIf<TModel, TMsg>(FuncConvert.FromFunc<TModel, TMsg>(_ => msg), canExec, wrapDispatch);
    }
}
