/*
 * Declares the early-bound side of a dual COM interface for a model type: fetching superclass or
 * subclass type collections for a given SearchType, and testing whether the type is an
 * enumeration. It is marked FDual and has no InterfaceType attribute, so it binds as a dual
 * interface and the declaration order fixes the vtable slots.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("7C20A239-D742-400E-9051-EFC8D3E2C4A8")]
    [ComImport]
    public interface IEADualModelType
    {
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ModelTypeEnum GetSuperclassEnum([In] SearchType st);

        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ModelTypeEnum GetSubclassEnum([In] SearchType st);

        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsEnumeration();
    }
}
