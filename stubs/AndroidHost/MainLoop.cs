// Stand-in for Android's main (UI) thread and its Looper/Handler: a single-threaded
// SynchronizationContext that runs posts and timers only while someone pumps it (a test, or the
// text screen), on a clock that can be moved forward (Advance) for countdowns.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace AndroidHost
{
    public sealed class MainLoop : SynchronizationContext
    {
        sealed class Timer { public DateTime Due; public TimeSpan Interval; public Func<bool> Callback; public long Order; }

        readonly object gate = new object();
        readonly Queue<(SendOrPostCallback callback, object state)> posts = new Queue<(SendOrPostCallback, object)>();
        readonly List<Timer> timers = new List<Timer>();
        long timerOrder;
        int outstanding;

        public MainLoop(TimeSpan offset = default)
        {
            Offset = offset;
            Thread = Thread.CurrentThread;
        }

        /// <summary>The thread that is the main thread: the one that pumps (or made) the loop.</summary>
        public Thread Thread { get; private set; }
        public bool IsMainThread => Thread.CurrentThread == Thread;

        /// <summary>How far the loop's clock is ahead of real time (grows with Advance).</summary>
        public TimeSpan Offset { get; private set; }
        public DateTime Now => DateTime.Now + Offset;

        /// <summary>async void methods started on the loop and not yet finished.</summary>
        public int OutstandingOperations => Volatile.Read(ref outstanding);
        public int QueuedPosts { get { lock (gate) return posts.Count; } }
        public int PendingTimers { get { lock (gate) return timers.Count; } }

        // Hooks of the device (Phone): after every step (page bookkeeping), when nothing else is ready
        // (answer an alert; true if it did something), whether the user must act, and app errors.
        internal Action AfterStep = () => { };
        internal Func<bool> WhenIdle = () => false;
        internal Func<bool> WaitingForUser = () => false;
        internal Action<Exception> OnError = e => Console.WriteLine(e);

        public override SynchronizationContext CreateCopy() => this;

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (gate) { posts.Enqueue((d, state)); Monitor.PulseAll(gate); }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsMainThread) { d(state); return; }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
                done.Wait();
                if (error != null) throw error;
            }
        }

        public override void OperationStarted() { lock (gate) { outstanding++; Monitor.PulseAll(gate); } }
        public override void OperationCompleted() { lock (gate) { outstanding--; Monitor.PulseAll(gate); } }

        /// <summary>Device.StartTimer: the callback runs on the loop every interval while it returns true.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (gate)
            {
                timers.Add(new Timer { Due = Now + interval, Interval = interval, Callback = callback, Order = timerOrder++ });
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Runs posts and due timers until none is queued and no async void operation is
        /// outstanding (waiting for those that wait on I/O); returns early when an alert waits for the
        /// user. Timers not yet due are not waited for.</summary>
        public void RunUntilIdle(TimeSpan? timeout = null) =>
            Run(() => OutstandingOperations == 0, timeout ?? TimeSpan.FromSeconds(60), block: true, conditionFirst: false);

        /// <summary>Pumps until the condition holds; TimeoutException (saying what is still going on) if not within timeout.</summary>
        public void RunUntil(Func<bool> condition, TimeSpan timeout) =>
            Run(condition, timeout, block: true, conditionFirst: true);

        /// <summary>Runs what is ready now (posts, due timers), without waiting for anything.</summary>
        public void RunPending() => Run(() => true, TimeSpan.FromSeconds(60), block: false, conditionFirst: false);

        /// <summary>Moves the clock forward, running the timers that fall due in order (repeating ones
        /// as often as they fall due), then pumps until idle.</summary>
        public void Advance(TimeSpan by)
        {
            var end = Offset + by;
            while (true)
            {
                Timer next;
                lock (gate) next = timers.OrderBy(t => t.Due).ThenBy(t => t.Order).FirstOrDefault();
                if (next == null || next.Due > DateTime.Now + end) break;
                var needed = next.Due - DateTime.Now;
                if (needed > Offset) Offset = needed;
                RunPending();
            }
            Offset = end;
            RunUntilIdle();
        }

        void Run(Func<bool> done, TimeSpan timeout, bool block, bool conditionFirst)
        {
            var deadline = DateTime.UtcNow + timeout;
            var previous = Current;
            Thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            try
            {
                while (true)
                {
                    int seen = OutstandingOperations;
                    Step(AfterStep);
                    if (conditionFirst && done()) return;
                    if (RunDueTimer() || RunPost()) continue;
                    if (WhenIdle()) continue;
                    if (!conditionFirst && done()) return;
                    if (WaitingForUser())
                    {
                        if (conditionFirst) throw new TimeoutException("The condition is not met and an alert is waiting for the user to answer. " + Describe());
                        return;
                    }
                    if (!block) return;
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero)
                        throw new TimeoutException((conditionFirst ? "The condition was not met" : "The main loop did not become idle") + $" within {timeout.TotalSeconds:0.#} s. " + Describe());
                    // Sleep until a post or an operation's end (they pulse), the next timer, or 50 ms
                    // (a condition may change on another thread without telling).
                    lock (gate)
                    {
                        if (posts.Count > 0 || outstanding != seen) continue;
                        var wait = left < TimeSpan.FromMilliseconds(50) ? left : TimeSpan.FromMilliseconds(50);
                        foreach (var t in timers) { var d = t.Due - Now; if (d < wait) wait = d; }
                        if (wait > TimeSpan.Zero) Monitor.Wait(gate, wait < TimeSpan.FromMilliseconds(1) ? TimeSpan.FromMilliseconds(1) : wait);
                    }
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }

        string Describe() =>
            $"{OutstandingOperations} async operation(s) outstanding, {QueuedPosts} post(s) queued, {PendingTimers} timer(s) pending." +
            (Phone.Loop == this ? " Screen: " + Phone.DescribeState() : "");

        bool RunPost()
        {
            (SendOrPostCallback callback, object state) item;
            lock (gate)
            {
                if (posts.Count == 0) return false;
                item = posts.Dequeue();
            }
            Step(() => item.callback(item.state));
            return true;
        }

        bool RunDueTimer()
        {
            Timer timer;
            lock (gate)
            {
                var now = Now;
                timer = timers.Where(t => t.Due <= now).OrderBy(t => t.Due).ThenBy(t => t.Order).FirstOrDefault();
                if (timer == null) return false;
                timers.Remove(timer);
            }
            bool again = false;
            Step(() => again = timer.Callback());
            if (again)
                lock (gate) { timer.Due += timer.Interval <= TimeSpan.Zero ? TimeSpan.FromMilliseconds(1) : timer.Interval; timers.Add(timer); }
            return true;
        }

        void Step(Action action)
        {
            try { action(); }
            catch (Exception e) { OnError(e); }
        }

    }
}
