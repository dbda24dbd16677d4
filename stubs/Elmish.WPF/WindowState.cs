// Stand-in for the Elmish.WPF package (not served by any registry): a sub-window's state, and the WindowState members
// the code calls.
using Microsoft.FSharp.Core;

namespace Elmish.WPF
{
    /// The state of a window that subModelWin shows: closed, or open (hidden or visible) with its sub-model.
    public abstract class WindowState<TModel>
    {
        public static class Tags
        {
            public const int Closed = 0;
            public const int Hidden = 1;
            public const int Visible = 2;
        }

        public int Tag { get; }
        internal readonly TModel item;

        WindowState(int tag, TModel item)
        {
            Tag = tag;
            this.item = item;
        }

        public static WindowState<TModel> Closed { get; } = new _Closed();
        public static WindowState<TModel> NewHidden(TModel item) => new Hidden(item);
        public static WindowState<TModel> NewVisible(TModel item) => new Visible(item);

        internal sealed class _Closed : WindowState<TModel>
        {
            internal _Closed() : base(Tags.Closed, default) { }
        }

        public sealed class Hidden : WindowState<TModel>
        {
            internal Hidden(TModel item) : base(Tags.Hidden, item) { }
            public TModel Item => item;
        }

        public sealed class Visible : WindowState<TModel>
        {
            internal Visible(TModel item) : base(Tags.Visible, item) { }
            public TModel Item => item;
        }
    }

    public static class WindowState
    {
        /// ValueSome m: the window is visible with m; ValueNone: it is closed.
        public static WindowState<TModel> ofVOption<TModel>(FSharpValueOption<TModel> model) =>
            model.IsSome ? WindowState<TModel>.NewVisible(model.Value) : WindowState<TModel>.Closed;
    }
}
