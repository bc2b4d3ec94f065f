/*
 * Treats a reference to one value as the start of a run of another type. It returns either a
 * read-only span of the given length or a reference at an index, without bounds or layout checks.
 */
using System;
using System.Runtime.CompilerServices;

namespace AlraNex.Connect.Common.Addin {
  internal sealed class Span {
    public static ReadOnlySpan<TTo> DangerousCreate<TFrom, TTo>(in TFrom arrayPin, int length) {
      ref TFrom startPos = ref Unsafe.AsRef(in arrayPin);
      ref TTo start = ref Unsafe.As<TFrom, TTo>(ref startPos);
      return global::System.Runtime.InteropServices.MemoryMarshal.CreateReadOnlySpan(ref start, length);
    }

    public static ref TTo Get<TFrom, TTo>(ref TFrom arrayPin, int index) {
      ref TTo start = ref Unsafe.As<TFrom, TTo>(ref arrayPin);
      return ref Unsafe.Add(ref start, index);
    }
  }
}
