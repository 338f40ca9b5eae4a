/*
 * Item query request. OwnerIDList returns the GUID list that owner IDs are added to, with the same
 * shape as the account query's list.
 */
using System;
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier]
    [Guid("2F380172-CF63-429F-8D42-484276EEFBC5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IItemQuery : IQBBase
    {
        [DispId(9)]
        IGUIDList OwnerIDList { [DispId(9)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }

    }
}
