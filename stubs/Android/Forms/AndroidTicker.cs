// Stand-in for the animation ticker of Xamarin.Forms.Platform.Android: while animations run it
// signals the animation manager about 60 times a second on the UI loop.
using System.Threading;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class AndroidTicker : Ticker
    {
        const int FrameMilliseconds = 16;
        Timer m_Timer;
        int m_FramePending;

        protected override void EnableTimer()
        {
            m_Timer?.Dispose();
            m_Timer = new Timer(_ =>
            {
                // One frame at a time: a slow frame is not queued up behind another.
                if (Interlocked.Exchange(ref m_FramePending, 1) == 0)
                    Screen.Loop.Post(__ =>
                    {
                        m_FramePending = 0;
                        SendSignals();
                    }, null);
            }, null, FrameMilliseconds, FrameMilliseconds);
        }

        protected override void DisableTimer()
        {
            m_Timer?.Dispose();
            m_Timer = null;
        }
    }
}
