/*
 * Declares the COM dispinterface for a tag attached to a method, bound by IID and called through
 * IDispatch::Invoke by DispId. It has the VARIANT-typed Name, Value, Notes, TagGUID and FQName and
 * the integer TagID and MethodID. It also adds GetAttribute, SetAttribute and HasAttributes, which
 * take a property name as a VARIANT and return a BSTR or a bool.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA {
    /// <summary>
    /// The IMethodTag interface is the official Enterprise Architect \nAutomation Interface for the Method Tag Object in the \nEnterprise Architect model Method editor.
    /// </summary>
    [Guid("82CD9727-5CED-4D4A-B3A0-6974ABB322D1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    [ComImport]
    public interface IMethodTag {
        [DispId(1)]
        int TagID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] set; }
        /// <summary>
        /// Like TagID, MethodID is a plain int read and written directly rather than a VARIANT.
        /// </summary>
        [DispId(2)]
        int MethodID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] set; }
        [DispId(3)]
        object Name { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)]
            [return: MarshalAs(UnmanagedType.Struct)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [param: MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(4)]
        object Value { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)]
            [return: MarshalAs(UnmanagedType.Struct)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)] [param: MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(5)]
        object Notes { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(5)]
            [return: MarshalAs(UnmanagedType.Struct)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(5)] [param: MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(6)]
        object TagGUID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(6)]
            [return: MarshalAs(UnmanagedType.Struct)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(6)] [param: MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Update();
        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetLastError();
        /// <summary>
        /// GetAttribute returns its value as a BSTR, which the marshaler turns into a managed
        /// string, while the name argument goes out as a VARIANT.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAttribute([MarshalAs(UnmanagedType.Struct)] object PropName);
        /// <summary>
        /// Both SetAttribute arguments are VARIANTs; the bool return is the only result the caller
        /// gets back, so it has to be checked rather than assumed.
        /// </summary>
        [DispId(12)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SetAttribute([MarshalAs(UnmanagedType.Struct)] object PropName, [MarshalAs(UnmanagedType.Struct)] object PropValue);
        [DispId(13)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool HasAttributes();
        /// <summary>
        /// These members are declared after DispIds 11 to 13 but numbered 9 and 10. Since calls go
        /// through IDispatch by DispId, declaration order does not matter, and the numbers, not the
        /// position, must stay fixed.
        /// </summary>
        [DispId(9)]
        ObjectType ObjectType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(9)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(9)] set; }
        [DispId(10)]
        object FQName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(10)]
            [return: MarshalAs(UnmanagedType.Struct)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(10)] [param: MarshalAs(UnmanagedType.Struct)] set; }
    }
}
