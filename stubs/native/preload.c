/* Preloaded (LD_PRELOAD) into the programs that start.sh and the tests start: OS and device
   details that Mono asks Linux for and that a stand-in must answer.
   - uname gives as release the Windows version the host plays, the environment's STUBS_WINDOWS
     (10.0 when unset; 6.1 is Windows 7), which Mono reports as Environment.OSVersion.
   - ioctl TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC, which a pseudo-terminal refuses with
     ENOTTY, keep the modem line bits of that descriptor here, so that SerialPort opens a pty. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/utsname.h>
#include "state.h"

int uname(struct utsname *u)
{
    static int (*real)(struct utsname *);
    if (!real) real = (int (*)(struct utsname *))dlsym(RTLD_NEXT, "uname");
    const char *version = getenv("STUBS_WINDOWS");
    int r = real(u);
    if (r == 0) snprintf(u->release, sizeof u->release, "%s", version && *version ? version : "10.0");
    return r;
}

static int lines[4096];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    if (!real) real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    va_list ap;
    va_start(ap, request);
    int *arg = va_arg(ap, int *);
    va_end(ap);
    int r = real(fd, request, arg);
    if (r == -1 && errno == ENOTTY && fd >= 0 && fd < 4096 && arg) {
        switch (request) {
        case TIOCMGET: *arg = lines[fd]; return 0;
        case TIOCMSET: lines[fd] = *arg; return 0;
        case TIOCMBIS: lines[fd] |= *arg; return 0;
        case TIOCMBIC: lines[fd] &= ~*arg; return 0;
        }
    }
    return r;
}
