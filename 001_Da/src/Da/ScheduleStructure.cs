/*
 * Defines immutable value types that describe structural edits to a schedule network, plus two
 * helpers that scan an edit batch for the smallest float among the activities it touches. A
 * Fragnet groups activity indices with the indices of its internal relationships and its external
 * relationships on the predecessor and successor sides. A StructureChangeBatch carries an id plus
 * added and removed fragnets and single relationships, and StructureChange is a four-case union
 * for one such edit. The float helpers resolve each relationship index through the network's
 * relationship array to activity indices, then read per-activity start and finish float arrays.
 * Equality, hashing, comparison and printing are all built from F# LanguagePrimitives helpers plus
 * the shared CombineHash and FormatStructured at the bottom.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Da;

public static partial class ScheduleStructure
{
	/// <summary>
	/// Record of integer indices; all four arrays are compared, hashed and printed structurally by
	/// content rather than by reference.
	/// </summary>
	[System.Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class Fragnet :
		System.IEquatable<Fragnet>, System.Collections.IStructuralEquatable,
		System.IComparable<Fragnet>, System.IComparable, System.Collections.IStructuralComparable
	{
		/// <summary>
		/// Activity indices owned by this fragnet; the float helpers use them directly as indices
		/// into the float arrays.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public int[] activities { get; }

		/// <summary>
		/// Indices into the network's relationship array for relationships kept entirely inside the
		/// fragnet.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public int[] internalRelationships { get; }

		/// <summary>
		/// Relationship indices on the predecessor side; the float helpers read each one's
		/// predActId as the affected endpoint.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 2)]
		public int[] externalPredRelationships { get; }

		/// <summary>
		/// Relationship indices on the successor side; the float helpers read each one's succActId
		/// as the affected endpoint.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 3)]
		public int[] externalSuccRelationships { get; }

		public Fragnet(
			int[] activities, int[] internalRelationships,
			int[] externalPredRelationships, int[] externalSuccRelationships)
		{
			// Arrays are kept by reference, so a caller that later mutates one also changes this
			// record's equality and hash results.
			this.activities = activities;
			this.internalRelationships = internalRelationships;
			this.externalPredRelationships = externalPredRelationships;
			this.externalSuccRelationships = externalSuccRelationships;
		}

		public override string ToString() => FormatStructured(this);

		/// <summary>
		/// Lazy concatenation in the order internal, predecessor-side, successor-side; duplicates
		/// across the three arrays are not removed, and the arrays are read only when enumerated.
		/// </summary>
		public System.Collections.Generic.IEnumerable<int> IterateAllRelationships() =>
			internalRelationships.Concat(
				externalPredRelationships).Concat(
				externalSuccRelationships);

		/// <summary>
		/// Default ordering delegates to the comparer overload using F# generic comparison.
		/// </summary>
		public int CompareTo(Fragnet obj) =>
			CompareTo(obj, LanguagePrimitives.GenericComparer);

		public int CompareTo(object obj) => CompareTo((Fragnet)obj);

		public int CompareTo(object obj, IComparer comp)
		{
			// A null argument casts to null and reaches the check below, so any fragnet sorts
			// after null; a non-Fragnet argument makes the cast throw.
			var other = (Fragnet)obj;
			if (other is null)
				return 1;

			// Lexicographic over the fields in declaration order: the first array pair that
			// differs decides the result and later arrays are not examined.
			var result = GenericComparisonWithComparerIntrinsic(comp, activities, other.activities);
			if (result != 0)
				return result;

			result = GenericComparisonWithComparerIntrinsic(comp, internalRelationships, other.internalRelationships);
			if (result != 0)
				return result;

			result = GenericComparisonWithComparerIntrinsic(comp, externalPredRelationships, other.externalPredRelationships);
			if (result != 0)
				return result;

			return GenericComparisonWithComparerIntrinsic(comp, externalSuccRelationships, other.externalSuccRelationships);
		}

		/// <summary>
		/// Folds field hashes in reverse declaration order, so activities is mixed in last; only
		/// equality needs to agree with this order, not comparison.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp)
		{
			var hash = 0;
			hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, externalSuccRelationships));
			hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, externalPredRelationships));
			hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, internalRelationships));
			hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, activities));
			return hash;
		}

		public override int GetHashCode() =>
			GetHashCode(LanguagePrimitives.GenericEqualityComparer);

		/// <summary>
		/// Comparer-aware equality passes comp down to each array comparison, so a custom
		/// IEqualityComparer decides element equality.
		/// </summary>
		public bool Equals(Fragnet obj, IEqualityComparer comp) =>
			obj is not null
			&& GenericEqualityWithComparerIntrinsic(comp, activities, obj.activities)
			&& GenericEqualityWithComparerIntrinsic(comp, internalRelationships, obj.internalRelationships)
			&& GenericEqualityWithComparerIntrinsic(comp, externalPredRelationships, obj.externalPredRelationships)
			&& GenericEqualityWithComparerIntrinsic(comp, externalSuccRelationships, obj.externalSuccRelationships);

		public bool Equals(object obj, IEqualityComparer comp) =>
			obj is Fragnet other && Equals(other, comp);

		/// <summary>
		/// Uses F# equivalence-relation equality on each array, which compares elements rather than
		/// array identity.
		/// </summary>
		public bool Equals(Fragnet obj) =>
			obj is not null
			&& GenericEqualityERIntrinsic(activities, obj.activities)
			&& GenericEqualityERIntrinsic(internalRelationships, obj.internalRelationships)
			&& GenericEqualityERIntrinsic(externalPredRelationships, obj.externalPredRelationships)
			&& GenericEqualityERIntrinsic(externalSuccRelationships, obj.externalSuccRelationships);

		public override bool Equals(object obj) =>
			obj is Fragnet other && Equals(other);
	}

	/// <summary>
	/// Batch of edits keyed by id; the iterator helpers at the end flatten its fragnets into plain
	/// activity and relationship index streams.
	/// </summary>
	[System.Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class StructureChangeBatch :
		System.IEquatable<StructureChangeBatch>, System.Collections.IStructuralEquatable,
		System.IComparable<StructureChangeBatch>, System.IComparable, System.Collections.IStructuralComparable
	{
		/// <summary>
		/// Compared first during ordering and mixed last into the hash.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public int id { get; }

		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public Fragnet[] addedFragnets { get; }

		[CompilationMapping(SourceConstructFlags.Field, 2)]
		public Fragnet[] removedFragnets { get; }

		[CompilationMapping(SourceConstructFlags.Field, 3)]
		public int[] addedSingleRelationships { get; }

		[CompilationMapping(SourceConstructFlags.Field, 4)]
		public int[] removedSingleRelationships { get; }

		public StructureChangeBatch(
			int id, Fragnet[] addedFragnets, Fragnet[] removedFragnets,
			int[] addedSingleRelationships, int[] removedSingleRelationships)
		{
			this.id = id;
			this.addedFragnets = addedFragnets;
			this.removedFragnets = removedFragnets;
			this.addedSingleRelationships = addedSingleRelationships;
			this.removedSingleRelationships = removedSingleRelationships;
		}

		public override string ToString() => FormatStructured(this);

		public int CompareTo(StructureChangeBatch obj) =>
			CompareTo(obj, LanguagePrimitives.GenericComparer);

		public int CompareTo(object obj) => CompareTo((StructureChangeBatch)obj);

		public int CompareTo(object obj, IComparer comp)
		{
			var other = (StructureChangeBatch)obj;
			if (other is null)
				return 1;

			// Ordering uses id first, so two batches with different ids never compare equal
			// however alike their contents are.
			var result = id.CompareTo(other.id);
			if (result != 0)
				return result;

			result = GenericComparisonWithComparerIntrinsic(comp, addedFragnets, other.addedFragnets);
			if (result != 0)
				return result;

			result = GenericComparisonWithComparerIntrinsic(comp, removedFragnets, other.removedFragnets);
			if (result != 0)
				return result;

			result = GenericComparisonWithComparerIntrinsic(comp, addedSingleRelationships, other.addedSingleRelationships);
			if (result != 0)
				return result;

			return GenericComparisonWithComparerIntrinsic(comp, removedSingleRelationships, other.removedSingleRelationships);
		}

		/// <summary>
		/// Same scheme as Fragnet: fields mixed in reverse order, with each element fragnet hashed
		/// through its own comparer-based GetHashCode.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp)
		{
			var hash = 0;
			hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, removedSingleRelationships));
			hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, addedSingleRelationships));
			hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, removedFragnets));
			hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, addedFragnets));
			hash = CombineHash(hash, id);
			return hash;
		}

		public override int GetHashCode() =>
			GetHashCode(LanguagePrimitives.GenericEqualityComparer);

		public bool Equals(StructureChangeBatch obj, IEqualityComparer comp) =>
			obj is not null
			&& id == obj.id
			&& GenericEqualityWithComparerIntrinsic(comp, addedFragnets, obj.addedFragnets)
			&& GenericEqualityWithComparerIntrinsic(comp, removedFragnets, obj.removedFragnets)
			&& GenericEqualityWithComparerIntrinsic(comp, addedSingleRelationships, obj.addedSingleRelationships)
			&& GenericEqualityWithComparerIntrinsic(comp, removedSingleRelationships, obj.removedSingleRelationships);

		public bool Equals(object obj, IEqualityComparer comp) =>
			obj is StructureChangeBatch other && Equals(other, comp);

		public bool Equals(StructureChangeBatch obj) =>
			obj is not null
			&& id == obj.id
			&& GenericEqualityERIntrinsic(addedFragnets, obj.addedFragnets)
			&& GenericEqualityERIntrinsic(removedFragnets, obj.removedFragnets)
			&& GenericEqualityERIntrinsic(addedSingleRelationships, obj.addedSingleRelationships)
			&& GenericEqualityERIntrinsic(removedSingleRelationships, obj.removedSingleRelationships);

		public override bool Equals(object obj) =>
			obj is StructureChangeBatch other && Equals(other);

		/// <summary>
		/// Only activities of added fragnets; single relationships carry no activities of their
		/// own.
		/// </summary>
		public System.Collections.Generic.IEnumerable<int> IterateAllAddedActivities() =>
			addedFragnets
				.SelectMany(frag => frag.activities);

		/// <summary>
		/// Fragnet relationships first, then single relationships; the next method gives the same
		/// stream without the singles.
		/// </summary>
		public System.Collections.Generic.IEnumerable<int> IterateAllAddedRelationships() =>
			addedFragnets.SelectMany(frag => frag.IterateAllRelationships())
				.Concat(addedSingleRelationships);

		public System.Collections.Generic.IEnumerable<int> IterateAllAddedFragnetRelationships() =>
			addedFragnets
				.SelectMany(frag => frag.IterateAllRelationships());

		/// <summary>
		/// Mirror of the added-activity iterator for removed fragnets.
		/// </summary>
		public System.Collections.Generic.IEnumerable<int> IterateAllRemovedActivities() =>
			removedFragnets
				.SelectMany(frag => frag.activities);

		/// <summary>
		/// Removed fragnet relationships followed by removed single relationships.
		/// </summary>
		public System.Collections.Generic.IEnumerable<int> IterateAllRemovedRelationships() =>
			removedFragnets
				.SelectMany(frag => frag.IterateAllRelationships())
				.Concat(removedSingleRelationships);

		/// <summary>
		/// Removed fragnet relationships only, excluding removedSingleRelationships.
		/// </summary>
		public System.Collections.Generic.IEnumerable<int> IterateAllRemovedFragnetRelationships() =>
			removedFragnets
				.SelectMany(frag => frag.IterateAllRelationships());
	}

	/// <summary>
	/// Union of four cases, each a nested subclass; Tag 0 to 3 matches the UnionCase numbers on the
	/// factory methods and drives ordering, hashing and equality.
	/// </summary>
	[System.Serializable]
	[CompilationMapping(SourceConstructFlags.SumType)]
	public abstract class StructureChange :
		System.IEquatable<StructureChange>, System.Collections.IStructuralEquatable,
		System.IComparable<StructureChange>, System.IComparable, System.Collections.IStructuralComparable
	{
		/// <summary>
		/// Internal constructor, so the nested case classes are the only subclasses and callers
		/// outside the assembly build values through the New factory methods.
		/// </summary>
		internal StructureChange(int tag)
		{
			Tag = tag;
		}

		public int Tag { get; }

		[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
		public static StructureChange NewFragnetAdded(Fragnet item) => new FragnetAdded(item);

		public bool IsFragnetAdded => Tag == 0;

		[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
		public static StructureChange NewFragnetRemoved(Fragnet item) => new FragnetRemoved(item);

		public bool IsFragnetRemoved => Tag == 1;

		[CompilationMapping(SourceConstructFlags.UnionCase, 2)]
		public static StructureChange NewSingleRelationshipAdded(int item) => new SingleRelationshipAdded(item);

		public bool IsSingleRelationshipAdded => Tag == 2;

		[CompilationMapping(SourceConstructFlags.UnionCase, 3)]
		public static StructureChange NewSingleRelationshipRemoved(int item) => new SingleRelationshipRemoved(item);

		public bool IsSingleRelationshipRemoved => Tag == 3;

		public override string ToString() => FormatStructured(this);

		public int CompareTo(StructureChange obj) =>
			CompareTo(obj, LanguagePrimitives.GenericComparer);

		public int CompareTo(object obj) => CompareTo((StructureChange)obj);

		/// <summary>
		/// Values with different cases order by tag alone, before any payload is read.
		/// </summary>
		public int CompareTo(object obj, IComparer comp)
		{
			var other = (StructureChange)obj;
			if (other is null)
				return 1;

			// Tag difference, for example FragnetAdded (0) against SingleRelationshipRemoved (3)
			// returns -3.
			if (Tag != other.Tag)
				return Tag - other.Tag;

			// With tags equal, other must be the same subclass, so the casts hold; the fallback
			// arm assumes the fourth case, which a new subclass would break.
			return this switch
			{
				FragnetAdded added => added.Item.CompareTo(((FragnetAdded)other).Item, comp),
				FragnetRemoved removed => removed.Item.CompareTo(((FragnetRemoved)other).Item, comp),
				SingleRelationshipAdded relAdded => relAdded.Item.CompareTo(((SingleRelationshipAdded)other).Item),
				_ => ((SingleRelationshipRemoved)this).Item.CompareTo(((SingleRelationshipRemoved)other).Item)
			};
		}

		/// <summary>
		/// The tag is the seed of the hash, so FragnetAdded and FragnetRemoved holding the same
		/// fragnet hash differently; an int payload enters the mix as its own value.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp) =>
			this switch
			{
				FragnetAdded added => CombineHash(0, added.Item.GetHashCode(comp)),
				FragnetRemoved removed => CombineHash(1, removed.Item.GetHashCode(comp)),
				SingleRelationshipAdded relAdded => CombineHash(2, relAdded.Item),
				_ => CombineHash(3, ((SingleRelationshipRemoved)this).Item)
			};

		public override int GetHashCode() =>
			GetHashCode(LanguagePrimitives.GenericEqualityComparer);

		public bool Equals(StructureChange obj, IEqualityComparer comp)
		{
			// A tag mismatch exits early, which is what makes the casts in the switch below valid.
			if (obj is null || Tag != obj.Tag)
				return false;

			return this switch
			{
				FragnetAdded added => added.Item.Equals(((FragnetAdded)obj).Item, comp),
				FragnetRemoved removed => removed.Item.Equals(((FragnetRemoved)obj).Item, comp),
				SingleRelationshipAdded relAdded => relAdded.Item == ((SingleRelationshipAdded)obj).Item,
				_ => ((SingleRelationshipRemoved)this).Item == ((SingleRelationshipRemoved)obj).Item
			};
		}

		public bool Equals(object obj, IEqualityComparer comp) =>
			obj is StructureChange other && Equals(other, comp);

		/// <summary>
		/// Same shape as the comparer overload, but fragnet payloads use Fragnet's default Equals.
		/// </summary>
		public bool Equals(StructureChange obj)
		{
			if (obj is null || Tag != obj.Tag)
				return false;

			return this switch
			{
				FragnetAdded added => added.Item.Equals(((FragnetAdded)obj).Item),
				FragnetRemoved removed => removed.Item.Equals(((FragnetRemoved)obj).Item),
				SingleRelationshipAdded relAdded => relAdded.Item == ((SingleRelationshipAdded)obj).Item,
				_ => ((SingleRelationshipRemoved)this).Item == ((SingleRelationshipRemoved)obj).Item
			};
		}

		public override bool Equals(object obj) =>
			obj is StructureChange other && Equals(other);

		/// <summary>
		/// Case 0; holds the fragnet being added.
		/// </summary>
		[System.Serializable]
		public class FragnetAdded : StructureChange
		{
			internal FragnetAdded(Fragnet item) : base(0)
			{
				Item = item;
			}

			[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
			public Fragnet Item { get; }
		}

		[System.Serializable]
		public class FragnetRemoved : StructureChange
		{
			internal FragnetRemoved(Fragnet item) : base(1)
			{
				Item = item;
			}

			[CompilationMapping(SourceConstructFlags.Field, 1, 0)]
			public Fragnet Item { get; }
		}

		/// <summary>
		/// Case 2; Item is a single relationship index, not a fragnet.
		/// </summary>
		[System.Serializable]
		public class SingleRelationshipAdded : StructureChange
		{
			internal SingleRelationshipAdded(int item) : base(2)
			{
				Item = item;
			}

			[CompilationMapping(SourceConstructFlags.Field, 2, 0)]
			public int Item { get; }
		}

		[System.Serializable]
		public class SingleRelationshipRemoved : StructureChange
		{
			internal SingleRelationshipRemoved(int item) : base(3)
			{
				Item = item;
			}

			[CompilationMapping(SourceConstructFlags.Field, 3, 0)]
			public int Item { get; }
		}
	}

	/**
	Inclusion of EF point to the left of activity start, or to the right of activity finish. Returns
	largest negative value possible (indicating the full amount of float that would have to be consumed
	in order to impact the activity).
	*/
	public static int getBatchMinBeforeActivityFloat(
		Types.UnifiedNetwork network, UtilFs.Collections.TypedIndexArray<int> beforeStartFloats, UtilFs.Collections.TypedIndexArray<int> beforeFinishFloats,
		StructureChangeBatch batch)
	{
		// Int32.MaxValue doubles as the empty result: a batch with nothing to inspect returns it
		// unchanged, so callers must treat it as "no constraint".
		var floatMin = System.Int32.MaxValue;
		// Added fragnets contribute only the activities at the ends of their external
		// relationships; their own activities are not read in this before-change scan.
		foreach (var fragnet in batch.addedFragnets)
		{
			foreach (var relIdx in fragnet.externalPredRelationships)
			{
				// Relationship indices are resolved through the network's raw relationship array;
				// the activity index read from the result then indexes the float arrays.
				var rel = network._relationships.rawArrayUnsafe[relIdx];
				var endpointActIdx = getPredEndpoint(rel);
				// Each activity contributes the lower of its start and finish float, for example
				// floats 5 and -3 give -3, and a later activity with 2 and 4 leaves the running
				// minimum at -3.
				floatMin = System.Math.Min(
					floatMin, System.Math.Min(
						beforeStartFloats.rawArrayUnsafe[endpointActIdx],
						beforeFinishFloats.rawArrayUnsafe[endpointActIdx]));
			}

			foreach (var relIdx in fragnet.externalSuccRelationships)
			{
				var rel = network._relationships.rawArrayUnsafe[relIdx];
				var endpointActIdx = getSuccEndpoint(rel);
				floatMin = System.Math.Min(
					floatMin, System.Math.Min(
						beforeStartFloats.rawArrayUnsafe[endpointActIdx],
						beforeFinishFloats.rawArrayUnsafe[endpointActIdx]));
			}
		}

		// A single relationship affects both ends, so predecessor and successor activities are
		// both folded into the minimum.
		foreach (var relIdx in batch.addedSingleRelationships)
		{
			var rel = network._relationships.rawArrayUnsafe[relIdx];
			floatMin = System.Math.Min(
				floatMin, System.Math.Min(
					beforeStartFloats.rawArrayUnsafe[rel.predActId],
					beforeFinishFloats.rawArrayUnsafe[rel.predActId]));
			floatMin = System.Math.Min(
				floatMin, System.Math.Min(
					beforeStartFloats.rawArrayUnsafe[rel.succActId],
					beforeFinishFloats.rawArrayUnsafe[rel.succActId]));
		}

		// Removed fragnets contribute their external endpoints and, unlike added fragnets above,
		// their own activities too.
		foreach (var fragnet in batch.removedFragnets)
		{
			foreach (var relIdx in fragnet.externalPredRelationships)
			{
				var rel = network._relationships.rawArrayUnsafe[relIdx];
				var endpointActIdx = getPredEndpoint(rel);
				floatMin = System.Math.Min(
					floatMin, System.Math.Min(
						beforeStartFloats.rawArrayUnsafe[endpointActIdx],
						beforeFinishFloats.rawArrayUnsafe[endpointActIdx]));
			}

			foreach (var relIdx in fragnet.externalSuccRelationships)
			{
				var rel = network._relationships.rawArrayUnsafe[relIdx];
				var endpointActIdx = getSuccEndpoint(rel);
				floatMin = System.Math.Min(
					floatMin, System.Math.Min(
						beforeStartFloats.rawArrayUnsafe[endpointActIdx],
						beforeFinishFloats.rawArrayUnsafe[endpointActIdx]));
			}

			// Member activities of a removed fragnet are read directly, with no relationship
			// lookup.
			foreach (var actIdx in fragnet.activities)
			{
				floatMin = System.Math.Min(
					floatMin, System.Math.Min(
						beforeStartFloats.rawArrayUnsafe[actIdx],
						beforeFinishFloats.rawArrayUnsafe[actIdx]));
			}
		}

		// Same handling for removed single relationships as for added ones: both endpoint
		// activities count.
		foreach (var relIdx in batch.removedSingleRelationships)
		{
			var rel = network._relationships.rawArrayUnsafe[relIdx];
			floatMin = System.Math.Min(
				floatMin, System.Math.Min(
					beforeStartFloats.rawArrayUnsafe[rel.predActId],
					beforeFinishFloats.rawArrayUnsafe[rel.predActId]));
			floatMin = System.Math.Min(
				floatMin, System.Math.Min(
					beforeStartFloats.rawArrayUnsafe[rel.succActId],
					beforeFinishFloats.rawArrayUnsafe[rel.succActId]));
		}

		// Minimum over every touched activity's start and finish floats, or Int32.MaxValue when
		// nothing was touched.
		return floatMin;
	}

	/**
	Inclusion of EF point to the left of activity start, or to the right of activity finish. Returns
	largest negative value possible (indicating the full amount of float that would have to be consumed
	in order to impact the activity).
	 */
	public static int getBatchMinAfterActivityFloat(
		Types.UnifiedNetwork network, UtilFs.Collections.TypedIndexArray<int> afterStartFloats, UtilFs.Collections.TypedIndexArray<int> afterFinishFloats,
		StructureChangeBatch batch)
	{
		// Mirror of the before-change scan over after-change float arrays, with the activity scan
		// moved from removed fragnets to added ones.
		var floatMin = System.Int32.MaxValue;
		// Added fragnets contribute external endpoints and, in this after-change scan, their own
		// activities as well.
		foreach (var fragnet in batch.addedFragnets)
		{
			foreach (var relIdx in fragnet.externalPredRelationships)
			{
				var rel = network._relationships.rawArrayUnsafe[relIdx];
				var endpointActIdx = getPredEndpoint(rel);
				floatMin = System.Math.Min(
					floatMin,
					System.Math.Min(
						afterStartFloats.rawArrayUnsafe[endpointActIdx],
						afterFinishFloats.rawArrayUnsafe[endpointActIdx]));
			}

			foreach (var relIdx in fragnet.externalSuccRelationships)
			{
				var rel = network._relationships.rawArrayUnsafe[relIdx];
				var endpointActIdx = getSuccEndpoint(rel);
				floatMin = System.Math.Min(
					floatMin, System.Math.Min(
						afterStartFloats.rawArrayUnsafe[endpointActIdx],
						afterFinishFloats.rawArrayUnsafe[endpointActIdx]));
			}

			// Member activities of added fragnets are read here, the reverse of the before-change
			// scan.
			foreach (var actIdx in fragnet.activities)
			{
				floatMin = System.Math.Min(
					floatMin, System.Math.Min(
						afterStartFloats.rawArrayUnsafe[actIdx],
						afterFinishFloats.rawArrayUnsafe[actIdx]));
			}
		}

		foreach (var relIdx in batch.addedSingleRelationships)
		{
			var rel = network._relationships.rawArrayUnsafe[relIdx];
			floatMin = System.Math.Min(
				floatMin, System.Math.Min(
					afterStartFloats.rawArrayUnsafe[rel.predActId], afterFinishFloats.rawArrayUnsafe[rel.predActId]));
			floatMin = System.Math.Min(
				floatMin,
				System.Math.Min(
					afterStartFloats.rawArrayUnsafe[rel.succActId], afterFinishFloats.rawArrayUnsafe[rel.succActId]));
		}

		// Removed fragnets contribute only the endpoints of their external relationships; their
		// own activities are skipped in this after-change scan.
		foreach (var fragnet in batch.removedFragnets)
		{
			foreach (var relIdx in fragnet.externalPredRelationships)
			{
				var rel = network._relationships.rawArrayUnsafe[relIdx];
				var endpointActIdx = getPredEndpoint(rel);
				floatMin = System.Math.Min(
					floatMin, System.Math.Min(
						afterStartFloats.rawArrayUnsafe[endpointActIdx],
						afterFinishFloats.rawArrayUnsafe[endpointActIdx]));
			}

			foreach (var relIdx in fragnet.externalSuccRelationships)
			{
				var rel = network._relationships.rawArrayUnsafe[relIdx];
				var endpointActIdx = getSuccEndpoint(rel);
				floatMin = System.Math.Min(
					floatMin, System.Math.Min(
						afterStartFloats.rawArrayUnsafe[endpointActIdx],
						afterFinishFloats.rawArrayUnsafe[endpointActIdx]));
			}
		}

		foreach (var relIdx in batch.removedSingleRelationships)
		{
			var rel = network._relationships.rawArrayUnsafe[relIdx];
			floatMin = System.Math.Min(
				floatMin,
				System.Math.Min(
					afterStartFloats.rawArrayUnsafe[rel.predActId],
					afterFinishFloats.rawArrayUnsafe[rel.predActId]));
			floatMin = System.Math.Min(
				floatMin,
				System.Math.Min(
					afterStartFloats.rawArrayUnsafe[rel.succActId],
					afterFinishFloats.rawArrayUnsafe[rel.succActId]));
		}

		// As in the before-change scan, Int32.MaxValue comes back unchanged for a batch that
		// touches no activity.
		return floatMin;
	}

	/// <summary>
	/// Used for predecessor-side external relationships, so the endpoint read is the relationship's
	/// predecessor activity.
	/// </summary>
	internal static int getPredEndpoint(Types.UnifiedRel rel) => rel.predActId;

	/// <summary>
	/// Used for successor-side external relationships, so the endpoint read is the relationship's
	/// successor activity.
	/// </summary>
	internal static int getSuccEndpoint(Types.UnifiedRel rel) => rel.succActId;

	/// <summary>
	/// Two-case struct union; default(ActivitySide) has Tag 0 and therefore equals StartSide.
	/// </summary>
	[System.Serializable]
	[CompilationMapping(SourceConstructFlags.SumType)]
	public struct ActivitySide :
		System.IEquatable<ActivitySide>, System.Collections.IStructuralEquatable,
		System.IComparable<ActivitySide>, System.IComparable, System.Collections.IStructuralComparable
	{
		internal ActivitySide(int tag)
		{
			Tag = tag;
		}

		public int Tag { get; }

		/// <summary>
		/// Builds a fresh value on each read; as a struct compared by Tag, every StartSide is equal
		/// to every other.
		/// </summary>
		public static ActivitySide StartSide
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
			get => new ActivitySide(0);
		}

		public bool IsStartSide => Tag == 0;

		public static ActivitySide FinishSide
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
			get => new ActivitySide(1);
		}

		public bool IsFinishSide => Tag == 1;

		public override string ToString() => FormatStructured(this);

		/// <summary>
		/// Start orders before finish: StartSide against FinishSide gives 0 - 1 = -1.
		/// </summary>
		public int CompareTo(ActivitySide obj) => Tag - obj.Tag;

		public int CompareTo(object obj) => CompareTo((ActivitySide)obj);

		/// <summary>
		/// The comparer argument is ignored because the tag fully decides the order.
		/// </summary>
		public int CompareTo(object obj, IComparer comp) => CompareTo((ActivitySide)obj);

		/// <summary>
		/// The hash is the tag itself, 0 or 1, and does not go through CombineHash.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp) => Tag;

		public override int GetHashCode() =>
			GetHashCode(LanguagePrimitives.GenericEqualityComparer);

		public bool Equals(ActivitySide obj, IEqualityComparer comp) => Tag == obj.Tag;

		public bool Equals(object obj, IEqualityComparer comp) =>
			obj is ActivitySide other && Equals(other, comp);

		public bool Equals(ActivitySide obj) => Tag == obj.Tag;

		public override bool Equals(object obj) =>
			obj is ActivitySide other && Equals(other);
	}

	/// <summary>
	/// Pairs a treeified schedule with its render inputs; it supports equality and hashing but no
	/// ordering.
	/// </summary>
	[System.Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class VisualStructure :
		System.IEquatable<VisualStructure>, System.Collections.IStructuralEquatable
	{
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public Trees.TreeifiedSchedule tree { get; }

		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public Da.Shared.NetworkRenderInputs rendering { get; }

		public VisualStructure(Trees.TreeifiedSchedule tree, Da.Shared.NetworkRenderInputs rendering)
		{
			this.tree = tree;
			this.rendering = rendering;
		}

		public override string ToString() => FormatStructured(this);

		/// <summary>
		/// Rendering is mixed in first and the tree last, with the tree hashed through its own
		/// comparer-based GetHashCode.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp)
		{
			var hash = 0;
			hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, rendering));
			hash = CombineHash(hash, tree.GetHashCode(comp));
			return hash;
		}

		public override int GetHashCode() =>
			GetHashCode(LanguagePrimitives.GenericEqualityComparer);

		public bool Equals(VisualStructure obj, IEqualityComparer comp) =>
			obj is not null
			&& tree.Equals(obj.tree, comp)
			&& GenericEqualityWithComparerIntrinsic(comp, rendering, obj.rendering);

		public bool Equals(object obj, IEqualityComparer comp) =>
			obj is VisualStructure other && Equals(other, comp);

		/// <summary>
		/// Default equality calls the tree's own Equals and F# equivalence-relation equality on the
		/// render inputs.
		/// </summary>
		public bool Equals(VisualStructure obj) =>
			obj is not null
			&& tree.Equals(obj.tree)
			&& GenericEqualityERIntrinsic(rendering, obj.rendering);

		public override bool Equals(object obj) =>
			obj is VisualStructure other && Equals(other);
	}

	/// <summary>
	/// Schedule snapshot with an optional visual and a topological order of activity ids; like
	/// VisualStructure it supports equality but no ordering.
	/// </summary>
	[System.Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class TreeifiedScheduleWithVisual :
		System.IEquatable<TreeifiedScheduleWithVisual>, System.Collections.IStructuralEquatable
	{
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public int id { get; }

		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public int firstProject { get; }

		/// <summary>
		/// FSharpValueOption, so an absent visual is stored inline as ValueNone rather than as a
		/// null reference.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 2)]
		public FSharpValueOption<VisualStructure> visual { get; }

		/// <summary>
		/// Activity ids listed in topological order.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 3)]
		public int[] topoSortedActIds { get; }

		/// <summary>
		/// Per-activity position data kept next to the topological order; both take part in
		/// equality and hashing.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 4)]
		public UtilFs.Collections.TypedIndexArray<int> topoSortOrdinals { get; }

		public TreeifiedScheduleWithVisual(
			int id, int firstProject, FSharpValueOption<VisualStructure> visual,
			int[] topoSortedActIds, UtilFs.Collections.TypedIndexArray<int> topoSortOrdinals)
		{
			this.id = id;
			this.firstProject = firstProject;
			this.visual = visual;
			this.topoSortedActIds = topoSortedActIds;
			this.topoSortOrdinals = topoSortOrdinals;
		}

		public override string ToString() => FormatStructured(this);

		/// <summary>
		/// Mixes fields in reverse declaration order, ending with id; the visual option is hashed
		/// through its own comparer-aware GetHashCode.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp)
		{
			var hash = 0;
			hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, topoSortOrdinals));
			hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, topoSortedActIds));
			hash = CombineHash(hash, visual.GetHashCode(comp));
			hash = CombineHash(hash, firstProject);
			hash = CombineHash(hash, id);
			return hash;
		}

		public override int GetHashCode() =>
			GetHashCode(LanguagePrimitives.GenericEqualityComparer);

		/// <summary>
		/// Scalars are checked before the visual and the arrays, so records with differing ids are
		/// rejected early.
		/// </summary>
		public bool Equals(TreeifiedScheduleWithVisual obj, IEqualityComparer comp) =>
			obj is not null
			&& id == obj.id
			&& firstProject == obj.firstProject
			&& visual.Equals((object)obj.visual, comp)
			&& GenericEqualityWithComparerIntrinsic(comp, topoSortedActIds, obj.topoSortedActIds)
			&& GenericEqualityWithComparerIntrinsic(comp, topoSortOrdinals, obj.topoSortOrdinals);

		public bool Equals(object obj, IEqualityComparer comp) =>
			obj is TreeifiedScheduleWithVisual other && Equals(other, comp);

		public bool Equals(TreeifiedScheduleWithVisual obj) =>
			obj is not null
			&& id == obj.id
			&& firstProject == obj.firstProject
			&& GenericEqualityERIntrinsic(visual, obj.visual)
			&& GenericEqualityERIntrinsic(topoSortedActIds, obj.topoSortedActIds)
			&& GenericEqualityERIntrinsic(topoSortOrdinals, obj.topoSortOrdinals);

		public override bool Equals(object obj) =>
			obj is TreeifiedScheduleWithVisual other && Equals(other);
	}

	/// <summary>
	/// Mixes a new hash into the running value by adding the new hash, the accumulator shifted left
	/// by 6 and right by 2, and a fixed constant; with accumulator 0 the result is the constant
	/// plus the hash, which seeds the StructureChange hashes.
	/// </summary>
	private static int CombineHash(int accumulated, int hash) =>
		-1640531527 + (hash + ((accumulated << 6) + (accumulated >> 2)));

	/// <summary>
	/// Formats any value with F# structured "%+A" printing; every ToString override in this class
	/// calls it.
	/// </summary>
	private static string FormatStructured<T>(T value) =>
		ExtraTopLevelOperators.PrintFormatToString(
			new PrintfFormat<FSharpFunc<T, string>, Unit, string, string, T>("%+A")).Invoke(value);
}
