// Stand-in for the QBFC16 COM library's types that BatchSync calls and QBFC16Lib/ does not hold
// (there is no COM here): only the members that the program calls.
using System;

namespace QBFC16Lib
{
    public interface IQBBase { }

    public interface IQBStringType
    {
        void SetValue(string val);
        string GetValue();
    }

    public interface IQBIDType
    {
        void SetValue(string val);
        string GetValue();
    }

    public interface IQBAmountType
    {
        void SetValue(double val);
    }

    public interface IQBDateType
    {
        void SetValue(DateTime val);
    }

    public interface IQBBoolType
    {
        void SetValue(bool val);
    }

    public interface IQBBaseRef : IQBBase
    {
        IQBStringType FullName { get; }
    }

    public interface IORCheckPrint : IQBBase
    {
        IQBBoolType IsToBePrinted { get; }
    }

    public interface ISetCredit : IQBBase
    {
        IQBIDType CreditTxnID { get; }
        IQBAmountType AppliedAmount { get; }
    }

    public interface ISetCreditList : IQBBase
    {
        ISetCredit Append();
    }

    public interface IORBillQuery : IQBBase
    {
        IBSTRList RefNumberList { get; }
    }

    public interface IORTxnQuery : IQBBase
    {
        IBSTRList RefNumberList { get; }
    }

    public interface IBillAdd : IQBBase
    {
        IQBBaseRef VendorRef { get; }
        IQBDateType TxnDate { get; }
        IQBStringType RefNumber { get; }
        IExpenseLineAddList ExpenseLineAddList { get; }
    }

    public interface IVendorCreditQuery : IQBBase
    {
        IORTxnQuery ORTxnQuery { get; }
    }

    public interface IHostQuery : IQBBase { }

    public interface IMsgSetRequest
    {
        IAttributesRqSet Attributes { get; }
        IHostQuery AppendHostQueryRq();
        IAccountQuery AppendAccountQueryRq();
        IBillQuery AppendBillQueryRq();
        IBillAdd AppendBillAddRq();
        IVendorCreditQuery AppendVendorCreditQueryRq();
        IBillPaymentCheckAdd AppendBillPaymentCheckAddRq();
        string ToXMLString();
    }

    public interface IMsgSetResponse
    {
        IResponseList ResponseList { get; }
        string ToXMLString();
    }

    public interface IResponseList
    {
        IResponse GetAt(int index);
    }

    /// <summary>
    /// QBFC's IResponse also carries StatusSeverity, Type and RequestID; this stub keeps only the
    /// status code, the message and Detail.
    /// </summary>
    public interface IResponse
    {
        int StatusCode { get; }
        string StatusMessage { get; }
        object Detail { get; }
    }
}
