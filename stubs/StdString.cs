/*
 * Stands in for outside code: the C++ standard library's 32-bit std::string (std.abv, 24 bytes)
 * and its storage part (std.aco), with the library's "pointer to the chars" (dahz) and assignment
 * (atwk, and dahx which is the same assignment). Short strings (capacity at most 15) keep their
 * chars inline in bytes 0..15; longer ones keep, in bytes 0..3, a NativeHandles text handle to
 * their chars. The size is at offset 16 and the capacity at 20.
 */
using System;
using System.Runtime.InteropServices;

namespace std
{
	/// <summary>The storage of a std.abv: inline chars or a heap text handle, size, capacity.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 24)]
	internal unsafe struct aco
	{
		[FieldOffset(0)] internal fixed sbyte chars[16];
		[FieldOffset(0)] internal int heap;
		[FieldOffset(16)] internal uint size;
		[FieldOffset(20)] internal uint capacity;
	}

	/// <summary>The string; its storage is the aco at offset 0 (callers cast abv* to aco*).</summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct abv
	{
	}
}

internal unsafe partial class Module1
{
	/// <summary>Returns a pointer to the string's zero-terminated chars.</summary>
	internal static sbyte* dahz(std.aco* s) => s->capacity <= 15 ? s->chars : (sbyte*)NativeHandles.Text(s->heap);

	/// <summary>
	/// Assigns source to target: target gets its own copy of the chars (inline when the size is at
	/// most 15, else a new NativeHandles text), the size and the capacity. Returns target.
	/// </summary>
	internal static std.abv* atwk(std.abv* target, std.abv* source)
	{
		std.aco* to = (std.aco*)target, from = (std.aco*)source;
		if (to == from)
			return target;
		uint size = from->size, capacity = from->capacity;
		var text = new ReadOnlySpan<byte>(dahz(from), (int)size);
		*to = default;
		if (size <= 15)
		{
			text.CopyTo(new Span<byte>(to->chars, 16));
			capacity = Math.Min(capacity, 15u);
		}
		else
			to->heap = NativeHandles.AddText(text);
		to->size = size;
		to->capacity = capacity;
		return target;
	}

	/// <summary>The same assignment as atwk.</summary>
	internal static std.abv* dahx(std.abv* target, std.abv* source) => atwk(target, source);
}
