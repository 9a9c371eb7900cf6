/* Stand-in for the user32.dll functions the suite calls. The display (width, height and
   orientation) is "width=", "height=" and "orientation=" in STUBS_STATE/display, the rotation
   lock state is the number in STUBS_STATE/autorotation (0 when absent), and each keybd_event
   appends "<vk> down" or "<vk> up" to STUBS_STATE/keys-sent. A WH_KEYBOARD_LL hook reads key events
   appended to STUBS_STATE/keyboard, lines "<vk> down" or "<vk> up" (decimal virtual-key codes),
   from the end of the file at the time the hook is set, and calls the hook procedure with
   HC_ACTION, WM_KEYDOWN/WM_KEYUP and a KBDLLHOOKSTRUCT. The reading thread never calls into
   Mono: each call runs on a thread that ends after it, as Mono's exit waits forever for a native
   thread that has called in and still runs. */
#include <stdint.h>
#include <pthread.h>
#include <time.h>
#include "state.h"

#define WH_KEYBOARD_LL 13
#define WM_KEYDOWN 0x100
#define WM_KEYUP 0x101

typedef struct { uint32_t vkCode, scanCode, flags, time; uintptr_t dwExtraInfo; } KBDLLHOOKSTRUCT;
typedef intptr_t (*HOOKPROC)(int code, uintptr_t wParam, KBDLLHOOKSTRUCT *lParam);

typedef struct { HOOKPROC proc; volatile int active; long offset; } Hook;
typedef struct { Hook *hook; uintptr_t msg; KBDLLHOOKSTRUCT key; } HookCall;

static void *hook_call(void *arg)
{
    HookCall *c = arg;
    c->hook->proc(0, c->msg, &c->key);
    return NULL;
}

static void *hook_thread(void *arg)
{
    Hook *h = arg;
    char path[1024], line[256];
    state_file("keyboard", path, sizeof path);
    while (h->active) {
        FILE *f = fopen(path, "r");
        if (f) {
            fseek(f, 0, SEEK_END);
            if (ftell(f) < h->offset) h->offset = 0;
            fseek(f, h->offset, SEEK_SET);
            while (h->active && fgets(line, sizeof line, f)) {
                if (!strchr(line, '\n')) break;
                h->offset = ftell(f);
                unsigned vk;
                char dir[8];
                if (sscanf(line, "%u %7s", &vk, dir) != 2) continue;
                int up = strcmp(dir, "up") == 0;
                HookCall c = { h, up ? WM_KEYUP : WM_KEYDOWN, { vk, 0, up ? 0x80 : 0, (uint32_t)time(NULL), 0 } };
                pthread_t t;
                if (pthread_create(&t, NULL, hook_call, &c) == 0) pthread_join(t, NULL);
            }
            fclose(f);
        }
        struct timespec ts = { 0, 20 * 1000 * 1000 };
        nanosleep(&ts, NULL);
    }
    return NULL;
}

void *SetWindowsHookEx(int idHook, HOOKPROC proc, void *hMod, unsigned threadId)
{
    if (idHook != WH_KEYBOARD_LL || !proc) return NULL;
    char path[1024];
    Hook *h = calloc(1, sizeof *h);
    h->proc = proc;
    h->active = 1;
    state_file("keyboard", path, sizeof path);
    FILE *f = fopen(path, "r");
    if (f) { fseek(f, 0, SEEK_END); h->offset = ftell(f); fclose(f); }
    pthread_t t;
    pthread_create(&t, NULL, hook_thread, h);
    pthread_detach(t);
    return h;
}

/* The hook stops reading; its record is kept, as its thread may still be finishing a call. */
int UnhookWindowsHookEx(void *hook)
{
    if (hook) ((Hook *)hook)->active = 0;
    return hook != NULL;
}

intptr_t CallNextHookEx(void *hook, int code, uintptr_t wParam, void *lParam) { return 0; }

int SetWindowPos(void *hwnd, void *after, int x, int y, int cx, int cy, unsigned flags) { return 1; }

#pragma pack(push, 4)
typedef struct {
    char dmDeviceName[32];
    short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    int dmFields, dmPositionX, dmPositionY, dmDisplayOrientation, dmDisplayFixedOutput;
    short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char dmFormName[32];
    short dmLogPixels, dmBitsPerPel;
    int dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
} DEVMODEA;
#pragma pack(pop)

static int display_value(const char *key, int fallback)
{
    char val[32];
    return state_get("display", key, val, sizeof val) ? atoi(val) : fallback;
}

int EnumDisplaySettings(const char *device, int mode, DEVMODEA *dm)
{
    dm->dmPelsWidth = display_value("width", 1280);
    dm->dmPelsHeight = display_value("height", 800);
    dm->dmDisplayOrientation = display_value("orientation", 0);
    dm->dmBitsPerPel = 32;
    return 1;
}

int ChangeDisplaySettings(DEVMODEA *dm, int flags)
{
    char val[32];
    snprintf(val, sizeof val, "%d", dm->dmPelsWidth);
    state_set("display", "width", val);
    snprintf(val, sizeof val, "%d", dm->dmPelsHeight);
    state_set("display", "height", val);
    snprintf(val, sizeof val, "%d", dm->dmDisplayOrientation);
    state_set("display", "orientation", val);
    return 0;
}

int GetAutoRotationState(int *state)
{
    char path[1024];
    state_file("autorotation", path, sizeof path);
    FILE *f = fopen(path, "r");
    *state = 0;
    if (f) { if (fscanf(f, "%d", state) != 1) *state = 0; fclose(f); }
    return 1;
}

void keybd_event(unsigned char vk, unsigned char scan, int flags, int extra)
{
    char line[32];
    snprintf(line, sizeof line, "%u %s", vk, (flags & 2) ? "up" : "down");
    state_append("keys-sent", line);
}
