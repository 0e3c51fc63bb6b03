/*
 * Checks the record copiers by reflection against layout strings, then checks cgpv clearing a
 * document result and the GetInvoiceFile lookup. Job8 fills the source with a counting pattern and
 * the target with 0xFF, plants real strings and references, runs the copier, and builds the
 * expected bytes from the source, with gaps kept at 0xFF.
 */
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace Security.Tests
{
	/// <summary>Jobs 8, 19 and 21: the record copiers, clearing a document result, the invoice layout file.</summary>
	public unsafe class CopierTests
	{
		// A layout lists the members that are not plain raw copies: g = gap bytes the copier must not
		// write (0-3 the AssignObject vtable slot, 0-7 the AssignRefCountObject vtable and reference count),
		// s = CSGString, a = std string (24 bytes), r = reference member. Every other byte is copied raw.
		[Theory]
		[InlineData("bhqa", "g9-11 s32 a76")]
		[InlineData("bmmu", "g0-3 s28 s32 g36-39 s60 g69-71 s72 s84 s88 g97-99 s100")]
		[InlineData("buqs", "g0-7")]
		[InlineData("byvp", "g0-7 g17-19 a32 a56 a80 a104 g129-131")]
		[InlineData("cfbp", "g0-3 r28 g42-43 g62-63 g86-87 s88 s92 s96 s100 g105-107 g122-123 s124 s176 g181-183 r184")]
		[InlineData("cfbw", "g0-3 g196-199 s208 s212 g218-219 r220")]
		[InlineData("cfep", "a4 a28 a56 a80 a104 a128 a152 a176 g205-207")]
		[InlineData("cfer", "a8 a32 a56 g84-87 a96 a120 g145-147 g156-159")]
		[InlineData("cfes", "a8 a32 a68 g113-115")]
		[InlineData("cfpa", "a0 a24 a48 a72 a96 a132 a156 a212")]
		[InlineData("chtg", "g0-3 g28-31 g49-51 r52 r80 g84-87")]
		[InlineData("chtk", "g0-3 r144 r148 r152 r156 r160 r164 r168 r176")]
		[InlineData("chts", "g0-3 r28 s36 r68 r72 g76-79")]
		[InlineData("ckdm", "g0-3 s12 s24 s28 s32 s36 s40 s44 s48 s52 s56 s68")]
		[InlineData("cnmr", "g0-7 g18-19 s20 s24 g28-31 g56-59 r68 r72 r76")]
		[InlineData("AssignNetworkSetup", "g0-3 s68")]
		public void Job8_CopierCopiesEveryMemberAndLeavesTheGaps(string copier, string layout)
		{
			// The copier is found by name among Module1's non-public static methods, and its first
			// parameter type fixes the record type and size.
			MethodInfo copy = typeof(Module1).GetMethod(copier, BindingFlags.NonPublic | BindingFlags.Static);
			System.Type type = copy.GetParameters()[0].ParameterType;
			int size = Marshal.SizeOf(type.GetElementType());
			byte* source = (byte*)NativeMemory.Alloc((nuint)size), target = (byte*)NativeMemory.Alloc((nuint)size);
			for (int i = 0; i < size; i++)
			{
				// Byte i holds i + 1 as a byte, so offset 28 holds 29 and offset 255 holds 0.
				source[i] = (byte)(i + 1);
				target[i] = 0xFF;
			}
			// "g9-11" parses to kind g with the range 9 to 11, and "s32" parses to kind s with the
			// single start 32.
			var members = layout.Split(' ').Select(m => (kind: m[0], range: m[1..].Split('-').Select(int.Parse).ToArray())).ToArray();
			foreach (var (kind, range) in members)
			{
				byte* at = source + range[0];
				if (kind == 's')
					TestRecords.SetText((CSGString*)at, "text " + range[0]);
				else if (kind == 'a')
					*(std.aco*)at = *(std.aco*)TestRecords.StdString(Encoding.Latin1.GetBytes("a long std string " + range[0]));
				else if (kind == 'r')
					*(int*)at = TestRecords.Ref(source);
			}

			// Pointer.Box and Unbox carry the pointer arguments through reflection, and the copier
			// must return target itself.
			Assert.True(Pointer.Unbox(copy.Invoke(null, new[] { Pointer.Box(target, type), Pointer.Box(source, type) })) == target);

			byte[] expected = new System.Span<byte>(source, size).ToArray(), actual = new System.Span<byte>(target, size).ToArray();
			foreach (var (kind, range) in members)
			{
				int from = range[0];
				byte* to = target + from, of = source + from;
				if (kind == 'g')
					System.Array.Fill(expected, (byte)0xFF, from, range[^1] - from + 1);
				else if (kind == 's')
				{
					Assert.Equal("text " + from, TestRecords.Text((CSGString*)to));
					// A different handle shows that the target got its own copy of the text rather
					// than the source's handle.
					Assert.NotEqual(*(int*)of, *(int*)to);
				}
				else if (kind == 'a')
				{
					Assert.Equal("a long std string " + from, TestRecords.Text((std.abv*)to));
					Assert.NotEqual(*(int*)of, *(int*)to);
				}
				else
					Assert.True(NativeHandles.Pointer(*(int*)to) == source);
				// Member bytes, 24 for a std string and 4 otherwise, are taken from the result, so
				// the final comparison checks only raw bytes and gaps.
				if (kind != 'g')
					System.Array.Copy(actual, from, expected, from, kind == 'a' ? 24 : 4);
			}
			Assert.Equal(expected, actual);
		}

		[Fact]
		public void Job19_ClearingADocResultKeepsTheFirst16BytesAnd57To63()
		{
			CDocResult* result = TestRecords.New<CDocResult>();
			var bytes = new System.Span<byte>(result, 80);
			bytes.Fill(0xAB);
			Module1.cgpv(result);
			Assert.Equal(Enumerable.Range(0, 80).Select(i => i < 16 || i is >= 57 and <= 63 ? (byte)0xAB : (byte)0), bytes.ToArray());
		}

		[Fact]
		public void Job21_InvoiceFileByTypeAndKind()
		{
			// Each (type, kind) pair maps to the number in the same position; for example, (302,
			// 3) gives 178 and (304, -1) gives 0.
			Assert.Equal(new[] { 2, 1, 3, 177, 29, 72, 70, 71, 178, 0, 0, 0 }, new[] { (261, 0), (338, 1), (279, 2), (265, 3), (268, 0), (302, 0), (302, 1), (302, 2), (302, 3), (300, 0), (267, 4), (304, -1) }.Select(c => Module1.GetInvoiceFile(c.Item1, c.Item2)));
		}
	}
}
