using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Da.Shared
{
    /// A node of the open-project dialog's tree: an opened folder or an opened XER file.
    public interface IOpenedDatasetNode
    {
        int Id { get; }
    }
}

namespace Da.Cs
{
    /// Runs one operation at a time: a new request cancels the running one; only the latest request's result is fresh.
    public class TaskDebouncer<T>
    {
        public readonly struct Result
        {
            public Result(bool isFresh, T value) { IsFresh = isFresh; Value = value; }
            public bool IsFresh { get; }
            public T Value { get; }
        }

        readonly object sync = new object();
        CancellationTokenSource cts;
        int generation;
        Task processing = Task.CompletedTask;

        /// The operation now running (a completed task when none runs).
        public Task Processing { get { lock (sync) return processing; } }

        /// Cancels the running operation and runs `operation` after it; its result is fresh unless a later request came.
        public Task<Result> TryExecute(Func<CancellationToken, Task<T>> operation)
        {
            lock (sync)
            {
                cts?.Cancel();
                var myCts = cts = new CancellationTokenSource();
                var myGeneration = ++generation;
                var previous = processing;
                async Task<Result> run()
                {
                    try { await previous; } catch { }
                    myCts.Token.ThrowIfCancellationRequested();
                    var value = await operation(myCts.Token);
                    lock (sync) return new Result(myGeneration == generation && !myCts.IsCancellationRequested, value);
                }
                var task = run();
                processing = task;
                return task;
            }
        }

        /// Cancels the running operation, if any.
        public void Cancel()
        {
            lock (sync) { cts?.Cancel(); generation++; }
        }

        /// Forgets a finished operation, so that the next one starts afresh.
        public void ClearIdle()
        {
            lock (sync) { if (processing.IsCompleted) processing = Task.CompletedTask; }
        }
    }

    /// A `TaskDebouncer` per key: operations for one key run one after the other, the latest cancelling the running one.
    public class TaskDebouncerByKey<T, TKey>
    {
        readonly object sync = new object();
        readonly Dictionary<TKey, TaskDebouncer<T>> debouncers = new Dictionary<TKey, TaskDebouncer<T>>();

        TaskDebouncer<T> debouncerFor(TKey key)
        {
            lock (sync)
            {
                if (!debouncers.TryGetValue(key, out var debouncer))
                    debouncers[key] = debouncer = new TaskDebouncer<T>();
                return debouncer;
            }
        }

        public Task<TaskDebouncer<T>.Result> TryExecute(Func<CancellationToken, Task<T>> operation, TKey key) =>
            debouncerFor(key).TryExecute(operation);

        /// The operation now running for `key`.
        public Task ProcessingForKey(TKey key) => debouncerFor(key).Processing;

        /// Every operation now running.
        public Task Processing
        {
            get
            {
                lock (sync)
                {
                    var tasks = new List<Task>();
                    foreach (var debouncer in debouncers.Values) tasks.Add(debouncer.Processing);
                    return Task.WhenAll(tasks);
                }
            }
        }

        public void Cancel()
        {
            lock (sync) foreach (var debouncer in debouncers.Values) debouncer.Cancel();
        }

        /// Forgets the keys whose operations have finished.
        public void ClearIdle()
        {
            lock (sync)
            {
                var idle = new List<TKey>();
                foreach (var pair in debouncers) if (pair.Value.Processing.IsCompleted) idle.Add(pair.Key);
                foreach (var key in idle) debouncers.Remove(key);
            }
        }
    }
}
