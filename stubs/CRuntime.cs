/*
 * Stands in for outside code: the C runtime's checked memory and string routines (memcpy_s,
 * memmove_s, _strlwr_s, _mbslwr_s), ATL's "throw this HRESULT" helper (AtlThrow) and ATL's
 * 8-byte thunk INSTRUCTION record. The routines return the C runtime's errno values:
 * 0 for success, 22 (EINVAL) for a null pointer or an unterminated string, 34 (ERANGE) for a
 * count larger than the destination.
 */
using System;
using System.Runtime.InteropServices;

namespace ATL.adq
{
	/// <summary>One 8-byte thunk instruction; the code only copies whole ones.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct INSTRUCTION
	{
	}
}

internal unsafe partial class Module1
{
	/// <summary>
	/// memcpy_s: copies count bytes from src to dest, which holds destSize bytes. A count of 0
	/// succeeds; a null dest gives 22; a null src (22) or a count above destSize (34) clears dest.
	/// </summary>
	internal static int memcpy_s(void* dest, uint destSize, void* src, uint count)
	{
		if (count == 0)
			return 0;
		if (dest == null)
			return 22;
		if (src == null || count > destSize)
		{
			NativeMemory.Clear(dest, destSize);
			return src == null ? 22 : 34;
		}
		Buffer.MemoryCopy(src, dest, destSize, count);
		return 0;
	}

	/// <summary>memmove_s: the same checks as memcpy_s; the copy already allows overlapping regions.</summary>
	internal static int memmove_s(void* dest, uint destSize, void* src, uint count) => memcpy_s(dest, destSize, src, count);

	/// <summary>_strlwr_s: the single-byte form of _mbslwr_s.</summary>
	internal static int _strlwr_s(sbyte* str, uint sizeInChars) => _mbslwr_s((byte*)str, sizeInChars);

	/// <summary>
	/// _mbslwr_s: lower-cases ASCII A-Z in place, leaving bytes 0x80 and above alone. Returns 22,
	/// changing nothing, when str is null or no terminating zero lies within sizeInBytes.
	/// </summary>
	internal static int _mbslwr_s(byte* str, uint sizeInBytes)
	{
		if (str == null)
			return 22;
		uint length = 0;
		while (length < sizeInBytes && str[length] != 0)
			length++;
		if (length == sizeInBytes)
			return 22;
		for (uint i = 0; i < length; i++)
			if (str[i] >= 'A' && str[i] <= 'Z')
				str[i] += 'a' - 'A';
		return 0;
	}

	/// <summary>Throws an exception carrying the HRESULT; never returns.</summary>
	internal static void AtlThrow(int hr) => throw new COMException(null, hr);
}
