/* Stand-in for the touch panel library TouchModeLib.dll: the panel's current touch mode is the
   number in STUBS_STATE/touchmode. */
#include "state.h"

int INITIALIZE(void) { return 1; }
int DEINITIALIZE(void) { return 1; }

int GetTouchMode(unsigned char *mode)
{
    char path[1024];
    int m;
    state_file("touchmode", path, sizeof path);
    FILE *f = fopen(path, "r");
    if (!f) return 0;
    int ok = fscanf(f, "%d", &m) == 1;
    fclose(f);
    if (ok) *mode = (unsigned char)m;
    return ok;
}

int SetTouchMode(int mode)
{
    char path[1024];
    state_file("touchmode", path, sizeof path);
    FILE *f = fopen(path, "w");
    if (!f) return 0;
    fprintf(f, "%d\n", mode);
    fclose(f);
    return 1;
}
