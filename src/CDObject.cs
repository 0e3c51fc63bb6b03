/*
 * The shared foundations of the native records: the CDObject base (28 bytes, derived members
 * start at 28), the CRefCountObject base (16 bytes), the 4-byte CSGString, and the base copiers,
 * the string text accessor and the rounding that the routines call.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct CDObject
{
}

/// <summary>A reference-counted base: its vtable at 0 and its reference count at 4.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct CRefCountObject
{
	[FieldOffset(4)] internal int refCount;
}

/// <summary>A string member: a handle to its 8-bit text in NativeHandles, 0 while it is empty.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CSGString
{
	internal int text;
}

internal partial class Module1
{
	private static readonly int emptyText = NativeHandles.AddText(default);

	/// <summary>
	/// Copies the CRefCountObject base and returns target. The reference count belongs to each
	/// object, so only the members after it are copied.
	/// </summary>
	internal static unsafe CRefCountObject* AssignRefCountObject(CRefCountObject* target, CRefCountObject* source)
	{
		Buffer.MemoryCopy((byte*)source + 8, (byte*)target + 8, 8, 8);
		return target;
	}

	/// <summary>The string's text as a zero-terminated 8-bit C string.</summary>
	internal static unsafe sbyte* GetText(CSGString* s) => (sbyte*)NativeHandles.Text(s->text == 0 ? emptyText : s->text);

	/// <summary>Rounds half away from zero to the given number of decimal places.</summary>
	internal static double Round(double value, int places) => Math.Round(value, places, MidpointRounding.AwayFromZero);
}
