using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using Dapper;
using Microsoft.Data.Sql;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Data.UnitSystems.SI.UnitNames;
using Microsoft.FSharp.Quotations;
using Drarotro.Scheduling;
using UtilFs.Collections;

namespace Drarotro;

/// <summary>
/// Adapters for F# types to be used from C#.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class LanguageInterop
{
	/// <summary>Checks whether the given <see cref="FSharpValueOption" /> contains a value, outputting the value if so.</summary>
	public static bool IsSome<a>(FSharpValueOption<a> valueOption, out a someValue)
	{
		if (valueOption.Tag == FSharpValueOption<a>.Tags.ValueNone)
		{
			someValue = default;
			return false;
		}
		var value = valueOption.Item;
		someValue = value;
		return true;
	}

	/// <summary>Converts an F# option to a .NET nullable.</summary>
	public static a? ToNullable<a>(FSharpOption<a> valueOption) where a : struct
	{
		if (valueOption is not {} option)
		{
			return null;
		}

		return option.Value;
	}

	/// <summary>Checks whether the given <see cref="FSharpOption" /> contains a value, outputting the value if so.</summary>
	public static bool IsSome<a>(FSharpOption<a> option, out a someValue)
	{
		if (option is not {} option2)
		{
			someValue = default;
			return false;
		}

		var value = option2.Value;
		someValue = value;
		return true;
	}

	/// <summary>Checks whether the given <see cref="FSharpResult" /> is <see cref="FSharpResult{a,b}.Ok">Ok</see>, outputting the OK value if so.</summary>
	public static bool IsOk<a,b>(FSharpResult<a,b> result, out a okValue)
	{
		if (result.Tag == FSharpResult<a,b>.Tags.Error)
		{
			okValue = default;
			return false;
		}
		var value = result.ResultValue;
		okValue = value;
		return true;
	}

	/// <summary>Checks whether the given <see cref="FSharpResult" /> has the <see cref="FSharpResult{a,b}.Error">Error</see> case, outputting the Error value if so.</summary>
	public static bool IsError<a,b>(FSharpResult<a,b> result, out b errorValue)
	{
		if (result.Tag != FSharpResult<a,b>.Tags.Error)
		{
			errorValue = default;
			return false;
		}
		
		var value = result.ErrorValue;
		errorValue = value;
		return true;
	}

	/// <summary>Checks whether the given <see cref="CriticalPathType" /> has the <see cref="CriticalPathType.TotalFloatMinutesAtMost">TotalFloatMinutesAtMost</see> case, outputting its threshold if so.</summary>
	public static bool IsTotalFloatMinutesAtMost(CriticalPathType criticalPathType, out int thresholdValue)
	{
		if (criticalPathType.IsLongestPath)
		{
			thresholdValue = default;
			return false;
		}

		var totalFloatMinutesAtMostValue = (CriticalPathType.TotalFloatMinutesAtMost) criticalPathType;
		var threshold = totalFloatMinutesAtMostValue.Item;
		thresholdValue = threshold;
		return true;
	}
}
