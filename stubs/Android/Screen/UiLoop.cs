// Stand-in for the Android main looper (android.os.Looper of the UI thread, as used by
// Xamarin.Forms.Platform.Android): the one thread that runs all UI work. It is the
// SynchronizationContext of that thread, so await continuations come back to it, and it counts the
// async void handlers still running so the screen knows when the app has settled.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class UiLoop : SynchronizationContext
    {
        readonly object m_Gate = new object();
        readonly Queue<KeyValuePair<SendOrPostCallback, object>> m_Queue = new Queue<KeyValuePair<SendOrPostCallback, object>>();
        int m_Outstanding;
        int m_ThreadId = -1;
        bool m_Woken;

        public bool IsUiThread => Environment.CurrentManagedThreadId == m_ThreadId;

        /// <summary>
        /// Async void methods started on this loop that have not finished yet.
        /// </summary>
        public int Outstanding => Volatile.Read(ref m_Outstanding);

        /// <summary>
        /// Makes the calling thread the UI thread.
        /// </summary>
        public void Attach()
        {
            m_ThreadId = Environment.CurrentManagedThreadId;
            Volatile.Write(ref m_Outstanding, 0);
            SetSynchronizationContext(this);
        }

        public void AttachIfUnset()
        {
            if (m_ThreadId == -1)
                Attach();
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (m_Gate)
            {
                m_Queue.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
                Monitor.PulseAll(m_Gate);
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsUiThread)
            {
                d(state);
                return;
            }

            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(_ =>
                {
                    try
                    {
                        d(state);
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                }, null);
                done.Wait();
            }

            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref m_Outstanding);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref m_Outstanding);
        }

        /// <summary>
        /// Runs the oldest queued piece of work; an exception it throws goes to onError. False
        /// when nothing was queued.
        /// </summary>
        public bool RunOne(Action<Exception> onError)
        {
            KeyValuePair<SendOrPostCallback, object> work;
            lock (m_Gate)
            {
                if (m_Queue.Count == 0)
                    return false;
                work = m_Queue.Dequeue();
            }

            try
            {
                work.Key(work.Value);
            }
            catch (Exception e)
            {
                onError(e);
            }

            return true;
        }

        /// <summary>
        /// Waits until work is queued, Wake is called or the time is up.
        /// </summary>
        public void Wait(int milliseconds)
        {
            lock (m_Gate)
            {
                if (m_Queue.Count == 0 && !m_Woken)
                    Monitor.Wait(m_Gate, milliseconds);
                m_Woken = false;
            }
        }

        public void Wake()
        {
            lock (m_Gate)
            {
                m_Woken = true;
                Monitor.PulseAll(m_Gate);
            }
        }
    }
}
