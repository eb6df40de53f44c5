/*
 * Stand-in for the modem lines (DTR, RTS) of a real serial port, for the analyzer stand-in's
 * pseudo-terminal. Mono's SerialPort sets those lines when it opens a port, and a pseudo-terminal
 * refuses the ioctls. Preloaded with LD_PRELOAD, this makes the modem-line ioctls succeed on a
 * pseudo-terminal only; every other ioctl, and these on any other file, go through unchanged.
 *
 * Build: cc -shared -fPIC -o modemlines.so modemlines.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    struct stat st;
    va_list args;
    void *arg;
    int rc;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    rc = real_ioctl(fd, request, arg);

    if (rc == -1
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
        && fstat(fd, &st) == 0 && S_ISCHR(st.st_mode)
        && major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143) /* Unix98 pseudo-terminal slaves */
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return rc;
}
