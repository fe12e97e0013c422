/*
 * Lets exactly one caller, even across threads, see true; the flag is swapped atomically.
 */
namespace Calnotor.Common
{
    using System.Threading;

    public class RunOnceGuard
    {
        private int m_IsFirstRun = 1;

        public bool IsFirstRun()
        {
            return Interlocked.Exchange(ref m_IsFirstRun, 0) == 1;
        }
    }
}
