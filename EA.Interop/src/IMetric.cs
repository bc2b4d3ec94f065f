/*
 * Declares the COM dispinterface for a metric entry, bound by IID and invoked through IDispatch by
 * DispId. Name, Type and Notes are marshaled as VARIANTs, Weight and ObjectType as plain values,
 * and Update and GetLastError are methods. The type is flagged hidden, so type browsers do not
 * list it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA {
    /// <summary>
    /// The IMetric interface is the official Enterprise Architect \nAutomation Interface for the Metric Object in the \nEnterprise Architect model Metrics editor.
    /// </summary>
    [Guid("D61124D0-6E50-47FB-9803-5293934A3B3C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    [ComImport]
    public interface IMetric {
        [DispId(1)]
        object Name { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)]
            [return: MarshalAs(UnmanagedType.Struct)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] [param: MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(2)]
        object Type { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)]
            [return: MarshalAs(UnmanagedType.Struct)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [param: MarshalAs(UnmanagedType.Struct)] set; }
        /// <summary>
        /// Weight is the only numeric field here; being an int it crosses the COM boundary as a
        /// 32-bit integer, so values outside that range cannot be set.
        /// </summary>
        [DispId(3)]
        int Weight { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] set; }
        [DispId(4)]
        object Notes { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)]
            [return: MarshalAs(UnmanagedType.Struct)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)] [param: MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Update();
        /// <summary>
        /// GetLastError returns a VARIANT-marshaled object rather than a string, so callers need to
        /// convert it before use.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetLastError();
        [DispId(7)]
        ObjectType ObjectType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] set; }
    }
}
