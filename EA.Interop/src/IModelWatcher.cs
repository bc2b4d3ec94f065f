/*
 * Declares a COM dispinterface, visible in type browsers since FHidden is absent, through which a
 * client queries a watched model for reload items. Each reload method returns a ReloadType and
 * reports the item through by-reference arguments. GetRefreshXMI writes a string back the same
 * way.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA {
    /// <summary>
    /// A ModelWatcher object lets a client retrieve updates from the model being watched.
    /// </summary>
    [Guid("E28DFECD-1073-4B66-B5E1-0E1B6F88578E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IModelWatcher {
        [DispId(1)]
        ObjectType ObjectType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] set; }

        /// <summary>
        /// Item is passed by reference as an IDispatch pointer, so the server can replace the
        /// caller's variable with a model object.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        ReloadType GetReloadItem([MarshalAs(UnmanagedType.IDispatch)] ref object Item);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        ReloadType PeekReloadItem([MarshalAs(UnmanagedType.IDispatch)] ref object Item);
        /// <summary>
        /// The SS variants describe the item by two integers instead of an object, both written
        /// back through ref.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        ReloadType SSGetReloadItem(ref int NodeType, ref int NodeID);

        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        ReloadType SSPeekReloadItem(ref int NodeType, ref int NodeID);
        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int GetRefreshXMI([MarshalAs(UnmanagedType.BStr)] ref string Item);
    }
}
