using System;

namespace DorveRio.GPS
{
    /// <summary>
    /// Keeps at most one background tracker for the whole app.
    /// </summary>
    public static class GPSBackgroundTracking
    {
        static GPSBackgroundThread m_Thread;
        /// <summary>
        /// Lowest interval that GPSBackgroundThread accepts.
        /// </summary>
        public static readonly TimeSpan MinTrackingInterval = TimeSpan.FromMinutes(1.0);

        public static Boolean IsRunning()
        {
            return m_Thread != null;
        }

        public static void Start(long userId, TimeSpan trackingInterval, TimeSpan startTime, TimeSpan endTime)
        {
            if (userId <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(userId));
            }
            // Stops any running tracker first, so a new call replaces the old settings.
            if (m_Thread != null)
            {
                m_Thread.Stop();
                m_Thread = null;
            }

            // userId is only checked here and is not passed on to the thread.
            m_Thread = new GPSBackgroundThread(trackingInterval, startTime, endTime);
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
}
