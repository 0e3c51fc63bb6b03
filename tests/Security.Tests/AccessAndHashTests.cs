/*
 * Exercises Module1's access-option, module-check, screen-level and hash-check routines on records
 * made by TestRecords.New. Each test plants known bytes, calls the routines, and compares the
 * answers or the bytes left behind. The screen-level tests rely on the codes in Shared, on 260 and
 * 375 sharing one slot, and on levels being held as signed bytes.
 */
using System;
using System.Linq;
using nsAccessRightModule;
using Xunit;
using static Security.Tests.TestRecords;

namespace Security.Tests
{
	/// <summary>Jobs 2 to 6: access options, module checks, screen levels and hash checks.</summary>
	public unsafe class AccessAndHashTests
	{
		// Screen codes with a level of their own; aumz and auna also list 260 and 375, which share one.
		static readonly int[] Shared = { 91, 256, 257, 258, 259, 261, 267, 268, 285, 288, 306, 329, 334, 335, 338, 339, 344, 362, 363, 379, 380, 381, 382, 383, 384, 385, 386 };

		/// <summary>
		/// The options map is reached by viewing a CBAccess as its CDPersistentAccess layout, and
		/// every test that reads or plants option bytes goes through here.
		/// </summary>
		static accessoptionsmap* Map(CBAccess* a) => &((CDPersistentAccess*)a)->options;

		[Fact]
		public void Job2_DefaultOptionsSetOnlyTheirFlags()
		{
			var m = New<accessoptionsmap>();
			new Span<byte>(m, sizeof(accessoptionsmap)).Fill(9);
			Module1.aukf(m);
			// Nine groups of four flags give the 36 values below, ordered by group and then cpbu,
			// cpbs, cpbr, cpbq.
			var got = new[] { m->cpbt, m->cpbp, m->cpbo, m->cpbn, m->cpbm, m->cpbl, m->cpbk, m->graph, m->cpbh }
				.SelectMany(g => new[] { g.cpbu, g.cpbs, g.cpbr, g.cpbq });
			// For example, index 9 is cpbo.cpbs and keeps the fill, and indexes 32 to 34 show that
			// only cpbq is set in cpbh.
			Assert.Equal(new sbyte[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 9, 1, 1, 1, 9, 1, 1, 1, 9, 1, 1, 1, 1, 1, 1, 1, 9, 1, 1, 1, 1, 1, 1, 9, 9, 9, 1 }, got);
			Assert.Equal((0, 1, 1, 9, 9), (m->cpbj, m->cpbg, m->cpbf, m->level91, m->coze));
		}

		[Fact]
		public void Job3_ModuleCheckAnswersFromThatModulesOptionBits()
		{
			var a = New<CBAccess>();
			for (int i = 0; i < 12; i++)
			{
				new Span<byte>(a, sizeof(CBAccess)).Clear();
				(&Map(a)->salesOptions)[i] = 0b101;
				for (int j = 0; j < 12; j++)
					Assert.Equal(i == j ? (true, false, true) : (false, false, false),
						(Module1.aulf(a, (AccessRightModule)j, 1), Module1.aulf(a, (AccessRightModule)j, 2), Module1.aulf(a, (AccessRightModule)j, 4)));
			}
			// After the loop only module 11 holds bits, yet modules 12 and -1 still answer true
			// for bit 2, which no module has set.
			Assert.True(Module1.aulf(a, (AccessRightModule)12, 2));
			Assert.True(Module1.aulf(a, (AccessRightModule)(-1), 2));
		}

		[Fact]
		public void Job4_ListedScreenCodes()
		{
			var a = New<CBAccess>();
			for (int code = -2; code <= 400; code++)
			{
				// A listed code is one whose level can be read and written.
				bool listed = Shared.Contains(code) || code == 260 || code == 375;
				Assert.Equal((listed, listed, listed, listed), (Module1.aumz(code), Module1.auna(code), Module1.aunb(a, code) != -1, Module1.aunc(a, code, 0)));
			}
		}

		[Fact]
		public void Job5_ScreenLevelsRoundTripThroughBothPairs()
		{
			var a = New<CBAccess>();
			// 375 is left out because it shares 260's level and would overwrite the value written
			// for 260.
			var codes = Shared.Append(260).ToArray();
			for (int i = 0; i < codes.Length; i++)
				Assert.True(Module1.aunc(a, codes[i], 10 + i));
			for (int i = 0; i < codes.Length; i++)
				Assert.Equal((10 + i, 10 + i), (Module1.aunb(a, codes[i]), Module1.aund(a, codes[i])));
			for (int i = 0; i < codes.Length; i++)
				Assert.True(Module1.aune(a, codes[i], 50 - i));
			for (int i = 0; i < codes.Length; i++)
				Assert.Equal(50 - i, Module1.aunb(a, codes[i]));

			// 260 and 375 share one level; levels are narrowed to a signed byte.
			Assert.True(Module1.aunc(a, 375, 200));
			// 200 narrowed to a signed byte is 200 - 256 = -56, and reading through 260 or 375
			// gives the same value.
			Assert.Equal((-56, -56), (Module1.aunb(a, 260), Module1.aund(a, 375)));
			Assert.True(Module1.aune(a, 260, 128));
			Assert.Equal(-128, Module1.aunb(a, 375));

			// The snapshot proves that the rejected calls below change no byte of the record.
			var before = new Span<byte>(a, sizeof(CBAccess)).ToArray();
			foreach (int code in new[] { 0, 90, 262, 387, -91 })
			{
				Assert.Equal((-1, -1), (Module1.aunb(a, code), Module1.aund(a, code)));
				Assert.False(Module1.aunc(a, code, 5));
				Assert.False(Module1.aune(a, code, 5));
			}
			Assert.Equal(before, new Span<byte>(a, sizeof(CBAccess)).ToArray());
		}

		[Fact]
		public void Job6_HashChecksCompareFiveSignedBytesAtTheirOffsets()
		{
			// Each record stores its five hash bytes in consecutive named fields, starting at the first.
			var ac = New<CBAccess>();
			var b = New<CDPersistentBank>();
			var n = New<CDPersistentNom>();
			var c = New<CDPersistentSalpurBase>();
			var s = New<CDPersistentSalpurBase>();
			var k = New<CDPersistentStock>();
			var t = New<CDPersistentTransplit>();
			// Each entry gives the address of the first stored hash byte, the five string offsets
			// that must match it, and the call under test.
			var checks = new (nint first, int[] at, Func<nint, bool> check)[]
			{
				((nint)(&Map(ac)->coze), new[] { 3, 8, 11, 21, 27 }, h => Module1.aumb(ac, (std.abv*)h)),
				((nint)(&b->cqrn), new[] { 5, 9, 16, 24, 31 }, h => Module1.bekz((CBBank*)b, (std.abv*)h)),
				((nint)(&n->ctqk), new[] { 2, 4, 13, 19, 30 }, h => Module1.bryl((CBNom*)n, (std.abv*)h)),
				((nint)(&c->cvel), new[] { 7, 8, 12, 21, 29 }, h => Module1.cajc((CBCustomer*)c, (std.abv*)h)),
				((nint)(&s->cvel), new[] { 5, 11, 19, 27, 28 }, h => Module1.calx((CBSupplier*)s, (std.abv*)h)),
				((nint)(&k->cwet), new[] { 1, 10, 14, 26, 30 }, h => Module1.cclp((CBStock*)k, (std.abv*)h)),
				((nint)(&t->cwvx), new[] { 6, 12, 18, 22, 23 }, h => Module1.ceqy((CBTransplit*)t, (std.abv*)h)),
			};
			foreach (var (first, at, check) in checks)
			{
				var text = new byte[32];
				byte[] stored = { 0x85, 0xF0, 0xFF, 0x80, 0xC4 };
				for (int i = 0; i < 5; i++)
					text[at[i]] = ((byte*)first)[i] = stored[i];
				Assert.True(check((nint)StdString(text)));
				// Stored bytes of 0x80 and above match only as signed; a flipped top bit at any one fails.
				for (int i = 0; i < 5; i++)
				{
					var bad = (byte[])text.Clone();
					// XOR with 0x80 flips only the top bit, so for example 0x85 becomes 0x05.
					bad[at[i]] ^= 0x80;
					Assert.False(check((nint)StdString(bad)), $"offset {at[i]}");
				}
			}
		}
	}
}
