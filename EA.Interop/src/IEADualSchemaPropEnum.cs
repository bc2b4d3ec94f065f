/*
 * Dual COM interface for a collection of schema properties. GetCount gives its size, and GetFirst
 * and GetNext return SchemaProperty wrappers one at a time, with any position held by the COM
 * object rather than this declaration.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("06AEDE32-6771-4597-BDDA-F10F450254D8")]
    [ComImport]
    public interface IEADualSchemaPropEnum
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetCount();

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SchemaProperty GetFirst();

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SchemaProperty GetNext();
    }
}
