/*
 * The VAT transfer and the records it refers to (ledger record, VAT return, return archive), the
 * payment allocation whose revaluation AdjustVatableRevaluation splits, and the VAT return tax
 * code whose seven transaction lists cjdm, cjdn and cjdo walk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace SBD.Line50.Financials
{
	/// <summary>
	/// Module1 reads its amounts at 32, 40 and 48, its data context at 60 and its references to
	/// the ledger record (68), the VAT return (72) and the return archive (76) raw.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 80)]
	internal struct CVatTransfer
	{
		[FieldOffset(16)] internal ushort cnmz;
	}
}

namespace eVatTransferedStatus
{
	internal enum eVatTransferedStatus
	{
		eVTS_NOT_TRANSFERED,
		eVTS_TRANSFERED_PART,
		eVTS_TRANSFERED_ALL
	}
}

internal enum COMPANYDATAMODE : byte
{
	STANDARD_COMPANYMODE,
	MTD_PTY_COMPANYMODE
}

/// <summary>A reference to a VAT ledger record: its handle in NativeHandles.</summary>
internal struct jey
{
	internal int handle;
}

/// <summary>A reference to a VAT return.</summary>
internal struct iwm
{
	internal int handle;
}

/// <summary>A reference to a VAT return archive.</summary>
internal struct jev
{
	internal int handle;
}

/// <summary>A reference to a list of VAT return transactions.</summary>
internal struct jih
{
	internal int handle;
}

[StructLayout(LayoutKind.Explicit, Size = 80)]
internal struct CDPersistentVATLedgerRecord
{
	[FieldOffset(28)] internal eVatTransferedStatus.eVatTransferedStatus transferedStatus;
	[FieldOffset(32)] internal double amount;
	[FieldOffset(40)] internal double standardFirstAmount;
	[FieldOffset(48)] internal double standardSecondAmount;
	[FieldOffset(56)] internal double extendedFirstAmount;
	[FieldOffset(64)] internal double extendedSecondAmount;
	[FieldOffset(72)] internal double extendedThirdAmount;
}

[StructLayout(LayoutKind.Sequential, Size = 80)]
internal struct CBVATLedgerRecord
{
}

[StructLayout(LayoutKind.Explicit, Size = 56)]
internal struct CDPersistentVATReturnArchive
{
	[FieldOffset(32)] internal double firstAmount;
	[FieldOffset(40)] internal double secondAmount;
	[FieldOffset(48)] internal double thirdAmount;
}

[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct CBVATReturnArchive
{
}

/// <summary>A payment allocation and the revaluation it stores.</summary>
internal struct fju
{
	internal double revaluation;
}

/// <summary>An invoice or credit note.</summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct aqe
{
}

[StructLayout(LayoutKind.Sequential, Size = 136)]
internal struct CBTax
{
}

/// <summary>The tax base (up to 136), then its own members; the lists are at 144 to 168.</summary>
[StructLayout(LayoutKind.Sequential, Size = 180)]
internal struct CBVATReturnTaxCode
{
}

/// <summary>Writes transactions to a temporary file: the handle of its stream.</summary>
internal struct TempFileTransactionWriter
{
	internal int stream;
}

internal partial class Module1
{
	internal static unsafe int chwb(CBVATReturn* vatReturn) => vatReturn->chwb;

	/// <summary>The transfer's own stored flag.</summary>
	internal static unsafe bool cnmz(SBD.Line50.Financials.CVatTransfer* transfer) => transfer->cnmz != 0;

	/// <summary>The revaluation value that the payment allocation stores.</summary>
	internal static unsafe double cnoa(fju* pPaymentAllocation, bool bShortFall, aqe* pInvoice, aqe* pCredit, double* dfVatableRevaluationTax, double* dfVatableRevaluationNet, double dfNetValueDiscount) => pPaymentAllocation->revaluation;

	/// <summary>Copies the tax base, its CDObject part first, and returns target.</summary>
	internal static unsafe CBTax* AssignTax(CBTax* target, CBTax* source)
	{
		AssignObject((CDObject*)target, (CDObject*)source);
		Buffer.MemoryCopy((byte*)source + 28, (byte*)target + 28, 108, 108);
		return target;
	}

	internal static unsafe void cxsy(jih* target, jih* source) => *target = *source;

	/// <summary>The list of transactions (CBVATReturnTransaction pointers) that the member holds.</summary>
	internal static unsafe List<IntPtr> cxsx(jih* list) => (List<IntPtr>)NativeHandles.Get(list->handle);

	internal static unsafe bool cxsv(jih* list) => list->handle != 0;

	/// <summary>Appends the list's transactions to the archive file at archivePath.</summary>
	internal static unsafe void citw(List<IntPtr> transactions, CSGString* archivePath)
	{
		using (var archive = new FileStream(ArchivePath(archivePath), FileMode.Append))
		{
			WriteTransactions(archive, transactions);
		}
	}

	/// <summary>
	/// Takes the first block of transactions back out of the archive file at archivePath, in the
	/// order citw wrote them, and adds them to the list.
	/// </summary>
	internal static unsafe void citx(List<IntPtr> transactions, CSGString* archivePath)
	{
		string path = ArchivePath(archivePath);
		byte[] archive = File.ReadAllBytes(path);
		int count = BitConverter.ToInt32(archive, 0);
		int size = sizeof(CBVATReturnTransaction);
		for (int i = 0; i < count; i++)
		{
			IntPtr transaction = (IntPtr)NativeMemory.Alloc((nuint)size);
			Marshal.Copy(archive, 4 + i * size, transaction, size);
			transactions.Add(transaction);
		}
		File.WriteAllBytes(path, archive[(4 + count * size)..]);
	}

	/// <summary>Hands the list's transactions to the temporary-file writer.</summary>
	internal static unsafe void ciux(List<IntPtr> transactions, TempFileTransactionWriter* writer) => WriteTransactions((Stream)NativeHandles.Get(writer->stream), transactions);

	/// <summary>The path's 8-bit text, decoded as AssignString stores it.</summary>
	private static unsafe string ArchivePath(CSGString* archivePath) => System.Text.Encoding.Latin1.GetString(MemoryMarshal.CreateReadOnlySpanFromNullTerminated((byte*)GetText(archivePath)));

	/// <summary>Writes the number of transactions, then each transaction record.</summary>
	private static unsafe void WriteTransactions(Stream stream, List<IntPtr> transactions)
	{
		stream.Write(BitConverter.GetBytes(transactions.Count));
		foreach (IntPtr transaction in transactions)
		{
			stream.Write(new ReadOnlySpan<byte>((void*)transaction, sizeof(CBVATReturnTransaction)));
		}
	}
}
