/*
 * Stand-in for the modem lines of a serial cable, loaded with LD_PRELOAD.
 * The cable here is a pty pair (stubs/cable.sh). A pty has no modem lines, so the ioctls that
 * read or set them (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC) fail with ENOTTY and Mono's
 * SerialPort.Open() gives up. This ioctl calls the real one and, only when it fails that way for
 * those four requests, answers 0 (TIOCMGET then reports no lines set).
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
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
    if (result < 0 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
