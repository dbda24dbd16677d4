// The rest of Program.CalculationProgressVM (its fields and StageName are in Da.Cs.Desktop/Program.cs): the view
// model of the calculation-progress modal, bound as "ModalCalculationProgressVM"; UpdateProperties sets the stage
// properties from DelayCalculation.CalculationProgress, each raising PropertyChanged when it changes.
using System.ComponentModel;
using Microsoft.FSharp.Control;

namespace Da
{
    public static partial class Program
    {
        public partial class CalculationProgressVM
        {
            public CalculationProgressVM(int numLogicalCores, string cpuDescription)
            {
                this.numLogicalCores = numLogicalCores;
                this.cpuDescription = cpuDescription;
                ev = new FSharpEvent<PropertyChangedEventHandler, PropertyChangedEventArgs>();
            }

            public event PropertyChangedEventHandler PropertyChanged
            {
                add => ev.Publish.AddHandler(value);
                remove => ev.Publish.RemoveHandler(value);
            }

            public int NumLogicalCores => numLogicalCores;

            public string CpuDescription => cpuDescription;

            public int StageNum
            {
                get => stageNum;
                set { if (value != stageNum) { stageNum = value; ev.Trigger(this, new PropertyChangedEventArgs("StageNum")); } }
            }

            public int NumStages
            {
                get => numStages;
                set { if (value != numStages) { numStages = value; ev.Trigger(this, new PropertyChangedEventArgs("NumStages")); } }
            }

            public int PercentComplete
            {
                get => percentComplete;
                set { if (value != percentComplete) { percentComplete = value; ev.Trigger(this, new PropertyChangedEventArgs("PercentComplete")); } }
            }
        }
    }
}
