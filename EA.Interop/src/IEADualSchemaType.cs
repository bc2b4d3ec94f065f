/*
 * Dual COM interface for a schema type: reading a named facet or restriction as a string, and
 * asking whether the type is a root or an enumeration. Name arguments and results pass as BSTRs,
 * which the interop marshaler converts and frees in both directions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("98DBEEF7-CECE-43C5-B4DB-34D648AA38FC")]
    [ComImport]
    public interface IEADualSchemaType
    {
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFacet([In][MarshalAs(UnmanagedType.BStr)] string facet);

        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRestriction([In][MarshalAs(UnmanagedType.BStr)] string restriction);

        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsRoot();

        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsEnumeration();
    }
}
