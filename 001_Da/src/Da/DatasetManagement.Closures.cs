using System;

namespace Da
{
    public static partial class DatasetManagement
    {
        internal sealed partial class StartSepNumFuncC
        {
            internal StartSepNumFuncC(Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<Da.Shared.IOpenedDatasetNode, Da.Shared.IOpenedDatasetNode>> startSepNumFunc)
            {
                this.startSepNumFunc = startSepNumFunc;
            }

            public override Microsoft.FSharp.Core.FSharpFunc<Da.Shared.IOpenedDatasetNode, Da.Shared.IOpenedDatasetNode> Invoke(int startSepNum) =>
                new NodeFuncC(startSepNumFunc.Invoke(startSepNum));
        }

        internal sealed partial class AddFilesAndFoldersErrorToMsg : Microsoft.FSharp.Core.FSharpFunc<Exception, Msg>
        {
            public override Msg Invoke(Exception exn) => Msg.NewExternal(ExternalMsg.NewErrorOccurred(exn));
        }
    }
}
