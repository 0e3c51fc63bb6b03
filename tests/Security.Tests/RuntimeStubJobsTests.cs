/*
 * Exercises Module1's low-level routines through raw pointers into stack and native memory. The
 * routines cover pointer and instruction copies, overlapping byte moves, in-place lower-casing,
 * mapping error codes to COMException, heap sift-down, file-status mapping and a search for the
 * next scheduled day. Each test fills a buffer, calls one routine and compares the buffer or the
 * result with values traced by hand. The tests share no state.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

namespace Security.Tests
{
	/// <summary>Jobs 1, 9, 12 and 22, run through Module1's routines over the outside-code stand-ins.</summary>
	public unsafe class RuntimeStubJobsTests
	{
		[Fact]
		public void Job1_CheckedCopyMoveAndLowerCase()
		{
			int* slots = stackalloc int[] { 7, 8, 9 }, slotCopy = stackalloc int[3];
			// The destination comes first, then the source, then an element count of 3.
			Module1.audg((void**)slotCopy, (void**)slots, 3);
			Assert.Equal(new[] { 7, 8, 9 }, new Span<int>(slotCopy, 3).ToArray());
			long* code = stackalloc long[] { -1, 42 }, codeCopy = stackalloc long[2];
			Module1.audh((ATL.adq.INSTRUCTION*)codeCopy, (ATL.adq.INSTRUCTION*)code, 2);
			Assert.Equal(new long[] { -1, 42 }, new Span<long>(codeCopy, 2).ToArray());
			byte* bytes = stackalloc byte[] { 1, 2, 3, 4, 5, 0, 0, 0 };
			// Copies the first 2 bytes to offset 5, so the buffer becomes 1,2,3,4,5,1,2,0 before
			// the next call reads it.
			Module1.audv(bytes + 5, 3, bytes, 2);
			// The destination starts one byte after the source and they overlap by three bytes.
			// The expected 1,1,2,3,4 shows that the source's original 1,2,3,4 arrive intact, as a
			// memmove gives, rather than a forward copy that would repeat the first 1.
			Module1.aueb(bytes + 1, 7, bytes, 4);
			Assert.Equal(new byte[] { 1, 1, 2, 3, 4, 1, 2, 0 }, new Span<byte>(bytes, 8).ToArray());

			byte* text = stackalloc byte[9];
			"MiXeD 1Z\0"u8.CopyTo(new Span<byte>(text, 9));
			// Only letters change; the space, the digit and the terminating zero keep their
			// values.
			Module1.auei((sbyte*)text, 9);
			Assert.Equal("mixed 1z\0"u8.ToArray(), new Span<byte>(text, 9).ToArray());
			new byte[] { (byte)'A', (byte)'B', 0xC4, (byte)'Z', 0 }.CopyTo(new Span<byte>(text, 9));
			// cjqe must lower the ASCII letters around the byte 0xC4 and leave that byte as it is.
			Module1.cjqe(text, 9);
			Assert.Equal(new byte[] { (byte)'a', (byte)'b', 0xC4, (byte)'z', 0 }, new Span<byte>(text, 5).ToArray());
		}

		[Fact]
		public void Job1_ErrorsBecomeHResults()
		{
			byte* bytes = (byte*)NativeMemory.Alloc(8);
			try
			{
				new Span<byte>(bytes, 8).Fill(9);
				// The requested 5 bytes exceed the destination size of 4. The next assertion
				// expects the destination's 4 bytes zeroed and the source's first byte still 9.
				Assert.Equal(-2147024809, Assert.Throws<COMException>(() => Module1.audv(bytes, 4, bytes + 4, 5)).HResult);
				Assert.Equal(new byte[] { 0, 0, 0, 0, 9 }, new Span<byte>(bytes, 5).ToArray());
				// Error 12 and error 99 are expected to map to different HResults.
				Assert.Equal(-2147024882, Assert.Throws<COMException>(() => Module1.aueh(12)).HResult);
				Assert.Equal(-2147467259, Assert.Throws<COMException>(() => Module1.aueh(99)).HResult);
				"ABC"u8.CopyTo(new Span<byte>(bytes, 3));
				// The 3 bytes hold no zero within the given length, so auei is expected to throw
				// and leave the text unchanged.
				Assert.Equal(-2147024809, Assert.Throws<COMException>(() => Module1.auei((sbyte*)bytes, 3)).HResult);
				Assert.Equal("ABC"u8.ToArray(), new Span<byte>(bytes, 3).ToArray());
			}
			finally
			{
				NativeMemory.Free(bytes);
			}
		}

		[Fact]
		public void Job9_SiftDownLeavesAMaxHeapHoldingTheValue()
		{
			// Pop the top of { 20, 15, 18, 7, 9, 12, 3 }: the last value is re-placed among 6.
			ushort* shorts = stackalloc ushort[] { 20, 15, 18, 7, 9, 12, 20 };
			ushort last = 3;
			// Index 0 is the hole left by the popped top, 6 is the heap size after the pop, and
			// last points at the value to re-place. Slot 6 lies beyond the heap and is not
			// checked.
			Module1.bjec(shorts, 0, 6, &last, default);
			AssertMaxHeap(new Span<ushort>(shorts, 6).ToArray(), new ushort[] { 3, 7, 9, 12, 15, 18 });
			// Replace the top of a heap of 7 with 35.
			uint* words = stackalloc uint[] { 50, 40, 30, 20, 10, 25, 5 };
			uint value = 35;
			// With hole 0 and size 7, the old top 50 is dropped and 35 takes its place, so the
			// heap holds the other six values plus 35.
			Module1.brry(words, 0, 7, &value, default);
			AssertMaxHeap(new Span<uint>(words, 7).ToArray(), new uint[] { 5, 10, 20, 25, 30, 35, 40 });
		}

		private static void AssertMaxHeap<T>(T[] heap, T[] sortedContents) where T : IComparable<T>
		{
			// Sorting both sides checks the contents as a multiset. The loop then checks that each
			// parent at (i-1)/2 is not smaller than its child; for example, i = 5 and i = 6 both
			// have parent 2.
			Assert.Equal(sortedContents, heap.OrderBy(x => x).ToArray());
			for (int i = 1; i < heap.Length; i++)
				Assert.True(heap[(i - 1) / 2].CompareTo(heap[i]) >= 0, $"heap[{i}] is above its parent");
		}

		[Fact]
		public void Job12_FileStatusFromErrorAndStats()
		{
			int* status = stackalloc int[2];
			uint* stats = stackalloc uint[6];
			// Each case sets only the attributes word and the reparse tag word of the stats
			// record. 365 and 511 are 0555 and 0777 in octal.
			var cases = new (uint error, uint attributes, uint tag, int type, int perms)[]
			{
				(0, 0x01, 0, 2, 365),             // read-only file
				(0, 0x10, 0, 3, 511),             // directory
				(0, 0x400, 0xA000000C, 4, 511),   // symbolic link reparse point
				(2, 0, 0, 1, 65535),              // file not found
			};
			foreach (var c in cases)
			{
				stats[4] = c.attributes;
				stats[5] = c.tag;
				// bxrr writes the type and the permissions into the two ints of status,
				// overwriting them for each case.
				Module1.bxrr((std.filesystem.file_status*)status, (__std_win_error)c.error, (__std_fs_stats*)stats);
				Assert.Equal((c.type, c.perms), (status[0], status[1]));
			}
		}

		[Fact]
		public void Job22_NextDayTheScheduleAllows()
		{
			// Friday 10 May 2024, 13:30; days 15 and 20, Mondays only; the hour is marked for reset.
			var date = new tm { tm_year = 124, tm_mon = 4, tm_mday = 10, tm_hour = 13, tm_min = 30, tm_wday = 5, tm_yday = 130 };
			// Day bits are zero-based, so bit 14 is day 15 and bit 19 is day 20. Weekday bit 1 is
			// Monday, counting Sunday as 0, and 0x7F allows all seven days.
			uint days = 1u << 14 | 1u << 19, mondays = 1u << 1, everyDay = 0x7F;
			uint marked = 1u << (int)cron.detail.cron_field.hour_of_day;
			// Day 15 is a Wednesday and fails the Monday-only set, so the search stops on Monday
			// the 20th. tm_yday moves up by 10 to 140, and the marked hour is reset to 0 while the
			// minute 30 is kept.
			Assert.Equal(20u, Module1.cnen(&date, (std.kms*)&days, 10, (std.kmp*)&mondays, 5, (std.kmp*)&marked));
			Assert.Equal((20, 4, 1, 140, 0, 30), (date.tm_mday, date.tm_mon, date.tm_wday, date.tm_yday, date.tm_hour, date.tm_min));

			// From Tuesday 28 May only day 3 is allowed: the search carries into June.
			date = new tm { tm_year = 124, tm_mon = 4, tm_mday = 28, tm_wday = 2, tm_yday = 148 };
			days = 1u << 2;
			// Day 3 is not left in May, so the month rolls to index 5. The weekday moves six days
			// from Tuesday the 28th to Monday the 3rd.
			Assert.Equal(3u, Module1.cnen(&date, (std.kms*)&days, 28, (std.kmp*)&everyDay, 2, (std.kmp*)&marked));
			Assert.Equal((3, 5, 124, 1), (date.tm_mday, date.tm_mon, date.tm_year, date.tm_wday));
		}

		[Fact]
		public void Job22_DayZeroIsOutOfRange()
		{
			tm* date = stackalloc tm[1];
			uint* sets = stackalloc uint[] { 1, 0x7F, 0 };
			// The day set holds only bit 0, which is day 1; passing 0 as the day is expected to
			// throw.
			Assert.Throws<ArgumentOutOfRangeException>(() => Module1.cnen(date, (std.kms*)sets, 0, (std.kmp*)(sets + 1), 0, (std.kmp*)(sets + 2)));
		}
	}
}
