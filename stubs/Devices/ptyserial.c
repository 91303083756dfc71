/*
 * Stand-in for the modem-control lines of a real serial port. The device stand-in's ports are
 * pseudo-terminals, which refuse TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC; Mono's SerialPort calls
 * them when it opens a port with DTR on. Preloaded (LD_PRELOAD), this answers them as a port
 * with every line up would, and passes every other ioctl on.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int ret;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    ret = real_ioctl(fd, request, arg);
    if (ret < 0 && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        ret = 0;
    }
    return ret;
}
