/* Stand-in for the module vendor's tool Mtool.exe (HUAWEI modules): it reads the log path from
   [LOG] PATH of config.ini beside itself (through the kernel32 stand-in's INI reading; a backslash
   is a separator) and writes there the log of its query of the module, whose ninth line
   "Module name is NAME" gives the name that is the first line of STUBS_STATE/mtool. */
#include "state.h"

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *out, unsigned size, const char *file);

int main(int argc, char **argv)
{
    char ini[1024], log[1024], path[1024], name[256] = "";
    const char *slash = strrchr(argv[0], '/');
    snprintf(ini, sizeof ini, "%.*sconfig.ini", slash ? (int)(slash - argv[0] + 1) : 0, argv[0]);
    GetPrivateProfileString("LOG", "PATH", "", log, sizeof log, ini);
    for (char *p = log; *p; p++) if (*p == '\\') *p = '/';
    state_file("mtool", path, sizeof path);
    FILE *in = fopen(path, "r"), *out = *log ? fopen(log, "w") : NULL;
    if (in) { if (fgets(name, sizeof name, in)) name[strcspn(name, "\r\n")] = 0; fclose(in); }
    if (!out) return 1;
    fprintf(out, "Mtool\nConfig %s\nLog %s\nPort search\nPort found\nModule opened\n"
                 "Query ATI\nReply OK\nModule name is %s\nDone\n", ini, log, name);
    fclose(out);
    return 0;
}
