/*
 * Read-only view of one account returned by the COM library. It exposes Name and FullName as
 * string wrapper objects fetched through dual-interface getters, so callers read the value from
 * the returned wrapper.
 */
using System;
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier]
    [Guid("2F380466-CF63-429F-8D42-484276EEFBC5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IAccountRet : IQBBase
    {
        [DispId(8)]
        IQBStringType Name { [DispId(8)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }

        [DispId(9)]
        IQBStringType FullName { [DispId(9)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }
    }
}
