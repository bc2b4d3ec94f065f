/*
 * Declares the managed side of a COM type library so .NET code can call a native automation
 * server. It holds GUID-tagged enums whose values cross the boundary as plain integers, and
 * ComImport classes whose extern methods the runtime routes to the COM object by dispatch ID. It
 * also holds IDispatch-only interfaces for the IASTItem/IASTAttribute nodes and the IApp object.
 * No method body runs in managed code: VARIANT arguments travel as object and BSTR results as
 * string. Navigation methods return untyped IDispatch objects, which callers must cast or
 * late-bind to keep walking.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
	/// <summary>
	/// The Guid ties the enum to its type-library identity. Members without explicit values are
	/// numbered from zero by position, so ctInvalid is 0 and ctOperationParam is 5.
	/// </summary>
	[Guid("F799D4E7-380E-4812-964C-4ECB55A53AC4")]
	public enum EnumCodeElementType
	{
		ctInvalid,
		ctNamespace,
		ctClass,
		ctAttribute,
		ctOperation,
		ctOperationParam
	}

	/// <summary>
	/// Implicit numbering gives cpWhole 0, cpNotes 1 and cpText 2; reordering members changes the
	/// integers the server receives.
	/// </summary>
	[Guid("8B40670D-534C-416C-9A84-09AC7A9ADEAA")]
	public enum EnumCodeSection
	{
		cpWhole,
		cpNotes,
		cpText
	}

	[Guid("1987B040-FD0B-4051-9C7C-7E78A27D5377")]
	public enum EnumFilenameDialog
	{
		dlgOpen,
		dlgSave
	}

	[Guid("6402E05F-6218-468D-BF1F-C8AD2CB1E87E")]
	public enum EnumMVErrorType
	{
		mvError,
		mvWarning,
		mvInformation,
		mvErrorCritical
	}

	[Guid("592C5CDF-958F-475C-91E9-655B4C80C2BA")]
	public enum EnumRelationSetType
	{
		/// <summary>
		/// Values run from 0 here to rsParents at 6; inserting a member shifts every later value
		/// across the COM boundary.
		/// </summary>
		rsGeneralizeStart,
		rsGeneralizeEnd,
		rsRealizeStart,
		rsRealizeEnd,
		rsDependStart,
		rsDependEnd,
		rsParents
	}

	/// <summary>
	/// Positional numbering ends with sdRobustness at 7; member names are kept exactly as declared,
	/// because renaming changes source compatibility but not the value.
	/// </summary>
	[Guid("05AE1D6D-BF0D-4174-88D6-C563CBE79316")]
	public enum EnumScenarioDiagramType
	{
		sdActivity,
		sdActivityWithActivityParameter,
		sdActivityWithAction,
		sdActivityhWithActionPin,
		sdRuleFlow,
		sdState,
		sdSequence,
		sdRobustness
	}

	[Guid("453C19AD-546A-4D85-80C7-CA1567447AA4")]
	public enum EnumScenarioTestType
	{
		stInternal,
		stExternal,
		stHorizontalTestSuite,
		stVerticalTestSuite
	}

	/// <summary>
	/// Every member is numbered implicitly, so xmiEADefault is 0 and xmiEA2511 is 25; new entries
	/// must be appended, not inserted, or existing values shift.
	/// </summary>
	[Guid("0054F30A-8D5B-44DA-AE6D-BD5D34896440")]
	public enum EnumXMIType
	{
		xmiEADefault,
		xmiRoseDefault,
		xmiEA10,
		xmiEA11,
		xmiEA12,
		xmiRose10,
		xmiRose11,
		xmiRose12,
		xmiMOF13,
		xmiMOF14,
		xmiEA20,
		xmiEA21,
		xmiEA211,
		xmiEA212,
		xmiEA22,
		xmiEA23,
		xmiEA24,
		xmiEA241,
		xmiEA242,
		xmiEcore,
		xmiBPMN20,
		xmiXPDL22,
		xmiEA251,
		xmiARCGIS,
		xmiNative,
		xmiEA2511
	}

	/// <summary>
	/// Both values are distinct powers of two, so OR-ing them yields 3; the enum has no Flags
	/// attribute, so ToString on a combined value prints the number.
	/// </summary>
	[Guid("089F4B7A-90B9-48D5-9C44-AF47A1A48C05")]
	public enum ExportPackageXMIFlag
	{
		epSaveToStub = 1,
		epExcludeEAExtensions = 2
	}

	/// <summary>
	/// Numbering starts at 1, so a default-initialized field of this type holds 0, which matches no
	/// named member.
	/// </summary>
	[Guid("336F495C-9B1F-4469-BA2A-1CA1665678DD")]
	public enum FeatureDisplayMode
	{
		ResizeObject = 1,
		WrapFeature = 2,
		TruncateFeature = 3
	}

	/// <summary>
	/// ComImport makes instances wrappers around the registered COM class. ClassInterfaceType.None
	/// means no class interface is generated, so the members are reached through the implemented
	/// interfaces.
	/// </summary>
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("A32B0AD9-0B26-4957-8066-498C01B3B2C5")]
	public class ElementGridClass : IDualElementGrid, ElementGrid
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetLastError();

		/// <summary>
		/// The cell comes back as a VARIANT unboxed into object, so the caller inspects its runtime
		/// type.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetCell(int nRow, int nCol);

		/// <summary>
		/// Data is marshaled as a VARIANT; any boxable value can be passed, and the bool result
		/// reports the server's answer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern bool SetCell(int nRow, int nCol, [MarshalAs(UnmanagedType.Struct)] object data);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern int GetRowCount();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern int GetColumnCount();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern bool Update();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		public virtual extern bool SetGridSize(int nRow, int nCol);
	}

	/// <summary>
	/// DefaultMember("Get") makes Get the indexer-like default member for late-bound callers.
	/// </summary>
	[ComImport]
	[DefaultMember("Get")]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("44F06B02-9FBC-4808-8F77-5CCCF374008E")]
	public class EventPropertiesClass : _EventProperties, EventProperties, IEnumerable
	{
		/// <summary>
		/// DispId -4 is the standard COM new-enumerator ID. The custom marshaler turns the returned
		/// IEnumVARIANT into an IEnumerator, which lets foreach walk the collection.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();

		/// <summary>
		/// DispId 0 is the COM default value member. The index is sent as a VARIANT, so its
		/// accepted types are decided by the server.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern EventProperty Get([MarshalAs(UnmanagedType.Struct), In] object index);
	}

	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("41A09304-8AD5-4AEF-80A5-CAEBAEE06332")]
	public class FileClass : IDualFile, File
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern bool Update();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetLastError();
	}

	/// <summary>
	/// The FHidden flag keeps the interface out of type-library browsers. InterfaceIsIDispatch
	/// means every call goes through IDispatch::Invoke by DispId.
	/// </summary>
	[ComImport]
	[Guid("733E7359-2D32-4D4A-B411-26449C81EFA8")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IASTAttribute
	{
		[DispId(1)]
		object Name
		{
			// The getter and setter share DispId 1; COM tells them apart by property-get versus
			// property-put invocation, not by ID.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		[DispId(2)]
		object Value
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		/// <summary>
		/// Sibling navigation returns a bare IDispatch object that the caller must cast or
		/// late-bind.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(3)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetNext();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(4)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetPrevious();
	}

	[ComImport]
	[Guid("48767E21-BCF0-4720-9DE6-3F3234D661B0")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IASTItem
	{
		[DispId(1)]
		object Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		/// <summary>
		/// GetFristAttribute, GetChild, GetParent, GetNext and GetPrevious each return an untyped
		/// IDispatch, which gives callers links down, up and sideways between nodes.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetFristAttribute();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(3)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetChild();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(4)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetParent();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(5)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetNext();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(6)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetPrevious();
	}

	/// <summary>
	/// Repository and Project are exchanged as IDispatch objects in both directions, so assigned
	/// values must be COM-visible dispatch objects.
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("725264E9-F59D-474B-9AF8-E571C0631B71")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	public interface IApp
	{
		[DispId(1)]
		object Repository
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

		[DispId(2)]
		object Project
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

		[DispId(3)]
		bool Visible
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			set;
		}

		/// <summary>
		/// All three arguments are input-only VARIANTs, so values passed in are not copied back
		/// after the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(4)]
		void SetLocalPath([MarshalAs(UnmanagedType.Struct), In] object ID, [MarshalAs(UnmanagedType.Struct), In] object Language, [MarshalAs(UnmanagedType.Struct), In] object Path);

		/// <summary>
		/// The command is a plain int and Parameters a VARIANT. The result is also a VARIANT, so
		/// its shape depends on the command sent.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(5)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object RunCommand(int Command, [MarshalAs(UnmanagedType.Struct)] object Parameters);
	}
}
