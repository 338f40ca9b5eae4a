/*
 * Indexed list of account results: Count gives the number of entries, and GetAt returns the entry
 * at a position as an IAccountRet.
 */
using System;
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier]
    [Guid("2F381089-CF63-429F-8D42-484276EEFBC5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IAccountRetList : IQBBase
    {
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAccountRet GetAt(int index);
        [DispId(5)]
        int Count { [DispId(5)]
	get; }
    }
}
