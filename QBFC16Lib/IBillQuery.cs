/*
 * Bill query request that exposes only ORBillQuery, a get-only property returning the wrapper
 * object through which the request is configured.
 */
using System;
using System.Runtime.InteropServices;

namespace QBFC16Lib
{
    [TypeIdentifier]
    [Guid("2F380256-CF63-429F-8D42-484276EEFBC5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComImport()]
    public interface IBillQuery : IQBBase
    {
        [DispId(7)]
        IORBillQuery ORBillQuery { [DispId(7)]
	[return: MarshalAs(UnmanagedType.Interface)]
	get; }
    }
}
