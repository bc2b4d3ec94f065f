/*
 * Dual COM interface for configuring a schema profile: registering export format names, setting
 * named boolean capabilities and setting named string properties. Only SetCapability returns a
 * result, while the other two setters return nothing to check.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("FAE41271-C22B-48F7-B464-8E7D47A5EE7C")]
    [ComImport]
    public interface IEADualSchemaProfile
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddExportFormat([In][MarshalAs(UnmanagedType.BStr)] string Name);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetCapability([In][MarshalAs(UnmanagedType.BStr)] string Name, [In] bool Value);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetProperty([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string Value);
    }
}
