/*
 * Hook code constants a Windows hook procedure receives as nCode; HC_NOREM is an alias for
 * HC_NOREMOVE.
 */
namespace Key_Service
{
    internal static class HookCodes
    {
        public const int HC_ACTION = 0;
        public const int HC_GETNEXT = 1;
        public const int HC_SKIP = 2;
        public const int HC_NOREMOVE = 3;
        public const int HC_NOREM = HC_NOREMOVE;
        public const int HC_SYSMODALON = 4;
        public const int HC_SYSMODALOFF = 5;
    }
}
