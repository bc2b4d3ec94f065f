/*
 * Declares a late-bound COM dispinterface for a method constraint record. The runtime binds it by
 * its IID and routes every member call through IDispatch::Invoke using the DispId numbers. Name,
 * Type and Notes travel as VARIANTs, MethodID and ObjectType as plain values, and Update and
 * GetLastError are callable methods.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA {
    /// <summary>
    /// The IMethodConstraint interface is the official Enterprise Architect \nAutomation Interface for the Method Constraint object in the \nEnterprise Architect model Method Editor.
    /// </summary>
    [Guid("60BB64E8-BE9F-4DBC-92A3-0CDFADF59FCE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    [ComImport]
    public interface IMethodConstraint {
        /// <summary>
        /// A property's getter and setter carry the same DispId, so both directions bind to one
        /// dispatch member; renumbering any of these breaks binding to the server.
        /// </summary>
        [DispId(1)]
        int MethodID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] set; }
        /// <summary>
        /// UnmanagedType.Struct marshals the object as a VARIANT, so the getter may hand back any
        /// variant-compatible value, not only a string.
        /// </summary>
        [DispId(2)]
        object Name { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)]
            [return: MarshalAs(UnmanagedType.Struct)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [param: MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(3)]
        object Type { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)]
            [return: MarshalAs(UnmanagedType.Struct)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [param: MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(4)]
        object Notes { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)]
            [return: MarshalAs(UnmanagedType.Struct)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)] [param: MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Update();

        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetLastError();

        [DispId(7)]
        ObjectType ObjectType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] set; }
    }
}
