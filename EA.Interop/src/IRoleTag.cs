/*
 * Declares an IDispatch-only COM interface for a role tag record, whose tag, value, base class,
 * qualified name and GUID-named properties are all VARIANTs. Besides Update and GetLastError, it
 * exposes GetAttribute, SetAttribute and HasAttributes. The runtime forwards these to the COM
 * object by DispId, like every other member.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
	[ComImport]
	[Guid("8A3D99F6-A88D-4D1B-8E71-70DC3A3A2621")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IRoleTag
	{
		/// <summary>
		/// PropertyGUID and ElementGUID are typed object rather than Guid, so the caller must
		/// convert whatever VARIANT the COM object supplies.
		/// </summary>
		[DispId(1)]
		object PropertyGUID { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(2)]
		object ElementGUID { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(3)]
		object Tag { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(4)]
		object Value { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(5)]
		object BaseClass { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(8)]
		ObjectType ObjectType { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			set; }

		/// <summary>
		/// FQName is declared after ObjectType but has DispId 9, while the methods take ids 6, 7
		/// and 10 to 12. The ids must match the COM side exactly, whatever order the declarations
		/// are in.
		/// </summary>
		[DispId(9)]
		object FQName { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(9)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(9)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		[DispId(6)]
		bool Update();

		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		[DispId(7)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetLastError();

		/// <summary>
		/// GetAttribute takes the property name as a VARIANT and returns a BSTR, which is marshaled
		/// to a .NET string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		[DispId(10)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAttribute([MarshalAs(UnmanagedType.Struct)] object PropName);

		/// <summary>
		/// SetAttribute passes both the name and the value as VARIANTs, so any boxed value can be
		/// sent. The bool result comes straight from the COM call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		[DispId(11)]
		bool SetAttribute([MarshalAs(UnmanagedType.Struct)] object PropName, [MarshalAs(UnmanagedType.Struct)] object PropValue);

		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		[DispId(12)]
		bool HasAttributes();
	}
}
