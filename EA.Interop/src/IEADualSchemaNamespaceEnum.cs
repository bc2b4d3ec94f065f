/*
 * Dual COM interface that steps through schema namespaces with GetFirst and GetNext. Unlike the
 * type and property collections, it declares no GetCount, so callers can only walk it item by
 * item.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("0B5433A7-D68B-406B-9B80-A104DA27339D")]
    [ComImport]
    public interface IEADualSchemaNamespaceEnum
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SchemaNamespace GetFirst();

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SchemaNamespace GetNext();
    }
}
