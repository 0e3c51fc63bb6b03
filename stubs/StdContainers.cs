/*
 * Stands in for outside code: C++ standard library containers whose element type the code never
 * shows, as plain blocks of their 32-bit size, each with the copy helper the copiers call (it
 * copies the whole block and returns the target); and the library's heap push
 * (_Push_heap_by_index) with the ordering predicate fnh (a &lt; b) that the sift-downs bjec and
 * brry hand it.
 */
using System;
using System.Runtime.InteropServices;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct azp { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct iwy { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iwx { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct avt { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iwj { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct jid { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct jha { }
}

/// <summary>The heap's ordering predicate: a comes before b when a &lt; b (a max-heap).</summary>
internal struct fnh
{
}

internal unsafe partial class Module1
{
	internal static std.azp* bnrj(std.azp* target, std.azp* source) { *target = *source; return target; }
	internal static std.iwy* cfwl(std.iwy* target, std.iwy* source) { *target = *source; return target; }
	internal static std.iwx* cgbr(std.iwx* target, std.iwx* source) { *target = *source; return target; }
	internal static std.avt* cgbo(std.avt* target, std.avt* source) { *target = *source; return target; }
	internal static std.iwj* cfvg(std.iwj* target, std.iwj* source) { *target = *source; return target; }
	internal static std.jid* chyl(std.jid* target, std.jid* source) { *target = *source; return target; }
	internal static std.jha* chyp(std.jha* target, std.jha* source) { *target = *source; return target; }

	/// <summary>
	/// Moves *val up from hole towards top: while hole is below top and its parent is less than
	/// the value, the parent moves down into the hole. The value is then stored at the final hole.
	/// </summary>
	internal static void _Push_heap_by_index<T>(T* first, int hole, int top, T* val, fnh pred) where T : unmanaged, IComparable<T>
	{
		T value = *val;
		for (int parent = (hole - 1) / 2; hole > top && first[parent].CompareTo(value) < 0; parent = (hole - 1) / 2)
		{
			first[hole] = first[parent];
			hole = parent;
		}
		first[hole] = value;
	}
}
