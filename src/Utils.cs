using System.Threading;

namespace GovDataVisApp
{
    public class Utils
    {
        /// <summary>
        /// Blocks the calling thread for ms milliseconds; the event is never set, so the wait
        /// always runs the full time.
        /// </summary>
        public static void Sleep(int ms)
        {
            // Sleep blocks the UI thread.  ManualResetEvent.WaitOne is a WinRT supported way to sleep.
            using (var sleepEvent = new ManualResetEvent(false))
            {
                sleepEvent.WaitOne(ms);
            }
        }
    }
}
