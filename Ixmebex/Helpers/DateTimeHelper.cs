using System;

namespace Ixmebex.Helpers
{
    public class DateTimeHelper
    {
        /// <summary>
        /// Ties return A. Comparison uses ticks only, so Kind is ignored.
        /// </summary>
        public static DateTime Max(DateTime A, DateTime B)
        {
            // Returns the LATEST of A,B in Time (hence the MAX function)

            if (A >= B)
                return A;
            else
                return B;
        }

     }
}
