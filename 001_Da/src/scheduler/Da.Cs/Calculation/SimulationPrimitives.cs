/*
 * Defines the data shared by the simulation code: a holder for the schedule inputs, engine
 * buffers, the forward pass output and two backward pass outputs; a per-activity progress record;
 * and an exception raised for a simulation judged hung. The two data types implement equality and
 * hashing by hand, field by field, and both hashes mix fields with the same shift-and-add step.
 * The progress record also defines an ordering. The overloads taking an IEqualityComparer let F#
 * structural equality route nested fields through the comparer it chooses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Drarotro.Scheduling;
using UtilFs;
using UtilFs.Collections;
using static UtilFs.General;

namespace Da {
public static partial class Simulation
{
    [Serializable]
    public sealed class SimulationBuffers : IEquatable<SimulationBuffers>, IStructuralEquatable {
        public ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs { get; }
        public Drarotro.Scheduling.ScheduleCalculationBuffers engineBuffers { get; }
        public ForwardPassOutput forwardPassOutput { get; }
        public BackwardPassOutput backwardPassOutputA { get; }
        public BackwardPassOutput backwardPassOutputB { get; }

        public SimulationBuffers(
            ScheduleInputs<Types.UnifiedCalendarVersion> scheduleInputs,
            Drarotro.Scheduling.ScheduleCalculationBuffers engineBuffers,
            ForwardPassOutput forwardPassOutput,
            BackwardPassOutput backwardPassOutputA,
            BackwardPassOutput backwardPassOutputB
            ) =>
            (this.scheduleInputs, this.engineBuffers, this.forwardPassOutput, this.backwardPassOutputA, this.backwardPassOutputB) = (scheduleInputs, engineBuffers, forwardPassOutput, backwardPassOutputA, backwardPassOutputB);

        public int GetHashCode(IEqualityComparer comp) {
            var hash = 0;
            // Each step adds a fixed constant, the field's hash and the running hash shifted left
            // by 6 and right by 2. Starting from 0, the first step gives the constant plus the
            // hash of backwardPassOutputB. Fields are mixed from last declared to first, and
            // changing that order changes every result.
            void combine(object field) => hash = -1640531527 + (comp.GetHashCode(field) + ((hash << 6) + (hash >> 2)));
            combine(backwardPassOutputB);
            combine(backwardPassOutputA);
            combine(forwardPassOutput);
            combine(engineBuffers);
            combine(scheduleInputs);
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(SimulationBuffers obj, IEqualityComparer comp) =>
            obj != null
            && comp.Equals(scheduleInputs, obj.scheduleInputs)
            && comp.Equals(engineBuffers, obj.engineBuffers)
            && comp.Equals(forwardPassOutput, obj.forwardPassOutput)
            && comp.Equals(backwardPassOutputA, obj.backwardPassOutputA)
            && comp.Equals(backwardPassOutputB, obj.backwardPassOutputB);

        public bool Equals(object obj, IEqualityComparer comp) => obj is SimulationBuffers other && Equals(other, comp);

        /// <summary>
        /// Unlike the comparer overload, this calls each field's own Equals; a null obj gives
        /// false.
        /// </summary>
        public bool Equals(SimulationBuffers obj) =>
            obj != null
            && scheduleInputs.Equals(obj.scheduleInputs)
            && engineBuffers.Equals(obj.engineBuffers)
            && forwardPassOutput.Equals(obj.forwardPassOutput)
            && backwardPassOutputA.Equals(obj.backwardPassOutputA)
            && backwardPassOutputB.Equals(obj.backwardPassOutputB);

        public override bool Equals(object obj) => obj is SimulationBuffers other && Equals(other);
    }

    [Serializable]
    public struct ActProgressInfo : IEquatable<ActProgressInfo>, IComparable<ActProgressInfo>, IComparable {
        public double progressRatio { get; }
        public double startingRemDur { get; }
        public int cumulativeWorkingMin { get; set; }
        public int lastWorkingFinishMin { get; }

        public ActProgressInfo(double progressRatio, double startingRemDur, int cumulativeWorkingMin, int lastWorkingFinishMin) =>
            (this.progressRatio, this.startingRemDur, this.cumulativeWorkingMin, this.lastWorkingFinishMin) = (progressRatio, startingRemDur, cumulativeWorkingMin, lastWorkingFinishMin);

        /// <summary>
        /// Orders by progressRatio, then by startingRemDur, cumulativeWorkingMin and
        /// lastWorkingFinishMin, each used only to break ties. So (0.5, 10, …) sorts before (0.5,
        /// 12, …) whatever the last two fields hold.
        /// </summary>
        public int CompareTo(ActProgressInfo obj) {
            var result = progressRatio.CompareTo(obj.progressRatio);
            if (result != 0) return result;
            result = startingRemDur.CompareTo(obj.startingRemDur);
            if (result != 0) return result;
            result = cumulativeWorkingMin.CompareTo(obj.cumulativeWorkingMin);
            if (result != 0) return result;
            return lastWorkingFinishMin.CompareTo(obj.lastWorkingFinishMin);
        }

        /// <summary>
        /// Unboxes directly, so an argument of another type throws InvalidCastException and null
        /// throws NullReferenceException.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((ActProgressInfo)obj);

        /// <summary>
        /// Uses the same mixing step as SimulationBuffers, over the fields from last to first, with
        /// the doubles contributing their own hash codes.
        /// </summary>
        public override int GetHashCode() {
            var hash = 0;
            hash = -1640531527 + (lastWorkingFinishMin + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (cumulativeWorkingMin + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (startingRemDur.GetHashCode() + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (progressRatio.GetHashCode() + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// double.Equals treats NaN as equal to NaN, so a record with a NaN ratio still equals
        /// itself, consistent with its hash.
        /// </summary>
        public bool Equals(ActProgressInfo obj) =>
            progressRatio.Equals(obj.progressRatio)
            && startingRemDur.Equals(obj.startingRemDur)
            && cumulativeWorkingMin == obj.cumulativeWorkingMin
            && lastWorkingFinishMin == obj.lastWorkingFinishMin;

        public override bool Equals(object obj) => obj is ActProgressInfo other && Equals(other);
    }

    [Serializable]
    public class HungSimulation : Exception, IStructuralEquatable {
        public HungSimulation() { }
        protected HungSimulation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public override string Message => nameof(HungSimulation);
        public int GetHashCode(System.Collections.IEqualityComparer comp) => 0;
        public override int GetHashCode() => 0;

        /// <summary>
        /// Returns true for any HungSimulation and false for other exceptions or null. The comparer
        /// is not used, so all instances compare equal and share hash 0.
        /// </summary>
        public bool Equals(Exception obj, System.Collections.IEqualityComparer comp) => (this != null) ? (obj != null) ? obj is HungSimulation : false : obj == null;
        /// <summary>
        /// Non-exception objects, including null, fall to the discard arm and give false.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) =>
            (this, obj) switch
            {
                (var a, Exception b) => a.Equals(b, comp),
                _ => false,
            };
        public bool Equals(Exception obj) => (this != null) ? (obj != null) ? obj is HungSimulation : false : obj == null;
        public override bool Equals(object obj) =>
            (this, obj) switch
            {
                (var a, Exception b) => a.Equals(b),
                _ => false,
            };
    }
}

}
