/*
 * List of strings marshaled as COM BSTRs in both directions. Add appends a string, Count reports
 * the size, and GetAt reads a string back by index.
 */
using System;
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier]
    [Guid("A01F8C5B-5A4B-40CA-BC23-4AE2866CBFFB")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IBSTRList : IQBBase
    {
        [DispId(4)]
        void Add([MarshalAs(UnmanagedType.BStr)] string addValue);
        [DispId(5)]
        int Count { [DispId(5)]
	get; }
        [DispId(6)]
	[return: MarshalAs(UnmanagedType.BStr)]
        string GetAt(int index);
    }
}
