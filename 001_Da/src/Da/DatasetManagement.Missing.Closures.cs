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

        internal sealed partial class AddFilesAndFoldersErrorToMsg
        {
            public override Msg Invoke(Exception exn) => Msg.NewExternal(ExternalMsg.NewErrorOccurred(exn));
        }

        public static partial class Persistence
        {
            public sealed partial class SerializedDataset
            {
                public bool Equals(SerializedDataset obj) => Equals(obj, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

                public sealed override bool Equals(object obj) => obj is SerializedDataset other && Equals(other);
            }
        }
    }
}
