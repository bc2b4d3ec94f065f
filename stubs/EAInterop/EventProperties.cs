// Stands in for the part of Enterprise Architect's COM type library (namespace EA) that EA.Interop uses but does not declare:
// the event property collection that EventPropertiesClass (EA.Interop EA.cs) implements, and the EventProperty its Get
// returns. The members and DispIds are those that class implements; no member of EventProperty is used, so none is
// declared. The Guids are this stand-in's own.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
    /// <summary>
    /// Dispatch-only: both members are reached by DispId, Get as the default member (0) and the enumerator at -4.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("270A9B59-D610-4A34-BDC7-20E7AB997260")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Get")]
    [ComImport]
    public interface _EventProperties
    {
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();

        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        EventProperty Get([MarshalAs(UnmanagedType.Struct), In] object index);
    }

    /// <summary>
    /// Coclass interface of EventPropertiesClass: _EventProperties under the coclass's name, with the same Guid.
    /// </summary>
    [Guid("270A9B59-D610-4A34-BDC7-20E7AB997260")]
    [ComImport]
    public interface EventProperties : _EventProperties
    {
    }

    /// <summary>
    /// One property of an event, returned by EventProperties.Get.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("9561B524-3071-49FD-8F09-46C30D705473")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface EventProperty
    {
    }
}
