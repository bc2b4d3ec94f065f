// Stands in for the part of Enterprise Architect's COM type library (namespace EA) that EA.Interop uses but does not declare:
// the element grid interfaces that ElementGridClass (EA.Interop EA.cs) implements. The members and DispIds are those that
// class implements; the Guid is this stand-in's own.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("C8D45F55-0F16-48B7-BC7F-FDE645348790")]
    [ComImport]
    public interface IDualElementGrid
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLastError();

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCell(int nRow, int nCol);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetCell(int nRow, int nCol, [MarshalAs(UnmanagedType.Struct)] object data);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetRowCount();

        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetColumnCount();

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Update();

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SetGridSize(int nRow, int nCol);
    }

    /// <summary>
    /// Coclass interface of ElementGridClass: the dual interface under the coclass's name, with the same Guid.
    /// </summary>
    [Guid("C8D45F55-0F16-48B7-BC7F-FDE645348790")]
    [ComImport]
    public interface ElementGrid : IDualElementGrid
    {
    }
}
