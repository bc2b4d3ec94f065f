/*
 * Declares a late-bound COM view of a context object. Every member is reached through IDispatch by
 * its DispId, because the interface is marked InterfaceIsIDispatch, so callers never bind to a
 * vtable slot. Its properties expose an object kind and a context kind, base and meta type names,
 * a lock flag, an element's numeric ID and GUID string, a name and an alias, and one method tests
 * for a stereotype. The managed declaration holds no state: each get or set crosses to the COM
 * object that implements the interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
    /// <summary>
    /// FHidden keeps the type out of type-library browsers. The Guid is the interface identifier
    /// the runtime uses when it queries the COM object, so changing it breaks the cast to this
    /// interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("E3270A48-8204-4968-9AA5-6F8D82262123")]
    [ComImport]
    public interface IEAContext
    {
        /// <summary>
        /// Getter and setter share DispId 1, and IDispatch tells them apart by the property-get or
        /// property-put invoke flag. The same pairing holds for every property below.
        /// </summary>
        [DispId(1)]
        ObjectType ObjectType
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
            get;
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(2)]
        ObjectType ContextType
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Strings cross as BSTRs in both directions, and the marshaler converts and frees the
        /// native copy, so callers only handle managed strings.
        /// </summary>
        [DispId(3)]
        string BaseType
        {
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(4)]
        string MetaType
        {
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(6)]
        bool Locked
        {
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(7)]
        int ElementID
        {
            [DispId(7)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(7)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(8)]
        string ElementGUID
        {
            [DispId(8)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(8)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(9)]
        string Name
        {
            [DispId(9)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(9)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(10)]
        string Alias
        {
            [DispId(10)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(10)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// This member is declared last yet carries DispId 5. With dispatch-only binding the
        /// number, not the position, selects the member, so reordering changes nothing while
        /// renumbering would invoke a different member.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool HasStereotype([MarshalAs(UnmanagedType.BStr)] string stereo);
    }
}
