/*
 * List of GUID values passed as BSTR strings. Add appends one, as the owner ID lists of the
 * account and item queries use it.
 */
using System;
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier]
    [Guid("965B03C6-D864-400F-90B7-A1628F1302F7")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IGUIDList : IQBBase
    {
        [DispId(4)]
        void Add([MarshalAs(UnmanagedType.BStr)] string addValue);
    }
}
