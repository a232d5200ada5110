/*
 * Stand-in for the two Windows Kernel32.dll performance-counter calls the library makes
 * (QueryPerformanceCounter, QueryPerformanceFrequency: RandomNumberSingleton and
 * MachineTimeReference), which Mono on Linux does not have. Ixmebex.dll.config maps
 * Kernel32.dll to this library. The counter is the machine's monotonic clock in nanoseconds.
 */
#include <stdint.h>
#include <time.h>

int QueryPerformanceCounter(int64_t *count)
{
    struct timespec ts;

    if (count == 0 || clock_gettime(CLOCK_MONOTONIC, &ts) != 0)
    {
        return 0;
    }
    *count = (int64_t)ts.tv_sec * 1000000000 + ts.tv_nsec;
    return 1;
}

int QueryPerformanceFrequency(int64_t *frequency)
{
    if (frequency == 0)
    {
        return 0;
    }
    *frequency = 1000000000;
    return 1;
}
