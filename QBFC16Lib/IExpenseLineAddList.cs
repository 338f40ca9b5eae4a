/*
 * Collection of expense lines on a transaction being built. Append creates a line and returns it
 * so its account, amount and memo can be set.
 */
using System;
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier]
    [Guid("2F381087-CF63-429F-8D42-484276EEFBC5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IExpenseLineAddList : IQBBase
    {
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IExpenseLineAdd Append();
    }
}
