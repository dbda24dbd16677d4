// Stand-in for FSharp.Collections.ParallelSeq (not served by any registry): the members the code calls, done in
// parallel over PLINQ.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Core;

namespace FSharp.Collections.ParallelSeq
{
    public static class PSeqModule
    {
        static ParallelQuery<T> toParallel<T>(IEnumerable<T> source) => source as ParallelQuery<T> ?? source.AsParallel();

        /// Keeps the order of the source in the results.
        public static ParallelQuery<T> ordered<T>(IEnumerable<T> source) => toParallel(source).AsOrdered();

        public static ParallelQuery<T> withCancellation<T>(CancellationToken token, IEnumerable<T> source) =>
            toParallel(source).WithCancellation(token);

        public static ParallelQuery<U> mapi<T, U>(FSharpFunc<int, FSharpFunc<T, U>> mapping, IEnumerable<T> source)
        {
            var f = OptimizedClosures.FSharpFunc<int, T, U>.Adapt(mapping);
            return toParallel(source).Select((x, i) => f.Invoke(i, x));
        }
    }
}
