/*
 * Drives Module1's VAT routines over records in native memory. These are the transfer-required
 * check and amount loading on a transfer record addressed by byte offsets, the revaluation split,
 * and writing, archiving and restoring a tax code's seven lists. Reference members hold handles
 * from TestRecords.Ref or NativeHandles.Add, and the tests write those handles at fixed offsets.
 * Within a test, each assertion depends on the record state left by the steps before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;
using Status = eVatTransferedStatus.eVatTransferedStatus;
using Transfer = SBD.Line50.Financials.CVatTransfer;

namespace Security.Tests
{
	/// <summary>Jobs 20, 23 and 24: VAT tax code list walks, VAT transfers and revaluation splits.</summary>
	public unsafe class VatTests
	{
		[Fact]
		public void Job23_IsVatTransferRequired()
		{
			byte* t = (byte*)TestRecords.New<Transfer>();
			var ledger = TestRecords.New<CDPersistentVATLedgerRecord>();
			var vatReturn = TestRecords.New<CBVATReturn>();
			// The data context sits at offset 56 inside the transfer, so changes made through dc
			// are seen by the routine.
			DDataContext* dc = &((CDContext*)(t + 56))->data;
			*(int*)(t + 68) = TestRecords.Ref(ledger);
			*(int*)(t + 72) = TestRecords.Ref(vatReturn);
			ledger->transferedStatus = Status.eVTS_TRANSFERED_PART;
			ledger->amount = 5;
			vatReturn->chwb = 1;
			int Required() => Module1.IsVatTransferRequired((Transfer*)t);
			*(double*)(t + 48) = 7;
			Assert.Equal(0, Required()); // zero amounts: 48 is ignored in standard mode
			dc->extendedVatMode = 1;
			// Extended mode counts the amount at offset 48, so the 7 there makes a transfer
			// required.
			Assert.Equal(1, Required());
			dc->extendedVatMode = 0;
			*(double*)(t + 32) = *(double*)(t + 40) = 10;
			// In standard mode, the amounts at offsets 32 and 40 count.
			Assert.Equal(1, Required());
			ledger->amount = 0;
			// A zero ledger amount still gives 1 while the transfer amounts are nonzero.
			Assert.Equal(1, Required());
			((Transfer*)t)->cnmz = 1;
			Assert.Equal(0, Required());
			ledger->amount = 5;
			dc->companyDataMode = COMPANYDATAMODE.MTD_PTY_COMPANYMODE;
			// MTD company mode gives 0 even though the other conditions hold.
			Assert.Equal(0, Required());
			dc->companyDataMode = COMPANYDATAMODE.STANDARD_COMPANYMODE;
			vatReturn->chwb = 0;
			Assert.Equal(0, Required());
			vatReturn->chwb = 1;
			ledger->transferedStatus = Status.eVTS_TRANSFERED_ALL;
			// A ledger that is already fully transferred gives 0.
			Assert.Equal(0, Required());
		}

		[Fact]
		public void Job23_LoadVatTransferAmounts()
		{
			byte* t = (byte*)TestRecords.New<Transfer>();
			var ledger = TestRecords.New<CDPersistentVATLedgerRecord>();
			var archive = TestRecords.New<CDPersistentVATReturnArchive>();
			*ledger = new CDPersistentVATLedgerRecord { transferedStatus = Status.eVTS_TRANSFERED_ALL, standardFirstAmount = 1, standardSecondAmount = 2, extendedFirstAmount = 3, extendedSecondAmount = 4, extendedThirdAmount = 5 };
			*archive = new CDPersistentVATReturnArchive { firstAmount = 6, secondAmount = 7, thirdAmount = 8 };
			*(int*)(t + 68) = TestRecords.Ref(ledger);
			*(int*)(t + 76) = TestRecords.Ref(archive);
			DDataContext* dc = &((CDContext*)(t + 56))->data;
			double[] Load()
			{
				Module1.LoadVatTransferAmounts((Transfer*)t);
				return new[] { *(double*)(t + 32), *(double*)(t + 40), *(double*)(t + 48) };
			}
			dc->extendedVatMode = 1;
			// In extended mode, a fully transferred ledger loads the archive's three amounts, and
			// a partly transferred ledger loads the ledger's extended amounts.
			Assert.Equal(new double[] { 6, 7, 8 }, Load());
			ledger->transferedStatus = Status.eVTS_TRANSFERED_PART;
			Assert.Equal(new double[] { 3, 4, 5 }, Load());
			dc->extendedVatMode = 0;
			// Standard mode loads the two standard amounts and 0 for the third, whatever the
			// status.
			Assert.Equal(new double[] { 1, 2, 0 }, Load());
			ledger->transferedStatus = Status.eVTS_TRANSFERED_ALL;
			*(int*)(t + 76) = 0;
			// Handle 0 for the archive still lets standard mode load.
			Assert.Equal(new double[] { 1, 2, 0 }, Load());
		}

		[Theory]
		[InlineData(true, -25, 0, 120)]
		[InlineData(true, 30, 50, 70)]
		[InlineData(true, 110, 120, 0)]
		[InlineData(false, 30, 0, 120)]
		[InlineData(false, -110, 120, 0)]
		[InlineData(false, 5, 15, 105)]
		[InlineData(true, 4e-9, 20, 100)]
		[InlineData(false, -4e-9, 20, 100)]
		public void Job24_AdjustVatableRevaluation(bool shortFall, double value, double tax, double net)
		{
			// The total of 120 stays fixed. Tax becomes 20 + value with shortFall and 20 - value
			// without it, clamped to 0..120, and net takes the rest. For example, false with 5
			// gives 15 and 105, and values of a few billionths leave both unchanged.
			fju allocation = new fju { revaluation = value };
			double vatTax = 20, vatNet = 100;
			Module1.AdjustVatableRevaluation(&allocation, shortFall, null, null, &vatTax, &vatNet, 0);
			Assert.Equal((tax, net), (vatTax, vatNet));
		}

		private static List<IntPtr>[] Lists(CBVATReturnTaxCode* code, params int[] counts)
		{
			// Each record of list l is 224 bytes filled with l*16 + i + 1, so every record can be
			// told apart. A negative count leaves the list null.
			var lists = counts.Select((n, l) => n < 0 ? null : Enumerable.Range(0, n).Select(i =>
			{
				var p = (byte*)NativeMemory.Alloc(224);
				new Span<byte>(p, 224).Fill((byte)(l * 16 + i + 1));
				return (IntPtr)p;
			}).ToList()).ToArray();
			// The handle for list l goes at offset 144 + 4*l, and a null list gets handle 0.
			for (int l = 0; l < 7; l++)
				*(int*)((byte*)code + 144 + 4 * l) = lists[l] == null ? 0 : NativeHandles.Add(lists[l]);
			return lists;
		}

		/// <summary>
		/// The expected stream holds, for each list in order, a 4-byte count followed by its
		/// records' bytes.
		/// </summary>
		private static byte[] Blocks(IEnumerable<List<IntPtr>> lists) => lists.SelectMany(l =>
			BitConverter.GetBytes(l.Count).Concat(l.SelectMany(p => new Span<byte>((void*)p, 224).ToArray()))).ToArray();

		[Fact]
		public void Job20_cjdoWalksTheListsSkippingEmptyOptionalOnes()
		{
			var code = TestRecords.New<CBVATReturnTaxCode>();
			// The fifth and sixth lists have handle 0 and are expected to be left out entirely.
			// The second list exists but is empty, so it is written as a count of 0.
			var lists = Lists(code, 1, 0, 2, 1, -1, -1, 3);
			var stream = new MemoryStream();
			var writer = new TempFileTransactionWriter { stream = NativeHandles.Add(stream) };
			Module1.cjdo(code, &writer);
			Assert.Equal(Blocks(lists.Where(l => l != null)), stream.ToArray());
			// With all seven lists present, every one is written.
			lists = Lists(code, 1, 0, 2, 1, 2, 1, 3);
			stream.SetLength(0);
			Module1.cjdo(code, &writer);
			Assert.Equal(Blocks(lists), stream.ToArray());
		}

		[Fact]
		public void Job20_ArchiveRoundTripRestoresEachList()
		{
			var code = TestRecords.New<CBVATReturnTaxCode>();
			// Only the sixth list has handle 0, so the archive holds six blocks.
			var lists = Lists(code, 1, 0, 2, 1, 2, -1, 3).Where(l => l != null).ToArray();
			byte[] before = Blocks(lists);
			string path = Path.GetTempFileName();
			try
			{
				var archivePath = TestRecords.New<CSGString>();
				TestRecords.SetText(archivePath, path);
				Module1.cjdm(code, archivePath);
				Assert.Equal(before, File.ReadAllBytes(path));
				foreach (var l in lists)
					l.Clear();
				// After every list is cleared, cjdn refills each one from the file and leaves the
				// file empty.
				Module1.cjdn(code, archivePath);
				Assert.Equal(before, Blocks(lists));
				Assert.Empty(File.ReadAllBytes(path));
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
