/*
 * Dual COM interface for a collection of schema types. It gives a count plus first and next
 * retrieval, each returning a SchemaType wrapper, and any position between calls is kept by the
 * COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("0DCD267F-F71A-42AF-9B41-8C037864FC78")]
    [ComImport]
    public interface IEADualSchemaTypeEnum
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetCount();

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SchemaType GetFirst();

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SchemaType GetNext();
    }
}
