/* Stand-in for the Sunplus camera library SunplusCamera.dll: the ASIC registers are lines
   "2043=08" (address and byte, hex) in STUBS_STATE/SunplusCamera. */
#include "state.h"

int SunplusCam_Init(void) { return 0; }
int SunplusCam_UnInit(void) { return 0; }

int GetASICRegister(unsigned char slave, short addr, unsigned char *value)
{
    char key[16], val[16];
    snprintf(key, sizeof key, "%04X", (unsigned short)addr);
    *value = state_get("SunplusCamera", key, val, sizeof val) ? (unsigned char)strtoul(val, NULL, 16) : 0;
    return 0;
}

int SetASICRegister(unsigned char slave, short addr, unsigned char value)
{
    char key[16], val[16];
    snprintf(key, sizeof key, "%04X", (unsigned short)addr);
    snprintf(val, sizeof val, "%02X", value);
    state_set("SunplusCamera", key, val);
    return 0;
}
