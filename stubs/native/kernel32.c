/* Stand-in for the kernel32.dll functions the suite calls: real INI reading and writing as
   Windows does it (GetPrivateProfileString, WritePrivateProfileString and its W form), and the
   few process functions the hook classes call. A backslash in a path is a separator. */
#include <ctype.h>
#include <stdint.h>
#include <strings.h>
#include <pthread.h>
#include <sys/syscall.h>
#include "state.h"

#define MAX_LINES 4096

static void unix_path(const char *in, char *out, size_t n)
{
    snprintf(out, n, "%s", in);
    for (char *p = out; *p; p++) if (*p == '\\') *p = '/';
}

static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* The section name of a "[name]" line, or NULL. */
static char *section_of(char *line)
{
    char *s = trim(line), *e;
    if (*s != '[' || !(e = strchr(s, ']'))) return NULL;
    *e = 0;
    return trim(s + 1);
}

/* Whether the line is "key=..." for the key, case-insensitively; its value goes to *value. */
static int key_is(const char *line, const char *key, char **value)
{
    static char copy[4096];
    snprintf(copy, sizeof copy, "%s", line);
    char *eq = strchr(copy, '=');
    if (!eq) return 0;
    *eq = 0;
    if (strcasecmp(trim(copy), key) != 0) return 0;
    if (value) *value = trim(eq + 1);
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    char path[1024], line[4096], *value = NULL, found[4096];
    int in_section = 0, hit = 0;
    if (size <= 0) return 0;
    unix_path(file, path, sizeof path);
    FILE *f = fopen(path, "r");
    while (f && section && key && !hit && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        char *name = section_of(line);
        if (name) in_section = strcasecmp(name, section) == 0;
        else if (in_section && key_is(line, key, &value)) {
            size_t n = strlen(value);
            if (n >= 2 && (value[0] == '"' || value[0] == '\'') && value[n - 1] == value[0]) {
                value[n - 1] = 0;
                value++;
            }
            snprintf(found, sizeof found, "%s", value);
            hit = 1;
        }
    }
    if (f) fclose(f);
    const char *src = hit ? found : (def ? def : "");
    int n = (int)strlen(src);
    if (n > size - 1) n = size - 1;
    memcpy(ret, src, n);
    ret[n] = 0;
    return n;
}

int WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    char path[1024], buf[4096];
    static char *lines[MAX_LINES];
    int count = 0, in_section = 0, sec_end = -1, key_at = -1;
    if (!section || !key) return 0;
    unix_path(file, path, sizeof path);
    FILE *f = fopen(path, "r");
    while (f && count < MAX_LINES && fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = 0;
        lines[count] = strdup(buf);
        char *name = section_of(buf);
        if (name) {
            in_section = strcasecmp(name, section) == 0;
            if (in_section) sec_end = count + 1;
        } else if (in_section) {
            if (key_at < 0 && key_is(lines[count], key, NULL)) key_at = count;
            if (*trim(buf)) sec_end = count + 1;
        }
        count++;
    }
    if (f) fclose(f);
    f = fopen(path, "w");
    if (!f) return 0;
    for (int i = 0; i < count; i++) {
        if (i == key_at && val) fprintf(f, "%s=%s\r\n", key, val);
        else if (i != key_at) fprintf(f, "%s\r\n", lines[i]);
        if (i == sec_end - 1 && key_at < 0 && val) fprintf(f, "%s=%s\r\n", key, val);
        free(lines[i]);
    }
    if (sec_end < 0 && val) fprintf(f, "[%s]\r\n%s=%s\r\n", section, key, val);
    fclose(f);
    return 1;
}

static char *utf8_of(const uint16_t *w)
{
    if (!w) return NULL;
    size_t n = 0;
    while (w[n]) n++;
    char *s = malloc(n * 3 + 1), *p = s;
    for (size_t i = 0; i < n; i++) {
        unsigned c = w[i];
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return s;
}

int WritePrivateProfileStringW(const uint16_t *section, const uint16_t *key, const uint16_t *val,
                               const uint16_t *file)
{
    char *s = utf8_of(section), *k = utf8_of(key), *v = utf8_of(val), *f = utf8_of(file);
    int r = f ? WritePrivateProfileString(s, k, v, f) : 0;
    free(s); free(k); free(v); free(f);
    return r;
}

void *LoadLibrary(const char *name) { return (void *)1; }

unsigned GetCurrentThreadId(void) { return (unsigned)syscall(SYS_gettid); }
