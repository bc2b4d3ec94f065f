/*
 * Dual COM interface for looking up schema and model types by numeric ID or by name, resolving
 * namespace prefixes, and exporting a built-in profile in a named format to a target. Lookups
 * return wrapper objects marshaled as interface pointers, and the namespace calls return BSTR
 * strings.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("300F939D-2832-4A41-A6B3-18D11C2275FA")]
    [ComImport]
    public interface IEADualSchemaComposer
    {
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SchemaType FindInSchema([In] int TypeID);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ModelType FindInModel([In] int TypeID);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        SchemaType FindSchemaTypeByName([In][MarshalAs(UnmanagedType.BStr)] string TypeName);

        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNamespacePrefixForType([In] int TypeID);

        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNamespaceForPrefix([In][MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// This method is numbered 12 but declared after DispIds 13 and 14. Late-bound callers go
        /// by the number, while early-bound callers go by declared position, so that order has to
        /// match the COM object's vtable.
        /// </summary>
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ExportBuiltIn([In][MarshalAs(UnmanagedType.BStr)] string Profile, [In][MarshalAs(UnmanagedType.BStr)] string Format, [In][MarshalAs(UnmanagedType.BStr)] string target);
    }
}
