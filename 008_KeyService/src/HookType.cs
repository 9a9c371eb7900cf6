/*
 * Windows hook identifiers; the _LL values select the low-level keyboard and mouse hooks.
 */
namespace Key_Service
{
    internal enum HookType
    {
        WH_KEYBOARD = 2,
        WH_MOUSE = 7,
        WH_KEYBOARD_LL = 13,
        WH_MOUSE_LL = 14
    }
}
