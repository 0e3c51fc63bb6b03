/*
 * Checks the Module1 routines that fill or reset zeroed native records: chart number blocks,
 * pricing by method, project record reset, setup defaults and dates, and new-company setup. Every
 * record comes from TestRecords.New, so any field a test does not set starts at zero, and several
 * expected values rely on that.
 */
using System;
using System.Linq;
using Xunit;

namespace Security.Tests
{
	/// <summary>Jobs 7, 10, 11, 13 and 14: chart blocks, pricing, project reset and company setup.</summary>
	public unsafe class SetupTests
	{
		[Fact]
		public void Job7_ChartCategoriesAndNumberBlocks()
		{
			CBChart* c = TestRecords.New<CBChart>();
			int[] numbers = { -5, 0, 79, 80, 250, 799, 800 };
			// Blocks hold 80 numbers each: 80 gives 1, 250 gives 3 and 799 gives 9. Negative
			// numbers and 800 give 0.
			Assert.Equal(new uint[] { 0, 0, 0, 1, 3, 9, 0 }, numbers.Select(n => Module1.bgry(c, n)));
			int[] categories = { 1, 2, 4, 10, 0, 11, -1 };
			// Category n from 1 to 10 starts at (n-1)*80; for example, 4 gives 240. The values 0,
			// 11 and -1 give 0.
			Assert.Equal(new uint[] { 0, 80, 240, 720, 0, 0, 0 }, categories.Select(n => Module1.bgrx(c, n)));
		}

		[Fact]
		public void Job10_PriceByEachMethod()
		{
			var p = TestRecords.New<CDPersistentPrice>();
			p->value = 25;
			// These are the results for methods 0 to 7 in order with value 25. Methods 0, 4 and 7
			// return the value itself.
			double[] expected = { 25, 40, 30, 15, 25, 45, 50, 25 };
			for (int m = 0; m < 8; m++)
			{
				p->method = (eSLPRCM)m;
				Assert.Equal(expected[m], Module1.btee((CBPrice*)p, 20, 40, 2));
			}
			p->method = (eSLPRCM)3;
			// Method 3 gave 15 with 40 as the third argument, but gives 0 when that argument is
			// 10.
			Assert.Equal(0.0, Module1.btee((CBPrice*)p, 20, 10, 2));
		}

		[Fact]
		public void Job11_ResetLeavesEveryFieldZero()
		{
			var r = TestRecords.New<CDPersistentProjectRecord>();
			// Fills the eight contiguous doubles that start at cuhg, so the reset must clear that
			// whole run as well as the two int fields.
			new Span<double>(&r->cuhg, 8).Fill(7);
			r->cuhh = r->cucy = 3;
			Module1.buru((CBProjectRecord*)r);
			Assert.Equal(new double[8], new Span<double>(&r->cuhg, 8).ToArray());
			Assert.Equal((0, 0), (r->cuhh, r->cucy));
		}

		[Fact]
		public void Job13_SetupDefaultsAndDates()
		{
			var s = TestRecords.New<CDPersistentSetup>();
			// Filling with 9 shows that cbgh writes every option byte, including the zeros in the
			// ninth and fifteenth positions.
			new Span<sbyte>(&s->options, 15).Fill(9);
			Assert.True(Module1.cbgh((CBSetup*)s));
			Assert.Equal(new sbyte[] { 1, 1, 1, 1, 1, 1, 1, 1, 0, 1, 1, 1, 1, 2, 0 }, new Span<sbyte>(&s->options, 15).ToArray());
			s->dates.cvqm = s->dates.cvql = 3;
			// With the flag false, the first four dates take 45000, the two set to 3 are cleared,
			// and the seventh becomes 45001.
			Module1.cbhp((CBSetup*)s, 45000, false);
			Assert.Equal(new double[] { 45000, 45000, 45000, 45000, 0, 0, 45001 }, new Span<double>(&s->dates, 7).ToArray());
		}

		[Fact]
		public void Job13_StoredSettlementsDateIsKeptElseSetupDateWithOverride()
		{
			var s = TestRecords.New<CDPersistentSetup>();
			// settlementsCreated is set by the first call and kept by later calls, whatever the
			// flag. cvqq follows the latest date, 48000.
			Module1.cbhp((CBSetup*)s, 46000, true);
			Assert.Equal(46000, s->dates.settlementsCreated);
			Module1.cbhp((CBSetup*)s, 47000, true);
			Module1.cbhp((CBSetup*)s, 48000, false);
			Assert.Equal(46000, s->dates.settlementsCreated);
			Assert.Equal(48000, s->dates.cvqq);
		}

		/// <summary>
		/// Allocates a zeroed string record and assigns the text through Module1's own assignment
		/// routine.
		/// </summary>
		static CSGString* Text(string text)
		{
			CSGString* s = TestRecords.New<CSGString>();
			TestRecords.SetText(s, text);
			return s;
		}

		[Fact]
		public void Job14_NewCompanySetupIsFilled()
		{
			var ctx = TestRecords.New<CDContext>();
			ctx->data.cuwf = ctx->data.cozl = ctx->data.cqqp = 1;
			var s = TestRecords.New<CDPersistentSetup>();
			s->cxdv = s->cxdu = 9;
			// The expected row shows currency 3 copied to three fields, cxdv and cxdu cleared from
			// 9, year-end month 11, and financialYear 1975 for the argument 5.
			Module1.cflc((CBBusContext*)ctx, (CBSetup*)s, 3, Text("Acme Ltd"), Text("GB"), true, 11, 5, (eBusinessType.eBusinessType)2);
			Assert.Equal(new[] { 3, 3, 3, 0, 0, 1, 2, 1, 11, 1975, 1, 2, 0 }, new int[] { s->sales.baseCurrency, s->currency.baseCurrency, s->baseCurrency,
				s->cxdv, s->cxdu, s->cxdt, (int)s->vatScheme, s->cvrx, s->yearEndMonth, s->financialYear, s->cxdr, (int)s->businessType, s->editing });
			Assert.Equal(("Acme Ltd", "GB"), (TestRecords.Text(&s->company.name), TestRecords.Text(&s->countryCode)));
		}

		[Fact]
		public void Job14_ChoicesFollowContextAndRanges()
		{
			var ctx = TestRecords.New<CDContext>();
			ctx->data.cuwf = 2;
			var s = TestRecords.New<CDPersistentSetup>();
			s->vatScheme = eVATScheme.eVATScheme.CashReceipts;
			s->cvrx = 7; s->cxdr = 5; s->cxdt = 9; s->yearEndMonth = 4;
			// With the flag false and month 12, vatScheme, yearEndMonth and cxdt become 0, cvrx 7
			// and cxdr 5 are kept, and 1970 becomes the year.
			Module1.cflc((CBBusContext*)ctx, (CBSetup*)s, 1, Text(""), Text(""), false, 12, 1970, 0);
			Assert.Equal(new[] { 0, 7, 0, 1970, 0, 5 }, new int[] { (int)s->vatScheme, s->cvrx, s->yearEndMonth, s->financialYear, s->cxdt, s->cxdr });
			s->yearEndMonth = 4;
			// With the flag true, vatScheme and cvrx become 1, and month -1 leaves yearEndMonth 0
			// rather than 4.
			Module1.cflc((CBBusContext*)ctx, (CBSetup*)s, 1, Text(""), Text(""), true, -1, 1970, 0);
			Assert.Equal(new[] { 1, 1, 0 }, new int[] { (int)s->vatScheme, s->cvrx, s->yearEndMonth });
		}
	}
}
