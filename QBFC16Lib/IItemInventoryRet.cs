/*
 * Inventory item result that exposes only its FullName, returned as a string wrapper object
 * through a dual COM interface.
 */
using System;
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier]
    [Guid("2F380622-CF63-429F-8D42-484276EEFBC5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IItemInventoryRet : IQBBase
    {
        [DispId(9)]
        IQBStringType FullName { [DispId(9)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }

    }
}
