/*
 * Wraps spans and memory in struct types that pass indexing, slicing and length through to the raw
 * Span, ReadOnlySpan, Memory or ReadOnlyMemory they hold. It also adds array helpers that rent
 * storage from an IArrayPool. The memory wrappers hand out matching span wrappers through Span, so
 * slices taken either way view the same storage. PooledArrayHolder and PooledResizeArray each own
 * one rented array at a time: TakeBufferOwnership moves it to the caller and Dispose returns it to
 * the pool, and after either one the buffer field is null, so the array leaves the holder at most
 * once. VTuple4 adds four-item value tuples item by item.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.FSharp.Core;
using UtilFs;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace Da
{
	[CompilationMapping(SourceConstructFlags.Module)]
	public static class UtilFsCandidates
	{
		/// <summary>
		/// Uses the implicit Memory-to-ReadOnlyMemory conversion, so the result views the same
		/// storage and later writes through the original memory stay visible in it.
		/// </summary>
		public static ReadOnlyMemory<T> AsReadOnly<T>(Memory<T> memory)
		{
			return memory;
		}

		public static void CopyTo<T>(UtilFs.Collections.TypedIndexArray<T> @this, UtilFs.Collections.TypedIndexArray<T> destination)
		{
			// Only the lengths are compared, so a shorter source copies into the front of the
			// destination and leaves the rest as it was. For example, 3 items copied into 5
			// overwrite indexes 0 to 2 and keep 3 and 4. Checking here turns a too-short
			// destination into an InvalidOperationException rather than letting the span copy
			// fail.
			if (@this.rawArrayUnsafe.Length > destination.rawArrayUnsafe.Length)
				throw new System.InvalidOperationException("destination is shorter than source");

			System.MemoryExtensions.CopyTo(@this.rawArrayUnsafe, destination.rawArrayUnsafe.AsSpan());
		}

		/// <summary>
		/// A ref struct around a Span&lt;T&gt;, so like the span it can live only on the stack.
		/// Every member passes through to the span, whose own bounds checks throw on a bad index or
		/// slice range.
		/// </summary>
		[System.Serializable]
		[CompilationMapping(SourceConstructFlags.ObjectType)]
		public ref struct TypedIndexSpan<T>
		{
			[CompilationMapping(SourceConstructFlags.Field)]
			internal System.Span<T> rawSpan;
			[CompilationMapping(SourceConstructFlags.Field, 0)]
			public System.Span<T> rawSpanUnsafe {
				[System.Diagnostics.DebuggerNonUserCode]
				get {
					return this.rawSpan;
				}
			}
			public TypedIndexSpan(System.Span<T> rawSpan)
			{
				this.rawSpan = rawSpan;
			}
			public T this[int i]
			{
				get {
					// Reads through a reference into the span. The span's bounds check throws
					// IndexOutOfRangeException for an index outside 0 to Length - 1.
					ref T item = ref this.rawSpan[i];
					return item;
				}
				set {
					// Writes through the reference, so the change lands in the memory the span
					// views and not in a copy.
					ref T item = ref this.rawSpan[i];
					item = value;
				}
			}
			public int Length
			{
				get {
					return this.rawSpan.Length;
				}
			}
			public UtilFsCandidates.TypedIndexSpan<T> Slice(int start)
			{
				System.Span<T> span = this.rawSpan.Slice(start);
				return new UtilFsCandidates.TypedIndexSpan<T>(span);
			}
			public UtilFsCandidates.TypedIndexSpan<T> Slice(int start, int length)
			{
				System.Span<T> span = this.rawSpan.Slice(start, length);
				return new UtilFsCandidates.TypedIndexSpan<T>(span);
			}
			/// <summary>
			/// Maps an index counted from the end to one counted from the start, and ignores the
			/// first argument. With Length 5, offset 0 gives 4 (the last item) and offset 2 gives
			/// 2.
			/// </summary>
			public int GetReverseIndex(int _arg1, int offset)
			{
				return this.rawSpan.Length - offset - 1;
			}
			public static UtilFsCandidates.TypedIndexSpan<T> Empty
			{
				get {
					System.Span<T> empty = System.Span<T>.Empty;
					return new UtilFsCandidates.TypedIndexSpan<T>(empty);
				}
			}
		}

		/// <summary>
		/// The read-only counterpart of TypedIndexSpan over a ReadOnlySpan&lt;T&gt;. It has no
		/// indexer, so single items are read through rawSpanUnsafe.
		/// </summary>
		[System.Serializable]
		[CompilationMapping(SourceConstructFlags.ObjectType)]
		public ref struct TypedIndexReadOnlySpan<T>
		{
			[CompilationMapping(SourceConstructFlags.Field)]
			internal System.ReadOnlySpan<T> rawSpan;
			[CompilationMapping(SourceConstructFlags.Field, 0)]
			public System.ReadOnlySpan<T> rawSpanUnsafe {
				[System.Diagnostics.DebuggerNonUserCode]
				get {
					return this.rawSpan;
				}
			}
			public TypedIndexReadOnlySpan(System.ReadOnlySpan<T> rawSpan)
			{
				this.rawSpan = rawSpan;
			}
			public int Length
			{
				get {
					return this.rawSpan.Length;
				}
			}
			public UtilFsCandidates.TypedIndexReadOnlySpan<T> Slice(int start)
			{
				System.ReadOnlySpan<T> span = this.rawSpan.Slice(start);
				return new UtilFsCandidates.TypedIndexReadOnlySpan<T>(span);
			}
			public UtilFsCandidates.TypedIndexReadOnlySpan<T> Slice(int start, int length)
			{
				System.ReadOnlySpan<T> span = this.rawSpan.Slice(start, length);
				return new UtilFsCandidates.TypedIndexReadOnlySpan<T>(span);
			}
			public int GetReverseIndex(int _arg1, int offset)
			{
				// Uses the same from-end mapping as TypedIndexSpan: Length - offset - 1, with the
				// first argument unused.
				return this.rawSpan.Length - offset - 1;
			}
			public static UtilFsCandidates.TypedIndexReadOnlySpan<T> Empty
			{
				get {
					System.ReadOnlySpan<T> empty = System.ReadOnlySpan<T>.Empty;
					return new UtilFsCandidates.TypedIndexReadOnlySpan<T>(empty);
				}
			}
		}

		/// <summary>
		/// A wrapper around Memory&lt;T&gt; that can be stored on the heap; Span turns it into a
		/// TypedIndexSpan when items must be reached. Equality and hashing go to Memory&lt;T&gt;,
		/// which compares the backing object, start and length rather than the items, so wrappers
		/// over two separate arrays with equal contents are unequal.
		/// </summary>
		[System.Serializable]
		[CompilationMapping(SourceConstructFlags.ObjectType)]
		public readonly struct TypedIndexMemory<T> : System.IEquatable<TypedIndexMemory<T>>, System.Collections.IStructuralEquatable
		{
			[CompilationMapping(SourceConstructFlags.Field)]
			internal readonly System.Memory<T> rawMemory;
			[CompilationMapping(SourceConstructFlags.Field, 0)]
			public System.Memory<T> rawMemoryUnsafe {
				[System.Diagnostics.DebuggerNonUserCode]
				get {
					return this.rawMemory;
				}
			}
			public int GetHashCode(System.Collections.IEqualityComparer comp)
			{
				int num = 0;
				// num starts at 0, so the shifted terms add nothing and the result is the wrapped
				// memory's hash under comp plus a fixed constant.
				num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Memory<T>>(comp, this.rawMemory) + ((num << 6) + (num >> 2)));
				return num;
			}
			public override int GetHashCode()
			{
				// Passes the F# generic comparer, so both GetHashCode overloads give the same
				// value.
				System.Collections.IEqualityComparer genericEqualityComparer = LanguagePrimitives.GenericEqualityComparer;
				return this.GetHashCode(genericEqualityComparer);
			}
			public bool Equals(UtilFsCandidates.TypedIndexMemory<T> obj, System.Collections.IEqualityComparer comp)
			{
				return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Memory<T>>(comp, this.rawMemory, obj.rawMemory);
			}
			public bool Equals(object obj, System.Collections.IEqualityComparer comp)
			{
				if (obj is UtilFsCandidates.TypedIndexMemory<T> typedIndexMemory)
				{
					return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Memory<T>>(comp, this.rawMemory, typedIndexMemory.rawMemory);
				}
				return false;
			}

			public TypedIndexMemory(System.Memory<T> rawMemory)
			{
				this.rawMemory = rawMemory;
			}
			/// <summary>
			/// Builds a new span from the memory on each call, so it views the current contents.
			/// Slicing the memory and then taking Span reaches the same items as taking Span and
			/// then slicing it.
			/// </summary>
			public TypedIndexSpan<T> Span
			{
				get {
					return new TypedIndexSpan<T>(this.rawMemory.Span);
				}
			}
			public TypedIndexMemory<T> Slice(int start)
			{
				System.Memory<T> memory = this.rawMemory.Slice(start);
				return new UtilFsCandidates.TypedIndexMemory<T>(memory);
			}
			public TypedIndexMemory<T> Slice(int start, int length)
			{
				System.Memory<T> memory = this.rawMemory.Slice(start, length);
				return new UtilFsCandidates.TypedIndexMemory<T>(memory);
			}
			public int Length
			{
				get {
					return this.rawMemory.Length;
				}
			}
			public static TypedIndexMemory<T> Empty
			{
				get {
					System.Memory<T> empty = System.Memory<T>.Empty;
					return new TypedIndexMemory<T>(empty);
				}
			}
			public bool Equals(UtilFsCandidates.TypedIndexMemory<T> obj)
			{
				return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Memory<T>>(this.rawMemory, obj.rawMemory);
			}
			public override bool Equals(object obj)
			{
				if (obj is UtilFsCandidates.TypedIndexMemory<T> typedIndexMemory)
				{
					return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Memory<T>>(rawMemory, typedIndexMemory.rawMemory);
				}
				return false;
			}
		}

		/// <summary>
		/// The read-only counterpart of TypedIndexMemory, with the same pass-through, equality and
		/// hashing over a ReadOnlyMemory&lt;T&gt;.
		/// </summary>
		[System.Serializable]
		[CompilationMapping(SourceConstructFlags.ObjectType)]
		public readonly struct TypedIndexReadOnlyMemory<T> : System.IEquatable<TypedIndexReadOnlyMemory<T>>, System.Collections.IStructuralEquatable
		{
			[CompilationMapping(SourceConstructFlags.Field)]
			internal readonly System.ReadOnlyMemory<T> rawMemory;
			[CompilationMapping(SourceConstructFlags.Field, 0)]
			public System.ReadOnlyMemory<T> rawMemoryUnsafe {
				[System.Diagnostics.DebuggerNonUserCode]
				get {
					return this.rawMemory;
				}
			}
			public int GetHashCode(System.Collections.IEqualityComparer comp)
			{
				int num = 0;
				// Uses the same formula as TypedIndexMemory: the hash of the wrapped memory plus
				// the fixed constant, since num is 0 when it is shifted.
				num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.ReadOnlyMemory<T>>(comp, this.rawMemory) + ((num << 6) + (num >> 2)));
				return num;
			}
			public override int GetHashCode()
			{
				System.Collections.IEqualityComparer genericEqualityComparer = LanguagePrimitives.GenericEqualityComparer;
				return this.GetHashCode(genericEqualityComparer);
			}
			public bool Equals(UtilFsCandidates.TypedIndexReadOnlyMemory<T> obj, System.Collections.IEqualityComparer comp)
			{
				return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.ReadOnlyMemory<T>>(comp, this.rawMemory, obj.rawMemory);
			}
			public bool Equals(object obj, System.Collections.IEqualityComparer comp)
			{
				if (obj is UtilFsCandidates.TypedIndexReadOnlyMemory<T> typedIndexReadOnlyMemory)
				{
					return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.ReadOnlyMemory<T>>(comp, this.rawMemory, typedIndexReadOnlyMemory.rawMemory);
				}
				return false;
			}
			public TypedIndexReadOnlyMemory(System.ReadOnlyMemory<T> rawMemory)
			{
				this.rawMemory = rawMemory;
			}
			/// <summary>
			/// Produces a TypedIndexReadOnlySpan, so items can be read through this wrapper but not
			/// written.
			/// </summary>
			public TypedIndexReadOnlySpan<T> Span
			{
				get {
					return new TypedIndexReadOnlySpan<T>(this.rawMemory.Span);
				}
			}
			public TypedIndexReadOnlyMemory<T> Slice(int start)
			{
				System.ReadOnlyMemory<T> memory = this.rawMemory.Slice(start);
				return new UtilFsCandidates.TypedIndexReadOnlyMemory<T>(memory);
			}
			public TypedIndexReadOnlyMemory<T> Slice(int start, int length)
			{
				System.ReadOnlyMemory<T> memory = this.rawMemory.Slice(start, length);
				return new UtilFsCandidates.TypedIndexReadOnlyMemory<T>(memory);
			}
			public int Length
			{
				get {
					return this.rawMemory.Length;
				}
			}
			public static TypedIndexReadOnlyMemory<T> Empty
			{
				get {
					System.ReadOnlyMemory<T> empty = System.ReadOnlyMemory<T>.Empty;
					return new TypedIndexReadOnlyMemory<T>(empty);
				}
			}
			public bool Equals(UtilFsCandidates.TypedIndexReadOnlyMemory<T> obj)
			{
				return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.ReadOnlyMemory<T>>(this.rawMemory, obj.rawMemory);
			}
			public override bool Equals(object obj)
			{
				if (obj is UtilFsCandidates.TypedIndexReadOnlyMemory<T> typedIndexReadOnlyMemory)
				{
					return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.ReadOnlyMemory<T>>(rawMemory, typedIndexReadOnlyMemory.rawMemory);
				}
				return false;
			}
		}

		[CompilationMapping(SourceConstructFlags.Module)]
		public static class VTuple4
		{
			/// <summary>
			/// Adds two four-item tuples item by item, and each pair may have its own types, with
			/// the addition resolved at runtime. For example, (1, 2, 3, 4) and (10, 20, 30, 40)
			/// give (11, 22, 33, 44).
			/// </summary>
			[CompilationArgumentCounts(new int[] { 1, 1 })]
			public static System.ValueTuple<c, f, i, l> add<a, b, c, d, e, f, g, h, i, j, k, l>(System.ValueTuple<a, d, g, j> _arg2, System.ValueTuple<b, e, h, k> _arg1)
			{
				j first4 = _arg2.Item4;
				g first3 = _arg2.Item3;
				d first2 = _arg2.Item2;
				a first1 = _arg2.Item1;
				k second4 = _arg1.Item4;
				h second3 = _arg1.Item3;
				e second2 = _arg1.Item2;
				b second1 = _arg1.Item1;
				return new System.ValueTuple<c, f, i, l>(LanguagePrimitives.AdditionDynamic<a, b, c>(first1, second1), LanguagePrimitives.AdditionDynamic<d, e, f>(first2, second2), LanguagePrimitives.AdditionDynamic<g, h, i>(first3, second3), LanguagePrimitives.AdditionDynamic<j, k, l>(first4, second4));
			}

			/// <summary>
			/// Works like add, but each position uses the matching supplied two-argument function:
			/// op_Addition combines the first items and op_Addition3 the fourth. The functions can
			/// compute anything, not only sums.
			/// </summary>
			[CompilationArgumentCounts(new int[] { 1, 1 })]
			public static System.ValueTuple<c, f, i, l> addWith<a, b, c, d, e, f, g, h, i, j, k, l>(FSharpFunc<a, FSharpFunc<b, c>> op_Addition, FSharpFunc<d, FSharpFunc<e, f>> op_Addition1, FSharpFunc<g, FSharpFunc<h, i>> op_Addition2, FSharpFunc<j, FSharpFunc<k, l>> op_Addition3, System.ValueTuple<a, d, g, j> _arg2, System.ValueTuple<b, e, h, k> _arg1)
			{
				j first4 = _arg2.Item4;
				g first3 = _arg2.Item3;
				d first2 = _arg2.Item2;
				a first1 = _arg2.Item1;
				k second4 = _arg1.Item4;
				h second3 = _arg1.Item3;
				e second2 = _arg1.Item2;
				b second1 = _arg1.Item1;
				return new System.ValueTuple<c, f, i, l>(FSharpFunc<a, b>.InvokeFast<c>(op_Addition, first1, second1), FSharpFunc<d, e>.InvokeFast<f>(op_Addition1, first2, second2), FSharpFunc<g, h>.InvokeFast<i>(op_Addition2, first3, second3), FSharpFunc<j, k>.InvokeFast<l>(op_Addition3, first4, second4));
			}

		}

		/// <summary>
		/// Holds one SharedArrayPool for each element type T, created by the static constructor.
		/// </summary>
		[System.Serializable]
		[CompilationMapping(SourceConstructFlags.ObjectType)]
		internal class IArrayPoolImplCache<T>
		{
			
			internal static IArrayPool<T> empty;
			internal static int initialized;

			static IArrayPoolImplCache()
			{
				IArrayPoolImplCache<T>.empty = new SharedArrayPool<T>();
				IArrayPoolImplCache<T>.initialized = 1;
			}

			
			internal static IArrayPool<T> Empty {
				get {
					// initialized is set only after empty is assigned. A read that arrives here
					// before the static constructor has finished, such as during recursive
					// initialization, therefore fails through FailStaticInit instead of returning
					// null.
					if (IArrayPoolImplCache<T>.initialized < 1)
					{
						LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
					}
					return IArrayPoolImplCache<T>.empty;
				}
			}
		}

		[System.Serializable]
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		[CompilationMapping(SourceConstructFlags.Closure)]
		internal sealed class SharedArrayPool<T> : IArrayPool<T>
		{
		    /// <summary>
		    /// Rent may return an array longer than minimumLength, so the holders below track their
		    /// own length or count rather than relying on the array's length.
		    /// </summary>
		    T[] IArrayPool<T>.Rent(int minimumLength) =>
				System.Buffers.ArrayPool<T>.Shared.Rent(minimumLength);
		    /// <summary>
		    /// Returns the array without clearing it, so a later Rent can hand back an array that
		    /// still holds old items.
		    /// </summary>
		    void IArrayPool<T>.Return(T[] array) =>
				System.Buffers.ArrayPool<T>.Shared.Return(array);
		}

		/// <summary>
		/// Owns one pooled array, of which only the first length items are in use.
		/// </summary>
		[System.Serializable]
		[CompilationMapping(SourceConstructFlags.ObjectType)]
		public class PooledArrayHolder<T> : System.IDisposable
		{
			[CompilationMapping(SourceConstructFlags.Field)]
			internal IArrayPool<T> pool;
			[CompilationMapping(SourceConstructFlags.Field)]
			internal int length;
			[CompilationMapping(SourceConstructFlags.Field)]
			internal T[] buf;

			public int Length => this.length;
			public System.Span<T> Span
			{
				get {
					// Slicing to length hides the extra slots a rented array may carry. Once
					// ownership has been taken or the holder disposed, buf is null and this
					// throws.
					return null == buf ? throw new Exception("already lost ownership") : new System.Span<T>(buf).Slice(0, length);
				}
			}
			public UtilFsCandidates.TypedIndexSpan<T> TypedIndexSpan
			{
				get {
					return null == buf ?
						throw new Exception("already lost ownership") :
						new UtilFsCandidates.TypedIndexSpan<T>(buf.AsSpan()).Slice(0, length);
				}
			}
			/// <summary>
			/// After this call Dispose no longer returns the array, so the caller holds it and
			/// decides whether it goes back to the pool.
			/// </summary>
			public T[] TakeBufferOwnership()
			{
				if (null == buf) throw new Exception("already lost ownership");
				T[] ownedBuf = this.buf;
				this.buf = null;
				return ownedBuf;
			}
			void System.IDisposable.Dispose()
			{
				// buf is cleared before Return, so a second Dispose, or one after
				// TakeBufferOwnership, does nothing and the array is never returned twice.
				if (null != this.buf)
				{
					T[] buf = this.buf;
					this.buf = null;
					this.pool.Return(buf);
				}
			}
		}

		/// <summary>
		/// A growable list kept in a pooled array: the first count items of buf are in use and the
		/// rest is spare room.
		/// </summary>
		[System.Serializable]
		[CompilationMapping(SourceConstructFlags.ObjectType)]
		public class PooledResizeArray<T> : System.IDisposable
		{
			[CompilationMapping(SourceConstructFlags.Field)]
			internal IArrayPool<T> pool;
			[CompilationMapping(SourceConstructFlags.Field)]
			internal int count;
			[CompilationMapping(SourceConstructFlags.Field)]
			internal T[] buf;

			public int Count => this.count;
			/// <summary>
			/// Views the current buf without checking ownership. If a later Add or AddRange grows
			/// the list, the items move to a new array, and a span taken earlier still views the
			/// old array that went back to the pool.
			/// </summary>
			public System.Span<T> SpanUnsafe => 
				new System.Span<T>(this.buf, 0, this.count);

			public T this[int i]
			{
				get {
					// Only the upper bound is checked against count, so the spare slots past count
					// cannot be reached here. A negative index is left to the array's own check.
					return i >= this.count ? throw new IndexOutOfRangeException() : this.buf[i];
				}
				set {
					if (i >= this.count) throw new IndexOutOfRangeException();
					this.buf[i] = value;
				}
			}
			public void Add(T t)
			{
				if (null == buf)
					throw new Exception("either disposed or ownership already transfered");
				else if (this.count >= this.buf.Length)
				{
					// When the list is full, this rents at least twice the current length, copies
					// the count items over and returns the old array. For example, with count 4
					// and length 4 it asks for Rent(8) and copies 4 items.
					T[] newBuff = this.pool.Rent(2 * this.buf.Length);
					Array.Copy(this.buf, newBuff, this.count);
					this.pool.Return(this.buf);
					this.buf = newBuff;
				}
				this.buf[this.count] = t;
				++this.count;
			}
			public void AddRange(T[] ts)
			{
				if (null == buf)
					throw new Exception("either disposed or ownership already transfered");
				else if (this.count + ts.Length > this.buf.Length)
				{
					// The new size doubles until everything fits. With count 5, length 8 and 20
					// new items, 16 is too small for 25 items, so 32 is rented.
					int newBuffLen = 2 * this.buf.Length;
					while (this.count + ts.Length > newBuffLen)
						newBuffLen *= 2;

					T[] newBuff = this.pool.Rent(newBuffLen);
					Array.Copy(this.buf, newBuff, this.count);
					this.pool.Return(this.buf);
					this.buf = newBuff;
				}
				// Appends the items after the existing ones; the items of ts are copied and ts
				// itself is not kept.
				Array.Copy(ts, 0, this.buf, this.count, ts.Length);
				this.count += ts.Length;
			}
			/// <summary>
			/// Returns the whole rented array, which may be longer than Count. count is not reset,
			/// so Count still gives the number of valid items after this call.
			/// </summary>
			public T[] TakeBufferOwnership()
			{
				if (null == buf) throw new Exception("either disposed or ownership already transfered");
				T[] ownedBuf = this.buf;
				this.buf = null;
				return ownedBuf;
			}
			void System.IDisposable.Dispose()
			{
				// As in PooledArrayHolder, buf is cleared first, so repeated Dispose calls or a
				// Dispose after the ownership transfer do nothing.
				if (null != this.buf)
				{
					T[] buf = this.buf;
					this.buf = null;
					this.pool.Return(buf);
				}
			}
		}

		/// <summary>
		/// The source of rented arrays used by both holders, so each can be given its own pool;
		/// IArrayPoolImplCache keeps a SharedArrayPool implementation for each type.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.ObjectType)]
		public interface IArrayPool<T>
		{
			T[] Rent(int minimumLength);
			void Return(T[] array);
		}

	}
}
