/*
 * Declares an IDispatch-only COM interface for a resource record, whose members the runtime
 * forwards to the COM object by DispId instead of implementing them in managed code. Text-like
 * fields travel as VARIANTs exposed as object, while the hour counts and ObjectType are passed as
 * integers. Update and GetLastError are dispatched methods returning a bool and a VARIANT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
	/// <summary>
	/// The Guid is the identity used when a COM object is cast to IResource. It differs from the
	/// Guids of the other record interfaces, so one COM object type cannot be cast through
	/// another's declaration.
	/// </summary>
	[ComImport]
	[Guid("D7242FF1-CF9B-44C7-B0BA-D59AEF920250")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IResource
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
		object Role { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(3)]
		object Time { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			[param: MarshalAs(UnmanagedType.Struct)]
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
		/// PercentComplete, DateStart and DateEnd are typed object, not numeric or DateTime, so
		/// callers must unbox or convert whatever VARIANT type the COM object returns.
		/// </summary>
		[DispId(5)]
		object PercentComplete { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(6)]
		object DateStart { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(7)]
		object DateEnd { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(7)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(7)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(8)]
		object History { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		/// <summary>
		/// Unlike the VARIANT properties, the hour counts have no MarshalAs and cross as 32-bit
		/// integers, so values outside the int range cannot be set.
		/// </summary>
		[DispId(9)]
		int ActualHours { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(9)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(9)]
			set; }

		[DispId(10)]
		int ExpectedHours { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(10)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(10)]
			set; }

		/// <summary>
		/// ObjectType uses DispId 13, while Update and GetLastError use 11 and 12. Because dispatch
		/// goes by id, reordering these declarations changes nothing, but changing any id redirects
		/// the call.
		/// </summary>
		[DispId(13)]
		ObjectType ObjectType { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(13)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(13)]
			set; }

		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		[DispId(11)]
		bool Update();

		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		[DispId(12)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetLastError();
	}
}
