using System;
using System.Linq;
using Da.Tests.Drarotro;
using Drarotro;
using Drarotro.Scheduling;
using Microsoft.FSharp.Core;
using Xunit;

namespace Da.Tests.Da
{
    public class SimulationTests
    {
        /// <summary>
        /// Durations are in minutes, and 480 is one 8-hour working day.
        /// </summary>
        const int Day = 480;
        static readonly FSharpValueOption<DateTime> None = FSharpValueOption<DateTime>.ValueNone;

        /// <summary>
        /// Both duration arguments take `remaining`, and every date option is empty.
        /// </summary>
        static Activity Act(int id, string code, int remaining) =>
            new Activity(id, 100 + id, 0, 0, code, code, ActivityType.TaskDependent, ActivityConstraint.AsSoonAsPossible, PercentCompleteType.Duration,
                remaining, remaining, 0.0, None, None, None, None, None, None, None, (None, None), None);

        [Fact]
        public void DrivingPathsHoldTheChainThatDrivesTheTarget()
        {
            // A (3 days) and B (1 day) both come before C; D follows C. Towards C, A drives it and B has two days of float.
            var schedule = EngineTests.MakeSchedule(new[] { Act(0, "A", 3 * Day), Act(1, "B", Day), Act(2, "C", Day), Act(3, "D", 2 * Day) },
                new Relationship(0, 0, 2, RelationshipType.FS, 0),
                new Relationship(1, 1, 2, RelationshipType.FS, 0),
                new Relationship(2, 2, 3, RelationshipType.FS, 0));
            var calculation = CalculationScheduleModule.Create(schedule).ResultValue;
            var inputs = calculation.inputs;
            // Engine arrays are indexed by inputs id, which need not equal the schedule id. Map
            // through actInputsIdToScheduleId first.
            int InputsId(int scheduleId) => Array.IndexOf(calculation.actInputsIdToScheduleId, scheduleId);
            string[] Codes(int[] inputsIds) => inputsIds.Select(id => schedule.Activities.rawArrayUnsafe[calculation.actInputsIdToScheduleId[id]].Code).ToArray();

            // Sized for the four activities and three relationships.
            var towardsC = new BackwardPassOutput(4, 3);
            Engine.schedule(Engine.BackwardPassTarget.NewActivity(InputsId(2)), inputs, calculation.buffers, calculation.forwardPassOutput, towardsC);
            Assert.Equal(new[] { "A", "C" }, Codes(Simulation.getDrivingPaths(inputs, towardsC)));
            // B finishes after 1 day and A after 3, and C waits for A. That gives B 2 × 480 = 960
            // minutes of float.
            Assert.Equal(2 * Day, towardsC.actFinishTotalFloats.rawArrayUnsafe[InputsId(1)]);

            var towardsD = new BackwardPassOutput(4, 3);
            Engine.schedule(Engine.BackwardPassTarget.NewActivity(InputsId(3)), inputs, calculation.buffers, calculation.forwardPassOutput, towardsD);
            Assert.Equal(new[] { "A", "C", "D" }, Codes(Simulation.getDrivingPaths(inputs, towardsD)));
            // Passes towards different targets give different paths. A pass is always equivalent
            // to itself.
            Assert.False(Simulation.areDrivingPathsEquivalent(towardsC, towardsD, inputs));
            Assert.True(Simulation.areDrivingPathsEquivalent(towardsD, towardsD, inputs));
        }
    }
}
