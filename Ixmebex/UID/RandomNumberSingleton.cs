/*
 * Supplies random numbers from one shared instance, created by a static field initializer, that
 * seeds a subtractive lagged generator from the Windows performance counter. The public static
 * properties all route to that instance: _Ran3 yields a value in [0, 1) from a 55-slot table,
 * _RandomUInt32 scales it to a nonzero 32-bit value, and _RandomInt64 and _RandomUInt64 join two
 * such draws. The table and indices are shared by every caller and guarded by a lock inside _Ran3.
 * The ToBase64 helpers turn numbers into Base64 text with the padding removed.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace Ixmebex.UID
{
    //
    // Singleton for generating a random UInt32/Int64 number.
    //
    // We use the processors cycle counter to obtain a seed,
    // because the standard .NET numeric generator is not very
    // effective for our purpose.  It is based on the current time,
    // and will return too thin a range of values as time moves on.
    //
    // The inter-process/inter-machine uniqueness of our UIDs
    // will be greatly facilitated by using this this mechanism.
    //
    public sealed class RandomNumberSingleton
    {
        static readonly RandomNumberSingleton s_RandomNumberInstance = new RandomNumberSingleton();
        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceCounter(out long perfcount);
        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceFrequency(out long freq);

        private int m_Ran3inext = 0;
        private int m_Ran3inextp = 0;
        private int m_Ran3iff = 0;
        private int[] m_Ran3ma = new int[56];

        private RandomNumberSingleton()
        {
            SeedRandomNumberGenerator();
        }

        private void SeedRandomNumberGenerator()
        {
            long nClockTicks = 0;
            QueryPerformanceCounter(out nClockTicks);
            // Keeps the low 31 bits of the tick count; for example, ticks 0x100000005 give seed 5.
            int nRandomSeed = (int)(nClockTicks & Int32.MaxValue);

            // -ve number acts same to Ran3 as a new seed
            Debug.Assert(nRandomSeed != 0);
            // Negating the seed makes _Ran3 rebuild its table.
            int nSeed = -(nRandomSeed & Int32.MaxValue);
            _Ran3(nSeed);
        }

        #region Properties

        public static Int64 NewInt64
        {
            get { return s_RandomNumberInstance._RandomInt64(); }
        }

        public static Int64 NewUInt32
        {
            // Gives the 1..UInt32.MaxValue result of _RandomUInt32, widened to Int64.
            get { return s_RandomNumberInstance._RandomUInt32(); }
        }

        public static double Ran3
        {
            get { return s_RandomNumberInstance._Ran3(0); }
        }

        #endregion Properties
        #region Conversions

        public static string ToBase64(Int64 n64)
        {
            Byte[] rdat = BitConverter.GetBytes(n64);

            string sOut = Convert.ToBase64String(rdat);
            // Eight bytes, in BitConverter's machine byte order, encode to 12 characters ending in
            // one '='; stripping it leaves 11, so a decoder must add the padding back.
            sOut = sOut.Replace("=", "");

            return sOut;
        }

        public static string ToBase64(Int32 n32)
        {
            Byte[] rdat = BitConverter.GetBytes(n32);

            string sOut = Convert.ToBase64String(rdat);
            // Four bytes encode to 8 characters with two '=' pads, leaving 6.
            sOut = sOut.Replace("=", "");

            return sOut;
        }

        #endregion Conversions
        #region Implementation

        #region Random Number Generators

        public UInt32 _RandomUInt32()
        {
            double random = _Ran3(0);

            // For example, a draw of 0.5 gives 2147483647.5, truncated to 2147483647.
            UInt32 nRandom = (UInt32)(UInt32.MaxValue * random) & UInt32.MaxValue;

            // Zero arises only when the draw is exactly 0, so this reseeds from the counter and
            // draws once more.
            if (nRandom == 0)
            {
                DebugWriteStackTrace(10);
                SeedRandomNumberGenerator();
                random = _Ran3(0);
                nRandom = (UInt32)(UInt32.MaxValue * random) & UInt32.MaxValue;
            }
            Debug.Assert(nRandom != 0);
            return nRandom;
        }

        public UInt64 _RandomUInt64()
        {
            UInt64 nRandom1 = _RandomUInt32(); //always +ve
            UInt64 nRandom2 = _RandomUInt32(); //always +ve

            return (nRandom2 << 32) | nRandom1;
        }

        public Int64 _RandomInt64()
        {
            UInt64 nLow32 = _RandomUInt32();
            // Clearing bit 31 of the high half keeps the result non-negative, and the nonzero low
            // half keeps it above zero.
            UInt64 nHigh32 = _RandomUInt32() & unchecked((UInt64)Int32.MaxValue); //+ve sense

            return (((Int64)nHigh32) << 32) | (Int64)nLow32;
        }

        public double _Ran3(int idum)
        {
            // Serializes all callers on the shared table and indices.
            lock (this)
            {
                int j;
                int i;
                int mk;
                int ii;
                int id;

                // Rebuilds on the first call or on any negative argument.
                if ((idum < 0) || (m_Ran3iff == 0))
                {
                    m_Ran3iff = 1;
                    mk = Math.Abs(161803398 - Math.Abs(idum));
                    mk = mk % 1000000000;
                    m_Ran3ma[55] = mk;
                    id = 1;
                    for (i = 1; i <= 54; i++)
                    {
                        // Scatters the initial values through slots 1..55 in steps of 21; slot 0
                        // is never used.
                        ii = (21 * i) % 55;
                        m_Ran3ma[ii] = id;
                        id = mk - id;
                        if (id < 0)
                        {
                            id = id + 1000000000;
                        }
                        mk = m_Ran3ma[ii];
                    }
                    // Four passes mix each slot with the one 31 places ahead before any output.
                    for (j = 0; j < 4; j++)
                    {
                        for (i = 1; i <= 55; i++)
                        {
                            m_Ran3ma[i] = m_Ran3ma[i] - m_Ran3ma[1 + ((i + 30) % 55)];
                            if (m_Ran3ma[i] < 0)
                            {
                                m_Ran3ma[i] = m_Ran3ma[i] + 1000000000;
                            }
                        }
                    }
                    m_Ran3inext = 0;
                    // Both indices advance together and wrap from 56 to 1, so they stay 31 apart.
                    m_Ran3inextp = 31;
                    idum = 1;
                }

                if (++m_Ran3inext == 56)
                {
                    m_Ran3inext = 1;
                }
                if (++m_Ran3inextp == 56)
                {
                    m_Ran3inextp = 1;
                }
                // Subtraction wraps modulo 1e9; for example, 300 - 500 gives 999999800, returned
                // as 0.9999998.
                mk = m_Ran3ma[m_Ran3inext] - m_Ran3ma[m_Ran3inextp];
                if (mk < 0)
                {
                    mk = mk + 1000000000;
                }
                m_Ran3ma[m_Ran3inext] = mk;
                // Output is in [0, 0.999999999].
                return mk * (1.0e-9);
            }
        }

        #endregion Random Number Generators
        #region Utility

        void DebugWriteStackTrace(int nMaxDepth)
        {
            StackTrace trace = new StackTrace(true);

            // Reads frames 1 to nMaxDepth-1 and stops early at the first frame without a file
            // name.
            for (int n = 1; n < trace.FrameCount && n < nMaxDepth; n++)
            {
                StackFrame frame = trace.GetFrame(n);

                string sFilename = frame.GetFileName();

                if (null == sFilename || sFilename == "")
                {
                    break;
                }
            }
        }

        #endregion Utility

        #endregion Implementation
    }
}
