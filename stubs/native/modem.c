/* Stand-in for the WWAN modem on a serial port: a pseudo-terminal whose other end is linked to
   the path given (for example COM5 in the key service's working directory, the name that WMI
   gives). It answers as a modem with echo on: the command echoed with a carriage return, then
   "OK" to AT and AT^SCFG=..., the module's identity lines and "OK" to ATI, "ERROR" to any other
   command. The identity lines are those of STUBS_STATE/modem; each command received is appended
   to STUBS_STATE/modem-commands. Usage: modem PATH (until killed). */
#define _GNU_SOURCE
#include <fcntl.h>
#include <signal.h>
#include <strings.h>
#include <termios.h>
#include "state.h"

static const char *link_path;

static void stop(int sig) { unlink(link_path); _exit(0); }

static void say(int fd, const char *s) { if (write(fd, s, strlen(s)) < 0) return; }

static void answer(int fd, const char *cmd)
{
    state_append("modem-commands", cmd);
    say(fd, cmd);
    say(fd, "\r");
    if (strcasecmp(cmd, "at") == 0 || strncasecmp(cmd, "at^scfg=", 8) == 0) {
        say(fd, "\r\nOK\r\n");
    } else if (strcasecmp(cmd, "ati") == 0) {
        char path[1024], line[256];
        state_file("modem", path, sizeof path);
        FILE *f = fopen(path, "r");
        say(fd, "\r\n");
        while (f && fgets(line, sizeof line, f)) {
            line[strcspn(line, "\r\n")] = 0;
            say(fd, line);
            say(fd, "\r\n");
        }
        if (f) fclose(f);
        say(fd, "\r\nOK\r\n");
    } else {
        say(fd, "\r\nERROR\r\n");
    }
}

int main(int argc, char **argv)
{
    if (argc != 2) { fprintf(stderr, "usage: modem PATH\n"); return 2; }
    link_path = argv[1];
    int master = posix_openpt(O_RDWR | O_NOCTTY);
    if (master < 0 || grantpt(master) || unlockpt(master)) { perror("pty"); return 1; }
    /* The pty's other end is held open here too, so a program that closes its port does not
       hang up the modem, and it is raw until the program sets its own mode. */
    int slave = open(ptsname(master), O_RDWR | O_NOCTTY);
    struct termios t;
    tcgetattr(slave, &t);
    cfmakeraw(&t);
    tcsetattr(slave, TCSANOW, &t);
    unlink(link_path);
    if (symlink(ptsname(master), link_path)) { perror(link_path); return 1; }
    signal(SIGTERM, stop);
    signal(SIGINT, stop);
    char cmd[256];
    size_t n = 0;
    for (char c; read(master, &c, 1) == 1;) {
        if (c == '\r' || c == '\n') {
            cmd[n] = 0;
            if (n) answer(master, cmd);
            n = 0;
        } else if (n < sizeof cmd - 1) {
            cmd[n++] = c;
        }
    }
    unlink(link_path);
    return 0;
}
