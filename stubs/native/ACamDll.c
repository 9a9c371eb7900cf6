/* Stand-in for the camera ISP library ACamDll.dll. STUBS_STATE/ACamDll holds the VID and PID of
   each device index ("device0=0C45:5650", hex) and the ISP registers ("22=40": address and byte,
   hex). The current device index starts at 0. */
#include "state.h"

static int device;

int ALC_Initialization(void) { device = 0; return 0; }
int ALC_UnInitialization(void) { return 1; }

static int ids(int index, short *vid, short *pid)
{
    char key[32], val[64];
    unsigned v, p;
    snprintf(key, sizeof key, "device%d", index);
    if (!state_get("ACamDll", key, val, sizeof val) || sscanf(val, "%x:%x", &v, &p) != 2) return 0;
    if (vid) *vid = (short)v;
    if (pid) *pid = (short)p;
    return 1;
}

int ALC_SetDeviceIdx(int index)
{
    if (!ids(index, NULL, NULL)) return 0;
    device = index;
    return 1;
}

int ALC_GetPIDVID(short *vid, short *pid) { return ids(device, vid, pid); }

int ALC_ProcReadFromISP(unsigned short addr, unsigned short length, unsigned char *value)
{
    char key[16], val[16];
    snprintf(key, sizeof key, "%02X", addr);
    *value = state_get("ACamDll", key, val, sizeof val) ? (unsigned char)strtoul(val, NULL, 16) : 0;
    return 1;
}

int ALC_ProcWriteToISP(unsigned short addr, unsigned short length, unsigned char *value)
{
    char key[16], val[16];
    snprintf(key, sizeof key, "%02X", addr);
    snprintf(val, sizeof val, "%02X", *value);
    state_set("ACamDll", key, val);
    return 1;
}
