/*
 * One transaction being paid within a bill payment: TxnID names the target transaction,
 * PaymentAmount holds the amount applied, and SetCreditList returns a credit list. Every property
 * is get-only, so callers set values on the returned wrappers rather than assigning them.
 */
using System;
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier]
    [Guid("2F380927-CF63-429F-8D42-484276EEFBC5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IAppliedToTxnAdd : IQBBase
    {
        [DispId(4)]
        IQBIDType TxnID { [DispId(4)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }

        [DispId(5)]
        IQBAmountType PaymentAmount { [DispId(5)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }

        [DispId(7)]
        ISetCreditList SetCreditList { [DispId(7)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }
    }
}
