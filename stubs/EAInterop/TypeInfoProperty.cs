// Stands in for the part of Enterprise Architect's COM type library (namespace EA) that EA.Interop uses but does not declare:
// TypeInfoProperty, the item IDualTypeInfoProperties.Items returns (EA.Interop EA.DualInterfaces.cs). No member of it is used, so none is
// declared; the Guid is this stand-in's own.
using System;
using System.Runtime.InteropServices;

namespace EA
{
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("C6140CF4-DD3B-4BED-B641-2DE75678BE24")]
    [ComImport]
    public interface TypeInfoProperty
    {
    }
}
