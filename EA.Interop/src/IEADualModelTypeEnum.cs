/*
 * Gives dual-interface access to a collection of model types: a count, plus first and next
 * retrieval, each returning a ModelType wrapper. The declaration keeps no position, so any cursor
 * between GetFirst and GetNext lives in the COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("DF571FA8-A188-4FFD-B3CE-94E8B643ED66")]
    [ComImport]
    public interface IEADualModelTypeEnum
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetCount();

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ModelType GetFirst();

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ModelType GetNext();
    }
}
