/*
 * Checks Module1's predicates and updaters over header and split records that are built zeroed,
 * with only the type and the fields under test set. Set runs a predicate over types 0 to 26 and
 * returns the types it accepts, so each expected array is the full accepted set. A type added to
 * or dropped from a set fails the test.
 */
using System;
using System.Linq;
using Xunit;
using T = eTransaction.eTransaction;
using C = eControlAccountEnum.eControlAccountEnum;

namespace Security.Tests
{
	/// <summary>Jobs 15 to 18: transaction type tests, payments, cached outstanding amounts, control values.</summary>
	public unsafe class TransactionTests
	{
		static CDPersistentTranhead* Head(int type) { var h = TestRecords.New<CDPersistentTranhead>(); h->type = (T)type; return h; }

		static CDPersistentTransplit* Split(int type) { var s = TestRecords.New<CDPersistentTransplit>(); s->type = (T)type; return s; }

		/// <summary>
		/// Types outside 0 to 26 are not probed by this helper.
		/// </summary>
		static int[] Set(delegate*<CBTranhead*, bool> test) => Enumerable.Range(0, 27).Where(t => test((CBTranhead*)Head(t))).ToArray();

		[Fact]
		public void Job15_TypeSets()
		{
			Assert.Equal(new[] { 3, 4, 8, 9, 11, 12, 13, 14, 17, 18, 24, 25 }, Set(&Module1.cdia));
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 12, 14, 18, 24 }, Set(&Module1.cdic));
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 24, 25 }, Set(&Module1.cdid));
			Assert.Equal(new[] { 6, 7, 8, 9, 10, 25 }, Set(&Module1.cdie));
			int[] paid = { 3, 4, 8, 9, 11, 12, 13, 14, 15, 16, 17, 18, 24, 25 };
			// cdpb and cdpf accept the same 14 types: the cdia set plus 15 and 16.
			Assert.Equal(paid, Set(&Module1.cdpb));
			Assert.Equal(paid, Set(&Module1.cdpf));
			// These results hold with every flag zero; the next test shows how the flags change
			// cdoy's answer.
			Assert.Equal(new[] { 0, 1, 2, 6, 7, 19, 20, 21, 22, 23, 26 }, Set(&Module1.cdoy));
		}

		[Fact]
		public void Job15_CdoyGates()
		{
			// Types 2 and 7 need cwpf and cpll zero; other types ignore them. Any true flag needs cwqu zero and cdni false.
			(int type, int cwpf, int cpll, int cwqu, sbyte cdni, bool result)[] cases =
			{
				(2, 1, 0, 0, 0, false), (7, 0, 1, 0, 0, false), (1, 1, 1, 0, 0, true), (26, 1, 1, 0, 0, true),
				(2, 0, 0, 1, 0, false), (7, 0, 0, 0, 1, false), (1, 0, 0, 1, 0, false), (26, 0, 0, 0, 1, false),
			};
			foreach (var c in cases)
			{
				var h = Head(c.type);
				h->cwpf = c.cwpf; h->cpll = c.cpll; h->cwqu = c.cwqu; h->cdni = c.cdni;
				// The case tuple is the failure message, so a failing row shows its own values.
				Assert.True(c.result == Module1.cdoy((CBTranhead*)h), $"{c}");
			}
		}

		[Fact]
		public void Job16_PaymentChangesTypeReducesAmountsAndSetsFlag()
		{
			// Payment changes 3 to 4, 5 to 2, 8 to 9 and 10 to 7; the other listed types keep
			// their type.
			int[] from = { 3, 5, 8, 10, 1, 2, 4, 7, 9 }, to = { 4, 2, 9, 7, 1, 2, 4, 7, 9 };
			for (int i = 0; i < from.Length; i++)
			{
				var h = Head(from[i]); var s = Split(from[i]);
				// A null first argument and an amount of 0 are enough to change the type.
				Module1.cdqa(null, (CBTranhead*)h, 0); Module1.cdqb(null, (CBTransplit*)s, 0);
				Assert.Equal((to[i], to[i]), ((int)h->type, (int)s->type));
			}
			// Total 60 + 40: 99.996 left is within half a cent of it once rounded, so paid; 50 left is not.
			foreach (var (paid, rounded, flag) in new[] { (100.004, 100.0, 1), (150.0, 50.0, 0) })
			{
				var h = Head(3); var s = Split(3);
				h->cvnb = h->cplh = s->cwsu = s->cwsr = 200;
				// paidInFull starts as the opposite of the expected flag, so the routines must
				// both set it and clear it.
				h->cplj = s->cwst = 60; h->cpli = s->cwss = 40; h->paidInFull = s->paidInFull = 1 - flag;
				Module1.cdqa(null, (CBTranhead*)h, paid); Module1.cdqb(null, (CBTransplit*)s, paid);
				Assert.Equal((rounded, 200 - paid, flag), (h->cvnb, h->cplh, h->paidInFull));
				Assert.Equal((rounded, 200 - paid, flag), (s->cwsu, s->cwsr, s->paidInFull));
			}
		}

		[Fact]
		public void Job17_ComputesOnceThenReturnsTheCache()
		{
			// b gives byte access to the split. The calls set bytes 126 and 144 to 1 and zero the
			// doubles at 136 and 160.
			var s = Split(2); byte* b = (byte*)s;
			s->cenv = 1; s->cquc = 100; s->cqub = 20.004; s->cwsu = 50; s->cwst = 30; s->cwss = 10.006; s->cwsr = 5;
			for (int call = 0; call < 2; call++)
			{
				*(double*)(b + 136) = *(double*)(b + 160) = 9;
				// cenq is cquc + cqub - cwsu = 100 + 20.004 - 50 = 70.004, rounded to 70. cenr is
				// cwst + cwss - cwsr = 35.006, rounded to 35.01. The second pass zeroes cquc and
				// cwst but expects the same values, so the results come from the cache.
				Assert.Equal((70.0, 35.01), (Module1.cenq((CBTransplit*)s), Module1.cenr((CBTransplit*)s)));
				Assert.Equal((1, 1, 0.0, 0.0), (b[126], b[144], *(double*)(b + 136), *(double*)(b + 160)));
				s->cquc = s->cwst = 0;
			}
			b[126] = b[144] = 0;
			// With the flags cleared, both are recomputed from the zeroed inputs: 20.004 - 50
			// rounds to -30, and 10.006 - 5 rounds to 5.01.
			Assert.Equal((-30.0, 5.01), (Module1.cenq((CBTransplit*)s), Module1.cenr((CBTransplit*)s)));
		}

		[Fact]
		public void Job17_AmountByTypeAndZeroWhenCenvFalse()
		{
			for (int t = -1; t < 27; t++)
				for (sbyte cenv = 0; cenv < 2; cenv++)
				{
					var s = Split(t); byte* b = (byte*)s;
					s->cenv = cenv; s->cquc = 100; s->cqub = 20.004; s->cwsu = 12.3456; s->cwst = 30; s->cwss = 10.006; s->cwsr = 5.678;
					*(double*)(b + 128) = *(double*)(b + 152) = 7;
					// Types 1 and 6 return cwsu and cwsr rounded to cents. Types 2, 4, 7 and 9 use
					// the formulas traced above; for example, 100 + 20.004 - 12.3456 = 107.6584
					// gives 107.66. Any other type, and any split with cenv 0, gives 0.
					var expected = cenv == 0 ? (0.0, 0.0) : t is 1 or 6 ? (12.35, 5.68) : t is 2 or 7 or 4 or 9 ? (107.66, 34.33) : (0.0, 0.0);
					Assert.Equal(expected, (Module1.cenq((CBTransplit*)s), Module1.cenr((CBTransplit*)s)));
				}
		}

		[Fact]
		public void Job18_SignedRoundedControlValue()
		{
			for (int t = -1; t < 28; t++)
			{
				var s = Split(t); s->cquc = 100.004; s->cqub = 20;
				C account = (C)7; double value = 42;
				bool posted = Module1.cepd((CBTransplit*)s, &account, &value);
				// cquc + cqub = 120.004 rounds to 120. Types 1 and 24 post +120 to Debtors, 2 to 5
				// post -120 to Debtors, 6 and 25 post -120 to Creditors, and 7 to 10 post +120 to
				// Creditors. Any other type returns false and leaves both outputs untouched.
				var expected = t is 1 or 24 ? (true, C.Debtors, 120.0) : t is >= 2 and <= 5 ? (true, C.Debtors, -120.0)
					: t is 6 or 25 ? (true, C.Creditors, -120.0) : t is >= 7 and <= 10 ? (true, C.Creditors, 120.0) : (false, (C)7, 42.0);
				Assert.Equal(expected, (posted, account, value));
			}
		}
	}
}
