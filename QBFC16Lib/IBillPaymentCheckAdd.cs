/*
 * Builds a bill payment made by check. The payee, transaction date and bank account are set
 * through the reference and date wrappers that the get-only properties return, and ORCheckPrint
 * returns its own wrapper object.
 */
using System;
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier]
    [Guid("2F380544-CF63-429F-8D42-484276EEFBC5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IBillPaymentCheckAdd : IQBBase
    {
        [DispId(4)]
        IQBBaseRef PayeeEntityRef { [DispId(4)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }

        [DispId(6)]
        IQBDateType TxnDate { [DispId(6)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }

        [DispId(7)]
        IQBBaseRef BankAccountRef { [DispId(7)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }

        [DispId(8)]
        IORCheckPrint ORCheckPrint { [DispId(8)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }

        /// <summary>
        /// Each Append on this list adds one IAppliedToTxnAdd entry, naming a transaction this
        /// payment applies to.
        /// </summary>
        [DispId(12)]
        IAppliedToTxnAddList AppliedToTxnAddList { [DispId(12)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }
    }
}
