/*
 * The one table behind every 4-byte pointer member of the 32-bit records (a CSGString's text, a
 * std string's heap buffer, a smart reference, a list or a stream): the member holds an index
 * into this table, and 0 stands for null. Texts are kept in pinned, zero-terminated arrays, so a
 * pointer to their characters stays valid while the program runs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static class NativeHandles
{
	private static readonly List<object> table = new List<object> { null };

	internal static int Add(object value)
	{
		lock (table)
		{
			table.Add(value);
			return table.Count - 1;
		}
	}

	internal static object Get(int handle)
	{
		lock (table)
		{
			return table[handle];
		}
	}

	internal static unsafe int AddPointer(void* pointer) => pointer == null ? 0 : Add((IntPtr)pointer);

	internal static unsafe void* Pointer(int handle) => handle == 0 ? null : (void*)(IntPtr)Get(handle);

	/// <summary>Stores a copy of text with a terminating zero and returns its handle.</summary>
	internal static unsafe int AddText(ReadOnlySpan<byte> text)
	{
		byte[] chars = GC.AllocateArray<byte>(text.Length + 1, pinned: true);
		text.CopyTo(chars);
		return Add(chars);
	}

	internal static unsafe byte* Text(int handle) => (byte*)Marshal.UnsafeAddrOfPinnedArrayElement((byte[])Get(handle), 0);
}
