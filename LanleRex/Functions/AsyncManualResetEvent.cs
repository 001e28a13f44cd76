/*
 * Lets async code await a signal that stays raised until reset: WaitAsync returns the current
 * task, Set completes it and Reset swaps in a new one.
 */
using System.Threading;
using System.Threading.Tasks;

namespace LanleRex.Functions
{
    public class AsyncManualResetEvent
    {
        private volatile TaskCompletionSource<bool> m_tcs = new TaskCompletionSource<bool>();

        public Task WaitAsync() { return m_tcs.Task; }

        public void Set()
        {
            var tcs = m_tcs;
            // TrySetResult runs on a pool thread, so waiters' continuations can start there rather
            // than inside Set. Set still blocks until the task has completed.
            Task.Factory.StartNew(s => ((TaskCompletionSource<bool>)s).TrySetResult(true),
                tcs, CancellationToken.None, TaskCreationOptions.PreferFairness, TaskScheduler.Default);
            tcs.Task.Wait();
        }

        public void Reset()
        {
            var tcs = m_tcs;
            // The swap happens only if the task is completed and no other thread replaced it
            // first; otherwise the field is reread and tried again.
            while (tcs.Task.IsCompleted && Interlocked.CompareExchange(ref m_tcs, new TaskCompletionSource<bool>(), tcs) != tcs) 
                tcs = m_tcs;
        }
    }
}
