/*
 * Tells whether more than a given number of milliseconds has passed since a local time.
 */
using System;

namespace KLP
{ 
    class Utils
    {
        public static bool IsExpiredMilliSecondsFromNow(DateTime dateTime, long time)
        {
            TimeSpan differ = DateTime.Now.Subtract(dateTime);
            // One tick is 100 ns, so milliseconds × 10,000 gives ticks. The check is strict, so a
            // time exactly at the limit is not expired, and a future time never is.
            TimeSpan limit = new TimeSpan(time * 10 * 1000);
            
            return (differ > limit);
        }
    }
}
