/* Stand-in of the Windows system calls Mono lacks that 096 makes (see README): built as libkernel32.so
   (GetCurrentThread, SetThreadAffinityMask) and libshlwapi.so (StrCmpLogicalW), which Mono finds for
   [DllImport("kernel32")] and [DllImport("shlwapi.dll")]. */
#include <pthread.h>
#include <sched.h>
#include <stdint.h>
#include <unistd.h>
#include <sys/syscall.h>

#define EXPORT __attribute__((visibility("default")))

/* The calling thread's handle: its kernel thread id. */
EXPORT intptr_t GetCurrentThread(void)
{
    return (intptr_t)syscall(SYS_gettid);
}

/* Pins the thread to the processors of the mask and returns the mask it had, 0 on failure. */
EXPORT intptr_t SetThreadAffinityMask(intptr_t thread, intptr_t mask)
{
    cpu_set_t old, set;
    intptr_t previous = 0;
    int cpu;
    if (sched_getaffinity((pid_t)thread, sizeof old, &old) != 0)
        return 0;
    CPU_ZERO(&set);
    for (cpu = 0; cpu < (int)(8 * sizeof mask); cpu++)
    {
        if (CPU_ISSET(cpu, &old))
            previous |= (intptr_t)1 << cpu;
        if (mask & ((intptr_t)1 << cpu))
            CPU_SET(cpu, &set);
    }
    return sched_setaffinity((pid_t)thread, sizeof set, &set) == 0 ? previous : 0;
}

static int is_digit(uint16_t c) { return c >= '0' && c <= '9'; }
static uint16_t lower(uint16_t c) { return c >= 'A' && c <= 'Z' ? c + 32 : c; }

/* Compares two UTF-16 strings as the file explorer orders names: runs of digits by their value, the rest
   without case. Returns -1, 0 or 1. */
EXPORT int StrCmpLogicalW(const uint16_t *a, const uint16_t *b)
{
    while (*a && *b)
    {
        if (is_digit(*a) && is_digit(*b))
        {
            const uint16_t *ea, *eb;
            int la, lb;
            while (*a == '0') a++;
            while (*b == '0') b++;
            for (ea = a; is_digit(*ea); ea++) ;
            for (eb = b; is_digit(*eb); eb++) ;
            la = (int)(ea - a);
            lb = (int)(eb - b);
            if (la != lb)
                return la < lb ? -1 : 1;
            for (; a < ea; a++, b++)
                if (*a != *b)
                    return *a < *b ? -1 : 1;
            continue;
        }
        if (lower(*a) != lower(*b))
            return lower(*a) < lower(*b) ? -1 : 1;
        a++;
        b++;
    }
    return *a ? 1 : (*b ? -1 : 0);
}
