// The fields of the update closure ShowNetworkScreen (GoToNetworkActivity, Da/Program.Update.cs),
// which Da/Program.Update.ScreenClosures.cs holds without them (its Invoke reads model and actId; ShowGanttScreen beside it has the
// same fields plus the focus behaviour).
using Microsoft.FSharp.Core;

namespace Da
{
    public static partial class Program
    {
        internal sealed partial class ShowNetworkScreen
        {
            /// <summary>
            /// Copied into the returned model; only the screen is replaced.
            /// </summary>
            public Model model;
            public FSharpValueOption<int> actId;

            /// <summary>
            /// actId may be ValueNone.
            /// </summary>
            internal ShowNetworkScreen(Model model, FSharpValueOption<int> actId)
            {
                this.model = model;
                this.actId = actId;
            }
        }
    }
}
