/*
 * Declares the request set's on-error enum (stop, continue or rollback) and the interface that
 * reads and writes it. OnError is the only property in these interfaces that has a setter, and it
 * uses DispId 2 for both accessors.
 */
using System;
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier("1d05360b-2536-4277-83fd-bdf639e20f9e", "QBFC16Lib.ENRqOnError")]
    public enum ENRqOnError
    {
        roeStop = 0,
        roeContinue = 1,
        roeRollback = 2,
    }

    [TypeIdentifier]
    [Guid("84A0B459-58B0-4552-A0A4-4391BD958DAC")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IAttributesRqSet
    {
        [DispId(2)]
        ENRqOnError OnError { [DispId(2)]
	      get; [DispId(2)]
	      set; }
    }
}
