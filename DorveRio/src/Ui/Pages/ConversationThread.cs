using System;
namespace DorveRio.Ui.Pages
{
    using System.Threading;
    using System.Threading.Tasks;

    using DorveRio.Common;
    using DorveRio.Sync;

    public static class ConversationThread
    {
        private static ConversationSyncThread m_Thread;
        public static void Start()
        {
            // Stops any existing job first so only one sync loop runs at a time.
            if (m_Thread != null)
            {
                m_Thread.Stop();
                m_Thread = null;
            }
            m_Thread = new ConversationSyncThread();
            m_Thread.Start();
        }
        public static void Stop()
        {
            if (m_Thread != null)
            {
                m_Thread.Stop();
                m_Thread = null;
            }
        }
    }
    public class ConversationSyncThread
    {
        private CancellationTokenSource m_Cancel;
        private Task m_Task;
        public ConversationSyncThread()
        {
        }
        public void Start()
        {
            // A second Start on the same instance is ignored while a task exists.
            if (m_Task != null)
            {
                return;
            }
            m_Cancel = new CancellationTokenSource();
            m_Task = Task.Run(new Action(Execute));
        }
        public void Stop()
        {
            if (m_Task == null)
            {
                return;
            }
            // The running task is not awaited; it stops at its next wait on the token.
            m_Cancel.Cancel();
            m_Cancel = null;
            m_Task = null;
        }
        private void Execute()
        {
            var token = m_Cancel.Token;
            var synchronizer = new DataSynchronizer();
            string obj;
            // The first sync runs at once; a failure there is logged and the loop still starts.
            try
            {
                synchronizer.SyncConversation(out obj);
            }
            catch (Exception exception)
            {
                SaveErrorJournal.SaveError(exception.Message);
            }
            // Waits up to 60000 ms (one minute) between syncs; a cancel signals the handle and
            // ends the loop at once.
            while (!token.WaitHandle.WaitOne(60000))
            {
                try
                {
                    synchronizer.SyncConversation(out obj);
                }
                catch (Exception exception)
                {
                    // Only the message is logged and the loop keeps going, so one failed sync does
                    // not stop later ones.
                    SaveErrorJournal.SaveError(exception.Message);
                }
            }
        }
    }
}
