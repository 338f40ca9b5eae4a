/*
 * List of applied-transaction entries on a bill payment. Append adds an entry and returns it so
 * the caller can set its fields.
 */
using System;
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier]
    [Guid("2F381072-CF63-429F-8D42-484276EEFBC5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IAppliedToTxnAddList : IQBBase
    {
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAppliedToTxnAdd Append();
    }
}
