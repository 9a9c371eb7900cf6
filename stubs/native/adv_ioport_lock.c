/* Stand-in for the tablet's I/O port library adv_ioport_lock.dll (and, built under another name,
   selnovia_ioport_lock.dll): a register store in STUBS_STATE/<library>, lines like "E0,A1=03" with
   the command bytes as called, in hex. A read gives the stored byte or 00; a write stores it. */
#include "state.h"

#ifndef LIB
#define LIB "adv_ioport_lock"
#endif
#ifndef PREFIX
#define PREFIX ADV_IOPORT_LOCK_
#endif
#define CAT2(a, b) a##b
#define CAT(a, b) CAT2(a, b)
#define FN(name) CAT(PREFIX, name)

static unsigned read_reg(const char *key, unsigned char *data)
{
    char val[32];
    *data = state_get(LIB, key, val, sizeof val) ? (unsigned char)strtoul(val, NULL, 16) : 0;
    return 0;
}

static unsigned write_reg(const char *key, unsigned char data)
{
    char val[8];
    snprintf(val, sizeof val, "%02X", data);
    state_set(LIB, key, val);
    return 0;
}

void FN(INITIALIZE)(void) {}
void FN(DEINITIALIZE)(void) {}

unsigned FN(ReadData)(unsigned cmd, unsigned char *data)
{
    char key[32];
    snprintf(key, sizeof key, "%02X", cmd);
    return read_reg(key, data);
}

unsigned FN(ReadData2)(unsigned cmd1, unsigned cmd2, unsigned char *data)
{
    char key[32];
    snprintf(key, sizeof key, "%02X,%02X", cmd1, cmd2);
    return read_reg(key, data);
}

unsigned FN(ReadData3)(unsigned cmd1, unsigned cmd2, unsigned cmd3, unsigned char *data)
{
    char key[32];
    snprintf(key, sizeof key, "%02X,%02X,%02X", cmd1, cmd2, cmd3);
    return read_reg(key, data);
}

unsigned FN(WriteData)(unsigned cmd, unsigned char data)
{
    char key[32];
    snprintf(key, sizeof key, "%02X", cmd);
    return write_reg(key, data);
}

unsigned FN(WriteData2)(unsigned cmd1, unsigned cmd2, unsigned cmd3, unsigned char data)
{
    char key[32];
    snprintf(key, sizeof key, "%02X,%02X,%02X", cmd1, cmd2, cmd3);
    return write_reg(key, data);
}
