/*
 * Defines three message cases nested in DatasetManagement.Msg. Each case stores its payload in
 * readonly fields set once by an internal constructor and exposes them through read-only
 * properties. Each passes a different fixed integer to the Msg base constructor.
 */
#pragma warning disable FS0166
using Drarotro;
using Drarotro.Cs;
using Elmish;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Da.DelayCalculation;

#nullable enable
namespace Da
{
     public static partial class DatasetManagement
     {
 
          public partial class Msg
          {
               /// <summary>
               /// Carries a project model together with a flag that is read back through
               /// saveDatasetFiles. Both values are fixed at construction.
               /// </summary>
               public class OperationCompleted : Msg
               {
                    internal readonly OpenProjectModel item1;
                    internal readonly bool _saveDatasetFiles;
                    internal OperationCompleted(OpenProjectModel item1, bool _saveDatasetFiles) : base(37){
                         this.item1 = item1;
                         this._saveDatasetFiles = _saveDatasetFiles;
                    }
                    public OpenProjectModel Item1 => item1;
                    public bool saveDatasetFiles => _saveDatasetFiles;
               }
               public class OperationCompletedOrCanceled : Msg
               {
                    /// <summary>
                    /// FSharpOption represents None as null, so test it with
                    /// FSharpOption.get_IsSome before reading Value.
                    /// </summary>
                    internal readonly FSharpOption<OpenProjectModel> item;
                    internal OperationCompletedOrCanceled(FSharpOption<OpenProjectModel> item) : base(38){
                         this.item = item;
                    }
                    public FSharpOption<OpenProjectModel> Item => item;
               }
               public class External : Msg
               {
                    internal readonly ExternalMsg item;
                    /// <summary>
                    /// Wraps an ExternalMsg unchanged. The constructor is internal, so only this
                    /// assembly can create this case.
                    /// </summary>
                    internal External(ExternalMsg item) : base(39){
                         this.item = item;
                    }
                    public ExternalMsg Item => item;
               }
          }
     }
}
