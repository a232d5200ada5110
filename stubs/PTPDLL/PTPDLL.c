/*
 * Stand-in for PTPDLL.dll, the native PTP (IEEE 1588) time-sync client that PTPTimeThread
 * drives (Init, Start, Stop, GetPTPOffset). There is no PTP network or device here, so this
 * machine is its own master clock: a started client is in sync and its offset from the
 * master is 0 nanoseconds. Ixmebex.dll.config maps PTPDLL.dll to this library.
 */
#include <stdint.h>

int Init(void)
{
    return 1;
}

int Start(void)
{
    return 1;
}

int Stop(void)
{
    return 1;
}

/* Offset of this clock from the master's, in nanoseconds: this machine is the master. */
int64_t GetPTPOffset(void)
{
    return 0;
}
