/*
 * Host information returned by the library. SupportedQBXMLVersionList yields the supported qbXML
 * versions as a string list that is read with Count and GetAt.
 */
using System;
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier]
    [Guid("2F380785-CF63-429F-8D42-484276EEFBC5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IHostRet : IQBBase
    {
        [DispId(8)]
        IBSTRList SupportedQBXMLVersionList { [DispId(8)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }

    }
}
