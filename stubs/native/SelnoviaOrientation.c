/* Stand-in for SelnoviaOrientation.dll: the panel orientation is the number in
   STUBS_STATE/orientation, 1 when absent. */
#include "state.h"

unsigned SELNOVIA_GET_PANEL_ORIENTATION(void)
{
    char path[1024];
    unsigned o = 1;
    state_file("orientation", path, sizeof path);
    FILE *f = fopen(path, "r");
    if (f) { if (fscanf(f, "%u", &o) != 1) o = 1; fclose(f); }
    return o;
}
