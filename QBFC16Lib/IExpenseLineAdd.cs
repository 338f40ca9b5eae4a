/*
 * One expense line being added. The account reference, amount, tax amount, memo and sales-tax-code
 * reference are each reached through a get-only property. That property returns a wrapper, and the
 * caller sets the value on that wrapper, so Amount and TaxAmount are filled separately.
 */
using System;
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier]
    [Guid("2F380754-CF63-429F-8D42-484276EEFBC5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IExpenseLineAdd : IQBBase
    {
        [DispId(4)]
        IQBBaseRef AccountRef { [DispId(4)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }

        [DispId(5)]
        IQBAmountType Amount { [DispId(5)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }

        [DispId(6)]
        IQBAmountType TaxAmount { [DispId(6)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }

        [DispId(7)]
        IQBStringType Memo { [DispId(7)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }

        [DispId(11)]
        IQBBaseRef SalesTaxCodeRef { [DispId(11)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }
    }
}
