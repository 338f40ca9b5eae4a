/*
 * Connection kinds declared as an embedded, type-equivalent copy of a COM enum. The TypeIdentifier
 * scope GUID and name match it to QBFC16Lib.ENConnectionType.
 */
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    // Enums
    [TypeIdentifier("1d05360b-2536-4277-83fd-bdf639e20f9e", "QBFC16Lib.ENConnectionType")]
    public enum ENConnectionType
    {
        ctUnknown = 0,
        ctLocalQBD = 1,
        ctRemoteQBD = 2,
        ctLocalQBDLaunchUI = 3,
        ctRemoteQBOE=4
    }
}
