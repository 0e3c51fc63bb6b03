using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Security.Tests
{
	/// <summary>Builds native records and members the way the program's callers hand them in.</summary>
	internal static unsafe class TestRecords
	{
		/// <summary>A zeroed record of T in native memory.</summary>
		internal static T* New<T>() where T : unmanaged => (T*)NativeMemory.AllocZeroed((nuint)sizeof(T));

		/// <summary>A std string holding text, its chars on the heap when longer than 15.</summary>
		internal static std.abv* StdString(byte[] text)
		{
			std.aco* s = New<std.aco>();
			if (text.Length <= 15)
				text.CopyTo(new Span<byte>(s->chars, 16));
			else
				s->heap = NativeHandles.AddText(text);
			s->size = (uint)text.Length;
			s->capacity = (uint)Math.Max(text.Length, 15);
			return (std.abv*)s;
		}

		/// <summary>The handle that a reference member holds to point at record.</summary>
		internal static int Ref(void* record) => NativeHandles.AddPointer(record);

		internal static void SetText(CSGString* s, string text)
		{
			fixed (char* chars = text)
				Module1.AssignString(s, chars);
		}

		internal static string Text(CSGString* s) => Encoding.Latin1.GetString(MemoryMarshal.CreateReadOnlySpanFromNullTerminated((byte*)Module1.GetText(s)));

		internal static string Text(std.abv* s) => Encoding.Latin1.GetString((byte*)Module1.dahz((std.aco*)s), (int)((std.aco*)s)->size);
	}
}
