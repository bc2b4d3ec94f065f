/*
 * Declares an IDispatch-only COM interface for a risk record. The runtime routes each member to
 * the COM object through IDispatch by DispId, with Name, Type and Notes passed as VARIANTs and
 * Weight as a 32-bit integer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
	[ComImport]
	[Guid("541F560B-6F5E-4BD3-8EC5-4E281F1B5B3D")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IRisk
	{
		[DispId(1)]
		object Name { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(2)]
		object Type { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		/// <summary>
		/// Weight has no MarshalAs, so it crosses as a plain int rather than a VARIANT and needs no
		/// unboxing.
		/// </summary>
		[DispId(3)]
		int Weight { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			set; }

		[DispId(4)]
		object Notes { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		/// <summary>
		/// ObjectType is id 7, after Update (5) and GetLastError (6). The ids, not the declaration
		/// order, decide which member is invoked.
		/// </summary>
		[DispId(7)]
		ObjectType ObjectType { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(7)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(7)]
			set; }

		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		[DispId(5)]
		bool Update();

		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		[DispId(6)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetLastError();
	}
}
