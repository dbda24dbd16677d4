/*
 * Holds the start and finish dates computed for a schedule as an immutable pair of typed-index
 * arrays, with F#-style structural equality, hashing and printing. Two instances are equal when
 * both arrays compare equal under F# generic equality, and the hash folds both arrays in a fixed
 * order so that equal values hash alike.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Dapper;
using Microsoft.Data.Sql;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Data.UnitSystems.SI.UnitNames;
using Microsoft.FSharp.Quotations;
using Drarotro;
using Drarotro.Scheduling;
using UtilFs.Collections;

namespace Drarotro.Scheduling;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class CalculatedScheduleDates : IEquatable<CalculatedScheduleDates>, IStructuralEquatable
{
	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[CompilationMapping(SourceConstructFlags.Field, 0)]
	public TypedIndexArray<DateTime> StartDates { get; }

	[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[CompilationMapping(SourceConstructFlags.Field, 1)]
	public TypedIndexArray<DateTime> FinishDates { get; }

	[DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields, typeof(CalculatedScheduleDates))]
	public CalculatedScheduleDates(TypedIndexArray<DateTime> startDates, TypedIndexArray<DateTime> finishDates)
	{
		StartDates = startDates;
		FinishDates = finishDates;
	}

	public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<CalculatedScheduleDates,string>,Unit,string,string,CalculatedScheduleDates>("%+A")).Invoke(this);

	public int GetHashCode(IEqualityComparer comp)
	{
		if (!(this is {} xs)) return 0;
		var num = 0;
		// Starting from 0, each step adds a field's hash to the running value shifted left by 6
		// and right by 2, plus a fixed constant, in unchecked wrapping arithmetic. FinishDates is
		// folded first, so here num becomes the constant plus its hash; reordering these lines
		// changes every hash.
		num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, xs.FinishDates) + (((num << 6) + (num >> 2))));
		num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, xs.StartDates) + (((num << 6) + (num >> 2))));
		return num;
	}

	/// <summary>
	/// Uses F#'s generic equality comparer, so the default hash agrees with the comparer-free
	/// Equals below.
	/// </summary>
	public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

	/// <summary>
	/// Runs the supplied comparer over each array, after a reference-equality shortcut that also
	/// makes the same instance equal to itself without comparing arrays.
	/// </summary>
	public bool Equals(CalculatedScheduleDates? obj, IEqualityComparer comp) =>
		object.ReferenceEquals(this, obj)
		|| (!(this is null)
			&& !(obj is null)
			&& LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, StartDates, obj.StartDates)
			&& LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, FinishDates, obj.FinishDates));

	public bool Equals(object? obj, IEqualityComparer comp) =>
		obj is CalculatedScheduleDates other
		&& Equals(other, comp);

	/// <summary>
	/// Compares the arrays with F#'s equivalence-relation equality and no caller-supplied comparer.
	/// </summary>
	public bool Equals(CalculatedScheduleDates? obj) =>
		object.ReferenceEquals(this, obj)
		|| (!(this is null)
			&& !(obj is null)
			&& LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(StartDates, obj.StartDates)
			&& LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(FinishDates, obj.FinishDates));

	/// <summary>
	/// Null or any other type yields false before the field comparison runs.
	/// </summary>
	public sealed override bool Equals(object? obj) =>
		obj is CalculatedScheduleDates other
		&& Equals(other);
}
