/*
 * Computes a floating-point remainder whose sign follows the dividend.
 */
using System;

namespace Ixmebex.Helpers
{
    class Maths
    {
        public static double fmod(double x, double y)
        {
            // http://stackoverflow.com/questions/10328033/behavior-of-modulus-in-c-sharp

            if (y == 0)
            {
                return double.NaN;
            }
            else
            {
                // Example: fmod(-7, 3) = -7 - 3 * Truncate(-2.33) = -1.
                return x - y * Math.Truncate(x / y);
            }
        }
    }


}
