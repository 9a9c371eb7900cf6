/*
 * Device kinds; UNKNOWN is zero, so an unset value means unknown.
 */
using System.Windows.Forms;

namespace Information
{
    enum DeviceType
    {
        UNKNOWN = 0,
        PWD_870,
        PWD_872
    }
}
