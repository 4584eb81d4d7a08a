// Stand-in for Android's main looper as MAUI sees it: one UI thread that runs posted work in
// order, with a SynchronizationContext so awaits in handlers come back to it, and MAUI's dispatcher
// and timers on top of it.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace MauiAndroidHost
{
    public sealed class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback Callback, object State)> queue = new();
        readonly Thread thread;

        /// <summary>Raised with an exception that escaped work on the UI thread (a crash on a phone).</summary>
        public event Action<Exception> Crashed;

        public UiThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in queue.GetConsumingEnumerable())
            {
                try { callback(state); }
                catch (Exception e) { Crashed?.Invoke(e); }
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            if (!queue.IsAddingCompleted) queue.Add((d, state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent) { d(state); return; }
            Invoke(() => d(state)).GetAwaiter().GetResult();
        }

        public void Post(Action action) => Post(_ => action(), null);

        /// <summary>Runs the function on the UI thread and hands back its result.</summary>
        public Task<T> Invoke<T>(Func<T> func)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(() => { try { done.SetResult(func()); } catch (Exception e) { done.SetException(e); } });
            return done.Task;
        }

        public Task Invoke(Action action) => Invoke(() => { action(); return true; });

        public Task<T> Invoke<T>(Func<Task<T>> func) => Invoke<Task<T>>(func).Unwrap();

        public void Stop() => queue.CompleteAdding();
    }

    sealed class UiDispatcher(UiThread ui) : IDispatcher, IDispatcherProvider
    {
        public bool IsDispatchRequired => !ui.IsCurrent;
        public bool Dispatch(Action action) { ui.Post(action); return true; }
        public bool DispatchDelayed(TimeSpan delay, Action action)
        {
            Task.Delay(delay).ContinueWith(_ => ui.Post(action));
            return true;
        }
        public IDispatcherTimer CreateTimer() => new UiTimer(this);
        public IDispatcher GetForCurrentThread() => this;
    }

    sealed class UiTimer(UiDispatcher dispatcher) : IDispatcherTimer
    {
        Timer timer;
        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => timer != null;
        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            timer = new Timer(_ => dispatcher.Dispatch(() =>
            {
                if (!IsRunning) return;
                if (!IsRepeating) Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
        }
    }
}
