// Stands in for the part of Enterprise Architect's COM type library (namespace EA) that EA.Interop uses but does not declare:
// the file interfaces that FileClass (EA.Interop EA.cs) implements. The members and DispIds are those that class implements;
// the Guid is this stand-in's own.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("25E153F5-BB45-4FA2-9075-EE26FAF33FD3")]
    [ComImport]
    public interface IDualFile
    {
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Update();

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLastError();
    }

    /// <summary>
    /// Coclass interface of FileClass: the dual interface under the coclass's name, with the same Guid.
    /// </summary>
    [Guid("25E153F5-BB45-4FA2-9075-EE26FAF33FD3")]
    [ComImport]
    public interface File : IDualFile
    {
    }
}
