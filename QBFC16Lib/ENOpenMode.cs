/*
 * Open modes declared as a type-equivalent copy of the COM ENOpenMode, identified by the same
 * scope GUID as the connection-type enum.
 */
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier("1d05360b-2536-4277-83fd-bdf639e20f9e", "QBFC16Lib.ENOpenMode")]
    public enum ENOpenMode
    {
        omSingleUser = 0,
        omMultiUser = 1,
        omDontCare = 2,
    }
}
