/*
 * Defines the result and error types used when reading schedule catalogs, and the public entry
 * points that run a catalog or milestone-string parse and report the outcome as an FSharpResult.
 * Each Parse* method calls a matching internal routine. A ParseFileCatalogErrorException thrown
 * inside becomes an Error carrying its payload, cancellation is rethrown to the caller, and any
 * other exception becomes an Unknown error. The nested types are immutable values with structural
 * equality, hashing and ordering over their fields, so they can be used as keys in sets, maps and
 * sorted collections. One helper orders ExternalRel values field by field, and another packs an
 * optional DateTime into a ParsedDateTime.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Drarotro.Cs;

namespace Drarotro {
	public static partial class XerCatalogParser {
		/// <summary>
		/// A single-case error value. Every instance, including the shared CycleDetected, has Tag 0
		/// and hash 0, and equals any other non-null instance. Equality, not reference identity, is
		/// therefore what tells callers they hold this error.
		/// </summary>
		[global::System.Serializable]
		[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
		[global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
		[global::Microsoft.FSharp.Core.CompilationMapping((global::Microsoft.FSharp.Core.SourceConstructFlags)1)]
		public sealed class LastActivitiesError : global::System.IEquatable<LastActivitiesError>, global::System.Collections.IStructuralEquatable, global::System.IComparable<LastActivitiesError>, global::System.IComparable, global::System.Collections.IStructuralComparable {
			/// <summary>
			/// The shared instance returned by CycleDetected. It is created once, when the type is
			/// initialised.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable((global::System.Diagnostics.DebuggerBrowsableState)0)]
			internal static readonly LastActivitiesError _unique_CycleDetected = new LastActivitiesError();

			/// <summary>
			/// Backs the DebuggerDisplay attribute above. It renders the value with F# structured
			/// %A formatting, so the debugger shows the case rather than the bare type name.
			/// </summary>
			[global::System.Runtime.CompilerServices.SpecialName]
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal object __DebugDisplay() {
				return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString((global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<LastActivitiesError, string>, global::Microsoft.FSharp.Core.Unit, string, string>)new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<LastActivitiesError, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
			}

			/// <summary>
			/// Internal, so outside code gets an instance only through CycleDetected. The
			/// DynamicDependency attribute keeps the listed members from being trimmed, because the
			/// %A formatter reaches them through reflection.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LastActivitiesError))]
			[global::System.Diagnostics.DebuggerNonUserCode]
			internal LastActivitiesError() {
			}

			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::System.Diagnostics.DebuggerBrowsable((global::System.Diagnostics.DebuggerBrowsableState)0)]
			public static LastActivitiesError CycleDetected {
				[global::Microsoft.FSharp.Core.CompilationMapping((global::Microsoft.FSharp.Core.SourceConstructFlags)8, 0)]
				[global::System.Diagnostics.DebuggerNonUserCode]
				get { return _unique_CycleDetected; }
			}

			/// <summary>
			/// Constant 0 because there is only one case, so code that switches on Tag sees only
			/// this value.
			/// </summary>
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::System.Diagnostics.DebuggerBrowsable((global::System.Diagnostics.DebuggerBrowsableState)0)]
			public int Tag {
				[global::System.Diagnostics.DebuggerNonUserCode]
				get { return 0; }
			}

			/// <summary>
			/// Uses the same structured formatting as the debugger view, so string interpolation
			/// and logging print the case rather than the type name.
			/// </summary>
			public override string ToString() {
				return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString((global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<LastActivitiesError, string>, global::Microsoft.FSharp.Core.Unit, string, string>)new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<LastActivitiesError, string>, global::Microsoft.FSharp.Core.Unit, string, string, LastActivitiesError>("%+A")).Invoke(this);
			}

			/// <summary>
			/// Orders only by whether the argument is null, because the type has no fields. For an
			/// ordinary instance call, this is non-null, so the result is 0 for any instance and 1
			/// for null.
			/// </summary>
			public int CompareTo(LastActivitiesError obj) {
				if (this != null) {
					if (obj != null) {
						return 0;
					}

					return 1;
				}

				if (obj != null) {
					return -1;
				}

				return 0;
			}

			/// <summary>
			/// A null argument casts to null and gives 1. An object of another type throws
			/// InvalidCastException at the cast.
			/// </summary>
			public int CompareTo(object obj) {
				return CompareTo((LastActivitiesError)obj);
			}

			/// <summary>
			/// Gives the same null-only ordering as the typed overload. A non-LastActivitiesError
			/// obj throws InvalidCastException at the cast.
			/// </summary>
			public int CompareTo(object obj, global::System.Collections.IComparer comp) {
				LastActivitiesError obj2 = (LastActivitiesError)obj;
				if (this != null) {
					if ((LastActivitiesError)obj != null) {
						return 0;
					}

					return 1;
				}

				if ((LastActivitiesError)obj != null) {
					return -1;
				}

				return 0;
			}

			/// <summary>
			/// Returns 0 for every instance, which matches Equals treating all instances as equal.
			/// </summary>
			public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
				if (this != null) {
					return 0;
				}

				return 0;
			}

			/// <summary>
			/// Routes through the comparer overload so both hash paths give the same value.
			/// </summary>
			public sealed override int GetHashCode() {
				return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
			}

			/// <summary>
			/// True for any non-null argument, since the type carries no data, and false for null.
			/// </summary>
			public bool Equals(LastActivitiesError obj, global::System.Collections.IEqualityComparer comp) {
				if (this != null) {
					return obj != null;
				}

				return !(obj != null);
			}

			/// <summary>
			/// Rejects null and other types before delegating, so comparing with an unrelated
			/// object returns false rather than throwing.
			/// </summary>
			public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
				LastActivitiesError obj2 = this;
				LastActivitiesError obj3 = obj as LastActivitiesError;
				if (obj3 != null) {
					return obj2.Equals(obj3, comp);
				}

				return false;
			}

			public bool Equals(LastActivitiesError obj) {
				if (this != null) {
					return obj != null;
				}

				return !(obj != null);
			}

			/// <summary>
			/// Gives false for null or another type, and true for any LastActivitiesError. This
			/// stays consistent with the hash of 0 shared by all instances.
			/// </summary>
			public sealed override bool Equals(object obj) {
				LastActivitiesError obj2 = obj as LastActivitiesError;
				if (obj2 != null) {
					return Equals(obj2);
				}

				return false;
			}
		}

		[global::System.Serializable]
		[global::Microsoft.FSharp.Core.Struct]
		[global::Microsoft.FSharp.Core.CompilationMapping((global::Microsoft.FSharp.Core.SourceConstructFlags)2)]
		public readonly partial struct ExternalProjectInfo : global::System.IEquatable<ExternalProjectInfo>, global::System.Collections.IStructuralEquatable, global::System.IComparable<ExternalProjectInfo>, global::System.IComparable, global::System.Collections.IStructuralComparable {
			/// <summary>
			/// An immutable record of a project id, a stub flag and a count of external
			/// relationships. Equality, hashing and ordering all use exactly these three fields.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable((global::System.Diagnostics.DebuggerBrowsableState)0)]
			internal readonly string _projId;

			[global::System.Diagnostics.DebuggerBrowsable((global::System.Diagnostics.DebuggerBrowsableState)0)]
			internal readonly bool _projIsStub;

			[global::System.Diagnostics.DebuggerBrowsable((global::System.Diagnostics.DebuggerBrowsableState)0)]
			internal readonly int _numExternalRelationships;

			[global::Microsoft.FSharp.Core.CompilationMapping((global::Microsoft.FSharp.Core.SourceConstructFlags)4, 0)]
			public string projId {
				[global::System.Diagnostics.DebuggerNonUserCode]
				get { return _projId; }
			}

			[global::Microsoft.FSharp.Core.CompilationMapping((global::Microsoft.FSharp.Core.SourceConstructFlags)4, 1)]
			public bool projIsStub {
				[global::System.Diagnostics.DebuggerNonUserCode]
				get { return _projIsStub; }
			}

			[global::Microsoft.FSharp.Core.CompilationMapping((global::Microsoft.FSharp.Core.SourceConstructFlags)4, 2)]
			public int numExternalRelationships {
				[global::System.Diagnostics.DebuggerNonUserCode]
				get { return _numExternalRelationships; }
			}

			[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ExternalProjectInfo))]
			public ExternalProjectInfo(string projId, bool projIsStub, int numExternalRelationships) {
				_projId = projId;
				_projIsStub = projIsStub;
				_numExternalRelationships = numExternalRelationships;
			}

			public override string ToString() {
				return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString((global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<ExternalProjectInfo, string>, global::Microsoft.FSharp.Core.Unit, string, string>)new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<ExternalProjectInfo, string>, global::Microsoft.FSharp.Core.Unit, string, string, ExternalProjectInfo>("%+A")).Invoke(this);
			}

			/// <summary>
			/// Orders by projId using ordinal comparison, where null sorts first. Next comes
			/// projIsStub, with false before true, and last numExternalRelationships; the first
			/// nonzero step decides. Example: ("P1", true, 5) against ("P1", false, 9) returns 1 at
			/// the stub step, before the counts are read. The projId step can return any magnitude,
			/// not just plus or minus 1.
			/// </summary>
			public int CompareTo(ExternalProjectInfo obj) {
				int num;
				global::System.Collections.IComparer genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
				num = string.CompareOrdinal(_projId, obj._projId);
				if (num < 0) {
					return num;
				}

				if (num > 0) {
					return num;
				}

				genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
				int num2;
				bool flag = _projIsStub;
				bool flag2 = obj._projIsStub;
				// Booleans become 0 or 1, so the difference is -1, 0 or 1.
				num2 = (flag ? 1 : 0) - (flag2 ? 1 : 0);
				if (num2 < 0) {
					return num2;
				}

				if (num2 > 0) {
					return num2;
				}

				genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
				int num3 = _numExternalRelationships;
				int num4 = obj._numExternalRelationships;
				// Uses two comparisons instead of num3 - num4. The subtraction would overflow for
				// pairs such as int.MinValue and 1 and give the wrong sign. This form always
				// yields -1, 0 or 1.
				return ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
			}

			public int CompareTo(object obj) {
				return CompareTo((ExternalProjectInfo)obj);
			}

			/// <summary>
			/// Mirrors CompareTo(ExternalProjectInfo) step for step. A null obj throws
			/// NullReferenceException when it is unboxed, and another type throws
			/// InvalidCastException.
			/// </summary>
			public int CompareTo(object obj, global::System.Collections.IComparer comp) {
				ExternalProjectInfo externalProjectInfo = (ExternalProjectInfo)obj;
				int num = string.CompareOrdinal(_projId, externalProjectInfo._projId);
				if (num < 0) {
					return num;
				}

				if (num > 0) {
					return num;
				}

				int num2;
				bool flag = _projIsStub;
				bool flag2 = externalProjectInfo._projIsStub;
				num2 = (flag ? 1 : 0) - (flag2 ? 1 : 0);
				if (num2 < 0) {
					return num2;
				}

				if (num2 > 0) {
					return num2;
				}

				int num3 = _numExternalRelationships;
				int num4 = externalProjectInfo._numExternalRelationships;
				return ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
			}

			/// <summary>
			/// Folds the fields in reverse order: count, then stub flag, then projId. Each step
			/// computes -1640531527 + (field + (num &lt;&lt; 6) + (num &gt;&gt; 2)), so earlier
			/// results are shifted into later ones and positions weigh differently. Example: a
			/// count of 3 makes the first step -1640531527 + 3 = -1640531524. A null projId
			/// contributes 0.
			/// </summary>
			public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
				int num = 0;
				num = -1640531527 + (_numExternalRelationships + ((num << 6) + (num >> 2)));
				num = -1640531527 + ((_projIsStub ? 1 : 0) + ((num << 6) + (num >> 2)));
				int num2 = -1640531527;
				string text = _projId;
				int num3;
				if (text == null) {
					num3 = 0;
				} else {
					string obj = text;
					num3 = ((object)obj).GetHashCode();
				}

				num = num2 + (num3 + ((num << 6) + (num >> 2)));
				return num;
			}

			/// <summary>
			/// Uses the generic equality comparer so that plain GetHashCode matches the structural
			/// hash.
			/// </summary>
			public override int GetHashCode() {
				return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
			}

			/// <summary>
			/// Checks projId with ordinal string equality, then the flag, then the count, and stops
			/// at the first difference. Two null ids count as equal, which agrees with the null
			/// handling in the hash.
			/// </summary>
			public bool Equals(ExternalProjectInfo obj, global::System.Collections.IEqualityComparer comp) {
				if (string.Equals(_projId, obj._projId)) {
					if (_projIsStub == obj._projIsStub) {
						return _numExternalRelationships == obj._numExternalRelationships;
					}

					return false;
				}

				return false;
			}
		}

		/// <summary>
		/// An immutable record pairing a numeric xerId with an activity id, a name and a date. All
		/// four fields take part in equality, hashing and ordering.
		/// </summary>
		[global::System.Serializable]
		[global::Microsoft.FSharp.Core.Struct]
		[global::Microsoft.FSharp.Core.CompilationMapping((global::Microsoft.FSharp.Core.SourceConstructFlags)2)]
		public readonly struct CatalogLastActivityInfo : global::System.IEquatable<CatalogLastActivityInfo>, global::System.Collections.IStructuralEquatable, global::System.IComparable<CatalogLastActivityInfo>, global::System.IComparable, global::System.Collections.IStructuralComparable {
			[global::System.Diagnostics.DebuggerBrowsable((global::System.Diagnostics.DebuggerBrowsableState)0)]
			internal readonly int _xerId;

			[global::System.Diagnostics.DebuggerBrowsable((global::System.Diagnostics.DebuggerBrowsableState)0)]
			internal readonly string _actId;

			[global::System.Diagnostics.DebuggerBrowsable((global::System.Diagnostics.DebuggerBrowsableState)0)]
			internal readonly string _actName;

			[global::System.Diagnostics.DebuggerBrowsable((global::System.Diagnostics.DebuggerBrowsableState)0)]
			internal readonly DateTime _date;

			[global::Microsoft.FSharp.Core.CompilationMapping((global::Microsoft.FSharp.Core.SourceConstructFlags)4, 0)]
			public int xerId {
				[global::System.Diagnostics.DebuggerNonUserCode]
				get { return _xerId; }
			}

			[global::Microsoft.FSharp.Core.CompilationMapping((global::Microsoft.FSharp.Core.SourceConstructFlags)4, 1)]
			public string actId {
				[global::System.Diagnostics.DebuggerNonUserCode]
				get { return _actId; }
			}

			[global::Microsoft.FSharp.Core.CompilationMapping((global::Microsoft.FSharp.Core.SourceConstructFlags)4, 2)]
			public string actName {
				[global::System.Diagnostics.DebuggerNonUserCode]
				get { return _actName; }
			}

			[global::Microsoft.FSharp.Core.CompilationMapping((global::Microsoft.FSharp.Core.SourceConstructFlags)4, 3)]
			public DateTime date {
				[global::System.Diagnostics.DebuggerNonUserCode]
				get { return _date; }
			}

			[global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CatalogLastActivityInfo))]
			public CatalogLastActivityInfo(int xerId, string actId, string actName, DateTime date) {
				_xerId = xerId;
				_actId = actId;
				_actName = actName;
				_date = date;
			}

			public override string ToString() {
				return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString((global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<CatalogLastActivityInfo, string>, global::Microsoft.FSharp.Core.Unit, string, string>)new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<CatalogLastActivityInfo, string>, global::Microsoft.FSharp.Core.Unit, string, string, CatalogLastActivityInfo>("%+A")).Invoke(this);
			}

			/// <summary>
			/// Orders by xerId, then by actId and actName using ordinal comparison, then by date
			/// via DateTime.Compare, which looks only at ticks and ignores Kind. Example: two
			/// entries with the same xerId and actId but names "A" and "B" give a negative result
			/// before the dates are read.
			/// </summary>
			public int CompareTo(CatalogLastActivityInfo obj) {
				int num;
				global::System.Collections.IComparer genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
				int num2 = _xerId;
				int num3 = obj._xerId;
				// Gives a three-way sign without subtraction, which avoids overflow on extreme
				// ids.
				num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
				if (num < 0) {
					return num;
				}

				if (num > 0) {
					return num;
				}

				genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
				int num4 = string.CompareOrdinal(_actId, obj._actId);
				if (num4 < 0) {
					return num4;
				}

				if (num4 > 0) {
					return num4;
				}

				genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
				int num5 = string.CompareOrdinal(_actName, obj._actName);
				if (num5 < 0) {
					return num5;
				}

				if (num5 > 0) {
					return num5;
				}

				genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
				return DateTime.Compare(_date, obj._date);
			}

			public int CompareTo(object obj) {
				return CompareTo((CatalogLastActivityInfo)obj);
			}

			/// <summary>
			/// Repeats the typed comparison. A null obj throws when it is unboxed, and another type
			/// throws InvalidCastException.
			/// </summary>
			public int CompareTo(object obj, global::System.Collections.IComparer comp) {
				CatalogLastActivityInfo catalogLastActivityInfo = (CatalogLastActivityInfo)obj;
				int num;
				int num2 = _xerId;
				int num3 = catalogLastActivityInfo._xerId;
				num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
				if (num < 0) {
					return num;
				}

				if (num > 0) {
					return num;
				}

				int num4 = string.CompareOrdinal(_actId, catalogLastActivityInfo._actId);
				if (num4 < 0) {
					return num4;
				}

				if (num4 > 0) {
					return num4;
				}

				int num5 = string.CompareOrdinal(_actName, catalogLastActivityInfo._actName);
				if (num5 < 0) {
					return num5;
				}

				if (num5 > 0) {
					return num5;
				}

				return DateTime.Compare(_date, catalogLastActivityInfo._date);
			}

			/// <summary>
			/// Folds date, actName, actId and finally xerId with the same shift-and-add step as
			/// ExternalProjectInfo. The date hash comes from the F# generic hash through comp, and
			/// null strings contribute 0.
			/// </summary>
			public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
				int num = 0;
				num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _date) + ((num << 6) + (num >> 2)));
				int num2 = -1640531527;
				string text = _actName;
				int num3;
				if (text == null) {
					num3 = 0;
				} else {
					string obj = text;
					num3 = ((object)obj).GetHashCode();
				}

				num = num2 + (num3 + ((num << 6) + (num >> 2)));
				int num4 = -1640531527;
				string text2 = _actId;
				int num5;
				if (text2 == null) {
					num5 = 0;
				} else {
					string obj2 = text2;
					num5 = ((object)obj2).GetHashCode();
				}

				num = num4 + (num5 + ((num << 6) + (num >> 2)));
				num = -1640531527 + (_xerId + ((num << 6) + (num >> 2)));
				return num;
			}

			public override int GetHashCode() {
				return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
			}

			/// <summary>
			/// Checks fields in declaration order, using ordinal string equality. DateTime.Equals
			/// compares ticks only, so dates with equal ticks but different Kind are equal,
			/// matching DateTime.Compare in the ordering.
			/// </summary>
			public bool Equals(CatalogLastActivityInfo obj, global::System.Collections.IEqualityComparer comp) {
				if (_xerId == obj._xerId) {
					if (string.Equals(_actId, obj._actId)) {
						if (string.Equals(_actName, obj._actName)) {
							return DateTime.Equals(_date, obj._date);
						}

						return false;
					}

					return false;
				}

				return false;
			}

			/// <summary>
			/// Tests the type before unboxing, so null or another type returns false instead of
			/// throwing.
			/// </summary>
			public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
				if (obj is CatalogLastActivityInfo) {
					CatalogLastActivityInfo catalogLastActivityInfo = (CatalogLastActivityInfo)obj;
					return Equals(catalogLastActivityInfo, comp);
				}

				return false;
			}

			/// <summary>
			/// Makes the same checks as the comparer overload. This is the path IEquatable callers
			/// such as dictionaries and HashSet take.
			/// </summary>
			public bool Equals(CatalogLastActivityInfo obj) {
				if (_xerId == obj._xerId) {
					if (string.Equals(_actId, obj._actId)) {
						if (string.Equals(_actName, obj._actName)) {
							return DateTime.Equals(_date, obj._date);
						}

						return false;
					}

					return false;
				}

				return false;
			}

			public override bool Equals(object obj) {
				if (obj is CatalogLastActivityInfo) {
					return Equals((CatalogLastActivityInfo)obj);
				}

				return false;
			}
		}

		/// <summary>
		/// Orders two ExternalRel values by succProj, then relType, relEarlyFinish and finally
		/// relLateStart, returning at the first nonzero step. A positive n is returned untouched,
		/// without reading any field.
		/// </summary>
		internal static int compareExternalRelFields(global::System.Collections.IComparer comp, ExternalRel @this, ExternalRel objTemp, int n, global::Microsoft.FSharp.Core.Unit unitVar) {
			if (n > 0) {
				return n;
			}

			int num;
			int externalActivityId = @this._succProj;
			int externalActivityId2 = objTemp._succProj;
			// Gives -1, 0 or 1 without the overflow risk of subtracting the two ints.
			num = ((externalActivityId > externalActivityId2) ? 1 : 0) - ((externalActivityId < externalActivityId2) ? 1 : 0);
			if (num < 0) {
				return num;
			}

			if (num > 0) {
				return num;
			}

			RelationshipType ij = @this._relType;
			RelationshipType ij2 = objTemp._relType;
			// Enum values compare by their underlying numbers.
			externalActivityId = ((ij > ij2) ? 1 : 0) - ((ij < ij2) ? 1 : 0);
			if (externalActivityId < 0) {
				return externalActivityId;
			}

			if (externalActivityId > 0) {
				return externalActivityId;
			}

			FSharpValueOption<DateTime> ik = @this._relEarlyFinish;
			FSharpValueOption<DateTime> ik2 = objTemp._relEarlyFinish;
			// Value options compare through comp. Under F# union ordering, an absent date sorts
			// before any present one.
			externalActivityId2 = ik.CompareTo(ik2, comp);
			if (externalActivityId2 < 0) {
				return externalActivityId2;
			}

			if (externalActivityId2 > 0) {
				return externalActivityId2;
			}

			ik = @this._relLateStart;
			ik2 = objTemp._relLateStart;
			// The last step's result is returned as is, so equal late starts make the whole
			// comparison 0.
			return ik.CompareTo(ik2, comp);
		}

		/// <summary>
		/// Runs the file parse and reports its outcome as a value: Ok with the catalog, or Error.
		/// Failures signalled by ParseFileCatalogErrorException keep their own error case. Any
		/// other exception except cancellation becomes Unknown with the exception attached.
		/// </summary>
		[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1 })]
		[global::Microsoft.FSharp.Core.CompilationSourceName("parseFileCatalog")]
		public static FSharpResult<FileCatalog, ParseFileCatalogError> ParseFileCatalog(global::System.Threading.CancellationToken token, ActivityIdSet idSet, ActivityStringsSet stringsSet, global::System.Text.Encoding encoding, string file) {
			try {
				return FSharpResult<FileCatalog, ParseFileCatalogError>.NewOk(parseFileCatalogInternal(token, idSet, stringsSet, encoding, file));
			} catch (global::System.Exception ex) {
				// Throws of non-Exception objects arrive wrapped in RuntimeWrappedException.
				// Unwrapping first lets the type tests below see the object that was actually
				// thrown.
				global::System.Exception ex2 = ((!(ex is global::System.Runtime.CompilerServices.RuntimeWrappedException runtimeWrappedException)) ? ex : ((global::System.Exception)runtimeWrappedException.WrappedException));
				if (ex2 is ParseFileCatalogErrorException ex3) {
					ParseFileCatalogError ex4 = ex3.Data0;
					return FSharpResult<FileCatalog, ParseFileCatalogError>.NewError(ex4);
				}

				// Cancellation is rethrown rather than turned into an Error, so a caller watching
				// the token sees OperationCanceledException. The bare throw keeps the original
				// stack trace.
				if (ex2 is global::System.OperationCanceledException) {
					throw;
				}

				return FSharpResult<FileCatalog, ParseFileCatalogError>.NewError(ParseFileCatalogError.NewUnknown(ex2));
			}
		}

		/// <summary>
		/// Uses the same error mapping as ParseFileCatalog, but the catalog is read using a
		/// connection string instead of a file and an encoding.
		/// </summary>
		[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
		[global::Microsoft.FSharp.Core.CompilationSourceName("parseDatabaseCatalog")]
		public static FSharpResult<FileCatalog, ParseFileCatalogError> ParseDatabaseCatalog(global::System.Threading.CancellationToken token, ActivityIdSet idSet, ActivityStringsSet stringsSet, string connString) {
			try {
				return FSharpResult<FileCatalog, ParseFileCatalogError>.NewOk(parseDatabaseCatalogInternal(token, idSet, stringsSet, connString));
			} catch (global::System.Exception ex) {
				global::System.Exception ex2 = ((!(ex is global::System.Runtime.CompilerServices.RuntimeWrappedException runtimeWrappedException)) ? ex : ((global::System.Exception)runtimeWrappedException.WrappedException));
				if (ex2 is ParseFileCatalogErrorException ex3) {
					ParseFileCatalogError ex4 = ex3.Data0;
					return FSharpResult<FileCatalog, ParseFileCatalogError>.NewError(ex4);
				}

				if (ex2 is global::System.OperationCanceledException) {
					throw;
				}

				return FSharpResult<FileCatalog, ParseFileCatalogError>.NewError(ParseFileCatalogError.NewUnknown(ex2));
			}
		}

		/// <summary>
		/// Uses the same error mapping again. This variant passes three ByteStringSet2 arguments
		/// through in the order given and yields a FileCatalog2.
		/// </summary>
		[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1 })]
		[global::Microsoft.FSharp.Core.CompilationSourceName("parseFileCatalog2")]
		public static FSharpResult<FileCatalog2, ParseFileCatalogError> ParseFileCatalog2(global::System.Threading.CancellationToken token, ByteStringSet2 activityIds, ByteStringSet2 activityNames, ByteStringSet2 activityIdNames, global::System.Text.Encoding encoding, string file) {
			try {
				return FSharpResult<FileCatalog2, ParseFileCatalogError>.NewOk(parseFileCatalog2Internal(token, activityIds, activityNames, activityIdNames, encoding, file));
			} catch (global::System.Exception ex) {
				global::System.Exception ex2 = ((!(ex is global::System.Runtime.CompilerServices.RuntimeWrappedException runtimeWrappedException)) ? ex : ((global::System.Exception)runtimeWrappedException.WrappedException));
				if (ex2 is ParseFileCatalogErrorException ex3) {
					ParseFileCatalogError ex4 = ex3.Data0;
					return FSharpResult<FileCatalog2, ParseFileCatalogError>.NewError(ex4);
				}

				if (ex2 is global::System.OperationCanceledException) {
					throw;
				}

				return FSharpResult<FileCatalog2, ParseFileCatalogError>.NewError(ParseFileCatalogError.NewUnknown(ex2));
			}
		}

		/// <summary>
		/// Wraps the int produced by the milestone-string parse in Ok. Errors are mapped exactly as
		/// in ParseFileCatalog.
		/// </summary>
		[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
		[global::Microsoft.FSharp.Core.CompilationSourceName("parseMilestoneStrings")]
		public static FSharpResult<int, ParseFileCatalogError> ParseMilestoneStrings(global::System.Threading.CancellationToken token, ActivityStringsSet stringsSet, global::System.Text.Encoding encoding, string file) {
			try {
				return FSharpResult<int, ParseFileCatalogError>.NewOk(parseMilestoneStringsInternal(token, stringsSet, encoding, file));
			} catch (global::System.Exception ex) {
				global::System.Exception ex2 = ((!(ex is global::System.Runtime.CompilerServices.RuntimeWrappedException runtimeWrappedException)) ? ex : ((global::System.Exception)runtimeWrappedException.WrappedException));
				if (ex2 is ParseFileCatalogErrorException ex3) {
					ParseFileCatalogError ex4 = ex3.Data0;
					return FSharpResult<int, ParseFileCatalogError>.NewError(ex4);
				}

				if (ex2 is global::System.OperationCanceledException) {
					throw;
				}

				return FSharpResult<int, ParseFileCatalogError>.NewError(ParseFileCatalogError.NewUnknown(ex2));
			}
		}

		/// <summary>
		/// Packs an optional DateTime into one long. Null becomes 0, and a value becomes its ticks
		/// with bit 62 set (4611686018427387904). Ticks never exceed DateTime.MaxValue.Ticks, about
		/// 3.16e18, which is below 2^62, so the OR leaves the tick bits intact. Example:
		/// DateTime.MinValue has 0 ticks and yields 4611686018427387904, which stays distinct from
		/// the 0 used for null.
		/// </summary>
		internal static XerParsingHelpers.ParsedDateTime toParsedDateTime(DateTime? dt) {
			if (dt.HasValue) {
				DateTime value = dt.Value;
				return new XerParsingHelpers.ParsedDateTime(4611686018427387904L | value.Ticks);
			}

			return new XerParsingHelpers.ParsedDateTime(0L);
		}
	}
}
