/*
 * Declares the shared set of serializable enumerations that name activity kinds, calendar kinds,
 * lag calendar and percent-complete modes, progressed scheduling modes, relationship kinds,
 * start-to-start lag modes, activity constraints and activity status. Every member has an explicit
 * value, so stored numbers map back to members by value alone.
 */
namespace Drarotro
{
	[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
	[System.Serializable]
	public enum ActivityType : int
	{
		TaskDependent = 0,
		StartMilestone = 1,
		FinishMilestone = 2,
		LevelOfEffort = 3,
		WBSSummary = 4,
		ResourceDependent = 5
	}

	[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
	[System.Serializable]
	public enum CalendarType : int
	{
		Base = 0,
		Project = 1,
		Resource = 2
	}

	[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
	[System.Serializable]
	public enum LagCalendarMode : int
	{
		PredActivity = 0,
		SuccActivity = 1,
		TwentyFourHour = 2,
		ProjectDefault = 3
	}

	[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
	[System.Serializable]
	public enum PercentCompleteType : int
	{
		Duration = 0,
		Physical = 1,
		Units = 2
	}

	[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
	[System.Serializable]
	public enum ProgressedSchedulingMode : int
	{
		RetainedLogic = 0,
		ProgressOverride = 1,
		ActualDates = 2
	}

	[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
	[System.Serializable]
	public enum RelationshipType : int
	{
		FS = 0,
		SS = 1,
		FF = 2,
		SF = 3
	}

	[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
	[System.Serializable]
	public enum StartToStartLagMode : int
	{
		EarlyStart = 0,
		ActualStart = 1
	}
}

namespace Drarotro.Scheduling
{
	[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
	[System.Serializable]
	public enum ActivityConstraintType : int
	{
		ASAP = 0,
		MS = 1,
		MF = 2,
		SOOA = 3,
		FOOA = 4,
		ALAP = 5
	}
	
	[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
	[System.Serializable]
	public enum ActivityStatus : byte
	{
		Unstarted = 0,
		InProgress = 1,
		Complete = 2
	}
}
