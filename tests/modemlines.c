/*
 * Test stand-in for the modem-control lines that a pseudo-terminal lacks. Loaded with LD_PRELOAD
 * into the test host only (see test.runsettings): a pty refuses TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC,
 * so .NET's SerialPort.Open throws when RTS or DTR is raised (CsSerialPort raises RTS). Here those
 * requests succeed, and TIOCMGET reports no line set. Every other ioctl goes to the C library.
 * LD_PRELOAD is dropped at load, so the processes the tests start (socat, rb) run without it.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stdlib.h>
#include <sys/ioctl.h>

__attribute__((constructor)) static void drop_preload(void)
{
    unsetenv("LD_PRELOAD");
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    if (result == -1 && (errno == ENOTTY || errno == EINVAL)
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
