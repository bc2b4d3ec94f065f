/*
 * Declares a late-bound COM view of a requirement record. The runtime supplies no implementation:
 * each property access or method call becomes an IDispatch Invoke using the member's DispId. Most
 * properties carry VARIANTs exposed as object, and ObjectType and ParentID are passed as integers.
 * Update and GetLastError are dispatched calls that return a bool and a VARIANT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
	/// <summary>
	/// ComImport with this Guid ties the interface to its COM interface identity, so changing the
	/// Guid makes casts of existing COM objects to IRequirement fail.
	/// </summary>
	[ComImport]
	[Guid("AA2093F7-9FCB-40E8-A1AA-3D4C6E707E17")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IRequirement
	{
		/// <summary>
		/// UnmanagedType.Struct marshals the value as a VARIANT. A getter therefore returns
		/// whatever boxed type the COM object puts in it, and an empty VARIANT arrives as null. A
		/// setter must pass a value the object accepts.
		/// </summary>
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
		object RequirementID { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(3)]
		object Type { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(4)]
		object Status { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(5)]
		object Stability { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(6)]
		object Difficulty { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(7)]
		object Priority { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(7)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(7)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(8)]
		object LastUpdate { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		[DispId(9)]
		object Notes { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(9)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(9)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set; }

		/// <summary>
		/// DispIds jump from 9 to 12 here because dispatch selects members by id, not by
		/// declaration order. ObjectType (12) and ParentID (13) follow the methods' ids 10 and 11,
		/// and renumbering any of them redirects the call to a different member.
		/// </summary>
		[DispId(12)]
		ObjectType ObjectType { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(12)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(12)]
			set; }

		[DispId(13)]
		int ParentID { [MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(13)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(13)]
			set; }

		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		[DispId(10)]
		bool Update();

		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		[DispId(11)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetLastError();
	}
}
