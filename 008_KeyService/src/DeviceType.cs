/*
 * Numeric codes for the device models the service tells apart; 0 means unrecognized.
 */
namespace Key_Service
{
    enum DeviceType
    {
        UNKNOWN = 0,
        PWD_870 = 1,
        PWD_872 = 2,
        DLT_M8110 = 3
    }
}
