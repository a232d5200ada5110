using System.Collections.Generic;

namespace NshApi
{
    /// <summary>
    /// Nsh wrapping of a block of bytes: STX (0x02), the block's length low byte first, the block.
    /// NshDecode unwraps the whole blocks at the start of a buffer and passes the rest unchanged.
    /// </summary>
    public static class NshUtility
    {
        private const byte c_Stx = 0x02;

        public static byte[] NshEncode(byte[] data)
        {
            List<byte> l = new List<byte>(data.Length + 3);
            l.Add(c_Stx);
            l.Add((byte)(data.Length & 0xff));
            l.Add((byte)((data.Length >> 8) & 0xff));
            l.AddRange(data);
            return l.ToArray();
        }

        public static byte[] NshDecode(ref byte[] data)
        {
            List<byte> l = new List<byte>(data.Length);
            int i = 0;
            while (i + 3 <= data.Length && data[i] == c_Stx)
            {
                int n = data[i + 1] | (data[i + 2] << 8);
                if (i + 3 + n > data.Length) { break; }
                for (int j = 0; j < n; j++) { l.Add(data[i + 3 + j]); }
                i += 3 + n;
            }
            for (; i < data.Length; i++) { l.Add(data[i]); }
            data = l.ToArray();
            return data;
        }
    }
}
