/*
 * The records whose hash checks (bekz, bryl, cajc, calx, cclp) compare five stored signed bytes
 * with bytes of a hash string.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Five signed bytes sit at offsets 28 to 32 after the undeclared 28-byte lead, and bytes 33 to 35
/// pad the record to 36.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 36)]
internal struct CDPersistentBank
{
	[FieldOffset(28)] internal sbyte cqrn;
	[FieldOffset(29)] internal sbyte cqrm;
	[FieldOffset(30)] internal sbyte cqrl;
	[FieldOffset(31)] internal sbyte cqrk;
	[FieldOffset(32)] internal sbyte cqrj;
}

/// <summary>
/// A pointer-only type of the same 36 bytes as CDPersistentBank.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct CBBank
{
}

/// <summary>
/// Same layout as the bank record: five bytes at 28 to 32, padded to 36.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 36)]
internal struct CDPersistentNom
{
	[FieldOffset(28)] internal sbyte ctqk;
	[FieldOffset(29)] internal sbyte ctqj;
	[FieldOffset(30)] internal sbyte ctqi;
	[FieldOffset(31)] internal sbyte ctqh;
	[FieldOffset(32)] internal sbyte ctqg;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct CBNom
{
}

/// <summary>The persistent part shared by customer and supplier records.</summary>
[StructLayout(LayoutKind.Explicit, Size = 36)]
internal struct CDPersistentSalpurBase
{
	[FieldOffset(28)] internal sbyte cvel;
	[FieldOffset(29)] internal sbyte cvek;
	[FieldOffset(30)] internal sbyte cvej;
	[FieldOffset(31)] internal sbyte cvei;
	[FieldOffset(32)] internal sbyte cveh;
}

/// <summary>
/// CBCustomer and CBSupplier are both 36 bytes like CDPersistentSalpurBase, so either pointer can
/// be cast to that type for the cvel to cveh readers.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct CBCustomer
{
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct CBSupplier
{
}

/// <summary>
/// Same five-byte layout at 28 to 32 for the stock record.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 36)]
internal struct CDPersistentStock
{
	[FieldOffset(28)] internal sbyte cwet;
	[FieldOffset(29)] internal sbyte cwes;
	[FieldOffset(30)] internal sbyte cwer;
	[FieldOffset(31)] internal sbyte cweq;
	[FieldOffset(32)] internal sbyte cwep;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct CBStock
{
}

internal partial class Module1
{
	/// <summary>
	/// Every reader returns the stored signed byte widened to int, so a stored 0x9C comes back as
	/// -100 rather than 156. Compare these with character codes above 127 only after bringing both
	/// sides to the same signedness.
	/// </summary>
	internal static unsafe int cqrn(CDPersistentBank* bank) => bank->cqrn;
	internal static unsafe int cqrm(CDPersistentBank* bank) => bank->cqrm;
	internal static unsafe int cqrl(CDPersistentBank* bank) => bank->cqrl;
	internal static unsafe int cqrk(CDPersistentBank* bank) => bank->cqrk;
	internal static unsafe int cqrj(CDPersistentBank* bank) => bank->cqrj;
	internal static unsafe int ctqk(CDPersistentNom* nom) => nom->ctqk;
	internal static unsafe int ctqj(CDPersistentNom* nom) => nom->ctqj;
	internal static unsafe int ctqi(CDPersistentNom* nom) => nom->ctqi;
	internal static unsafe int ctqh(CDPersistentNom* nom) => nom->ctqh;
	internal static unsafe int ctqg(CDPersistentNom* nom) => nom->ctqg;
	internal static unsafe int cvel(CDPersistentSalpurBase* account) => account->cvel;
	internal static unsafe int cvek(CDPersistentSalpurBase* account) => account->cvek;
	internal static unsafe int cvej(CDPersistentSalpurBase* account) => account->cvej;
	internal static unsafe int cvei(CDPersistentSalpurBase* account) => account->cvei;
	internal static unsafe int cveh(CDPersistentSalpurBase* account) => account->cveh;
	internal static unsafe int cwet(CDPersistentStock* stock) => stock->cwet;
	internal static unsafe int cwes(CDPersistentStock* stock) => stock->cwes;
	internal static unsafe int cwer(CDPersistentStock* stock) => stock->cwer;
	internal static unsafe int cweq(CDPersistentStock* stock) => stock->cweq;
	internal static unsafe int cwep(CDPersistentStock* stock) => stock->cwep;
}
