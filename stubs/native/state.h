/* Shared by the native stand-ins of stubs/: the state folder (STUBS_STATE, else ./stubs-state)
   and its text files of "name=value" lines. */
#ifndef STUBS_STATE_H
#define STUBS_STATE_H
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

static void state_file(const char *name, char *out, size_t n)
{
    const char *dir = getenv("STUBS_STATE");
    if (!dir || !*dir) dir = "stubs-state";
    mkdir(dir, 0777);
    snprintf(out, n, "%s/%s", dir, name);
}

/* Copies the value of "key=value" in the state file into val; 1 when found. */
static int state_get(const char *name, const char *key, char *val, size_t n)
{
    char path[1024], line[1024];
    size_t k = strlen(key);
    int found = 0;
    state_file(name, path, sizeof path);
    FILE *f = fopen(path, "r");
    if (!f) return 0;
    while (fgets(line, sizeof line, f))
        if (strncmp(line, key, k) == 0 && line[k] == '=') {
            line[strcspn(line, "\r\n")] = 0;
            snprintf(val, n, "%s", line + k + 1);
            found = 1;
        }
    fclose(f);
    return found;
}

/* Sets "key=value" in the state file, keeping its other lines. */
static void state_set(const char *name, const char *key, const char *val)
{
    char path[1024], tmp[1100], line[1024];
    size_t k = strlen(key);
    state_file(name, path, sizeof path);
    snprintf(tmp, sizeof tmp, "%s.%d", path, (int)getpid());
    FILE *in = fopen(path, "r"), *out = fopen(tmp, "w");
    if (!out) { if (in) fclose(in); return; }
    while (in && fgets(line, sizeof line, in))
        if (!(strncmp(line, key, k) == 0 && line[k] == '='))
            fputs(line, out);
    fprintf(out, "%s=%s\n", key, val);
    if (in) fclose(in);
    fclose(out);
    rename(tmp, path);
}

static void state_append(const char *name, const char *text)
{
    char path[1024];
    state_file(name, path, sizeof path);
    FILE *f = fopen(path, "a");
    if (f) { fputs(text, f); fputs("\n", f); fclose(f); }
}
#endif
