/*
 * Dual COM interface with three parameterless yes-or-no queries on a schema property. Its DispIds
 * start at 14, and late-bound callers depend on those exact numbers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EA
{
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("778F9C75-532E-42BE-A7B0-216FA2649975")]
    [ComImport]
    public interface IEADualSchemaProperty
    {
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsPrimitive();

        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsInline();

        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsByReference();
    }
}
