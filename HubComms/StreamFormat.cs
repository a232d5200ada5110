using System;

namespace HubComms
{
    /// <summary>
    /// How the bytes of a link are wrapped and what they carry; a link may carry several flags.
    /// </summary>
    [Flags]
    public enum StreamFormat
    {
        None = 0,
        Lodestar = 1,
        LodestarSerial = 2,
        Nsh = 4,
        Management = 8,
        Monitored = 16,
        A5Wrapper = 32
    }
}
