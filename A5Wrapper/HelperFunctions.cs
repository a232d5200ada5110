namespace A5Wrapper
{
    /// <summary>
    /// Byte order of the frame fields: low byte first.
    /// </summary>
    public static class HelperFunctions
    {
        public static byte[] ConvertToBytes(short n)
        {
            return new byte[] { (byte)(n & 0xff), (byte)((n >> 8) & 0xff) };
        }

        public static short ConvertToShort(byte bLow, byte bHigh)
        {
            return (short)(bLow | (bHigh << 8));
        }
    }
}
