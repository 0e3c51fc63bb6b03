/*
 * The transaction header and split records: their type, the amounts that payments reduce, the
 * parts of their totals, the paid-in-full flag, and the split's hash bytes. Module1 itself uses
 * offsets 126 to 167 of a split for its cached outstanding amounts.
 */
using System;
using System.Runtime.InteropServices;

namespace eTransaction
{
	/// <summary>A transaction type code, 1 to 25.</summary>
	internal enum eTransaction
	{
	}
}

namespace eControlAccountEnum
{
	/// <summary>
	/// Debtors is 0 and Creditors is 1.
	/// </summary>
	internal enum eControlAccountEnum
	{
		Debtors,
		Creditors
	}
}

/// <summary>
/// 88 bytes: type at 28, four doubles at 32 to 63, four ints at 64 to 79, the cdni byte at 80, and
/// padding from 81 to 87.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 88)]
internal struct CDPersistentTranhead
{
	[FieldOffset(28)] internal eTransaction.eTransaction type;
	[FieldOffset(32)] internal double cvnb;
	[FieldOffset(40)] internal double cplh;
	[FieldOffset(48)] internal double cplj;
	[FieldOffset(56)] internal double cpli;
	/// <summary>
	/// paidInFull is a 32-bit int, not a bool, and SetPaidInFull stores whatever int it is given.
	/// </summary>
	[FieldOffset(64)] internal int paidInFull;
	[FieldOffset(68)] internal int cwpf;
	[FieldOffset(72)] internal int cpll;
	[FieldOffset(76)] internal int cwqu;
	[FieldOffset(80)] internal sbyte cdni;
}

[StructLayout(LayoutKind.Sequential, Size = 88)]
internal struct CBTranhead
{
}

/// <summary>
/// 192 bytes, of which this struct names only offsets 28 to 89. The rest stays in the record and is
/// copied with it by AssignTransplit.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 192)]
internal struct CDPersistentTransplit
{
	[FieldOffset(28)] internal eTransaction.eTransaction type;
	/// <summary>
	/// Six doubles fill 32 to 79, paidInFull is an int at 80, and the single bytes cenv and cwvx to
	/// cwvt take 84 to 89.
	/// </summary>
	[FieldOffset(32)] internal double cwsu;
	[FieldOffset(40)] internal double cwsr;
	[FieldOffset(48)] internal double cwst;
	[FieldOffset(56)] internal double cwss;
	[FieldOffset(64)] internal double cquc;
	[FieldOffset(72)] internal double cqub;
	[FieldOffset(80)] internal int paidInFull;
	[FieldOffset(84)] internal sbyte cenv;
	[FieldOffset(85)] internal sbyte cwvx;
	[FieldOffset(86)] internal sbyte cwvw;
	[FieldOffset(87)] internal sbyte cwvv;
	[FieldOffset(88)] internal sbyte cwvu;
	[FieldOffset(89)] internal sbyte cwvt;
}

[StructLayout(LayoutKind.Sequential, Size = 192)]
internal struct CBTransplit
{
}

internal partial class Module1
{
	/// <summary>
	/// GetTransactionType, SetTransactionType and SetPaidInFull are overloaded for header and
	/// split. The pointer type picks the record and with it the offset; for example, paidInFull is
	/// at 64 in a header and 80 in a split.
	/// </summary>
	internal static unsafe eTransaction.eTransaction GetTransactionType(CDPersistentTranhead* header) => header->type;
	internal static unsafe void SetTransactionType(CDPersistentTranhead* header, eTransaction.eTransaction type) => header->type = type;
	internal static unsafe double cvnb(CDPersistentTranhead* header) => header->cvnb;
	/// <summary>
	/// Writers are named apart from their fields: cwtf writes cvnb and cwte writes cplh.
	/// </summary>
	internal static unsafe void cwtf(CDPersistentTranhead* header, double value) => header->cvnb = value;
	internal static unsafe double cplh(CDPersistentTranhead* header) => header->cplh;
	internal static unsafe void cwte(CDPersistentTranhead* header, double value) => header->cplh = value;
	internal static unsafe double cplj(CDPersistentTranhead* header) => header->cplj;
	internal static unsafe double cpli(CDPersistentTranhead* header) => header->cpli;
	internal static unsafe void SetPaidInFull(CDPersistentTranhead* header, int paidInFull) => header->paidInFull = paidInFull;
	internal static unsafe int cwpf(CDPersistentTranhead* header) => header->cwpf;
	internal static unsafe int cpll(CDPersistentTranhead* header) => header->cpll;
	internal static unsafe int cwqu(CDPersistentTranhead* header) => header->cwqu;

	/// <summary>The header's own stored flag.</summary>
	internal static unsafe bool cdni(CBTranhead* header) => ((CDPersistentTranhead*)header)->cdni != 0;

	internal static unsafe eTransaction.eTransaction GetTransactionType(CDPersistentTransplit* split) => split->type;
	internal static unsafe void SetTransactionType(CDPersistentTransplit* split, eTransaction.eTransaction type) => split->type = type;
	internal static unsafe double cwsu(CDPersistentTransplit* split) => split->cwsu;
	/// <summary>
	/// cqsp writes cwsu and cwml writes cwsr.
	/// </summary>
	internal static unsafe void cqsp(CDPersistentTransplit* split, double value) => split->cwsu = value;
	internal static unsafe double cwsr(CDPersistentTransplit* split) => split->cwsr;
	internal static unsafe void cwml(CDPersistentTransplit* split, double value) => split->cwsr = value;
	internal static unsafe double cwst(CDPersistentTransplit* split) => split->cwst;
	internal static unsafe double cwss(CDPersistentTransplit* split) => split->cwss;
	internal static unsafe void SetPaidInFull(CDPersistentTransplit* split, int paidInFull) => split->paidInFull = paidInFull;
	internal static unsafe double cquc(CDPersistentTransplit* split) => split->cquc;
	internal static unsafe double cqub(CDPersistentTransplit* split) => split->cqub;
	/// <summary>
	/// Each reader widens a signed byte to int, so a byte above 127 reads as negative.
	/// </summary>
	internal static unsafe int cwvx(CDPersistentTransplit* split) => split->cwvx;
	internal static unsafe int cwvw(CDPersistentTransplit* split) => split->cwvw;
	internal static unsafe int cwvv(CDPersistentTransplit* split) => split->cwvv;
	internal static unsafe int cwvu(CDPersistentTransplit* split) => split->cwvu;
	internal static unsafe int cwvt(CDPersistentTransplit* split) => split->cwvt;

	/// <summary>The split's own stored flag.</summary>
	internal static unsafe bool cenv(CBTransplit* split) => ((CDPersistentTransplit*)split)->cenv != 0;

	/// <summary>Copies a whole split, its CDObject base first, and returns target.</summary>
	internal static unsafe CBTransplit* AssignTransplit(CBTransplit* target, CBTransplit* source)
	{
		// AssignObject copies the 28-byte lead first. The raw copy below starts after it, so the
		// lead is never copied twice or byte by byte.
		AssignObject((CDObject*)target, (CDObject*)source);
		// 164 is 192 minus 28, the rest of the split byte for byte, including the bytes past
		// offset 89 that have no named field. This count must change with the struct's Size.
		Buffer.MemoryCopy((byte*)source + 28, (byte*)target + 28, 164, 164);
		// The returned pointer is the target argument itself.
		return target;
	}
}
