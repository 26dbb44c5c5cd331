/*
 * Stand-in for the serial line's modem-control lines, preloaded into Mono (LD_PRELOAD).
 * Mono's SerialPort.Open sets DTR and RTS with TIOCMGET/TIOCMSET, which a pseudo-terminal
 * refuses ("Inappropriate ioctl for device"), so the port cannot open on the PLC stand-in's
 * pty. Where the real ioctl fails for one of the modem-control requests, this one succeeds
 * instead, and TIOCMGET reports no line set. Every other request goes to the real ioctl.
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
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        result = 0;
    }
    return result;
}
