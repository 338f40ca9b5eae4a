/*
 * Embedded dual COM interface for an account query request, bound to the library's interface by
 * its Guid. OwnerIDList returns the GUID list that owner IDs are added to.
 */
using System;
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier]
    [Guid("2F380112-CF63-429F-8D42-484276EEFBC5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IAccountQuery : IQBBase
    {
        [DispId(7)]
        IGUIDList OwnerIDList { [DispId(7)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }
    }
}
