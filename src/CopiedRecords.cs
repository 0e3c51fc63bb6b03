/*
 * The records that Module1's copiers assign member by member, at the sizes their offsets give,
 * and the copy helpers of their members. A reference member (4 bytes) holds a NativeHandles
 * handle, so copying it makes the target refer to the same object; the wider members whose
 * contents the code never shows are copied whole.
 */
using System.Runtime.InteropServices;

namespace ConversionLib
{
	/// <summary>
	/// cfep's last write is the byte at 204, so the 208 bytes end just past it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 208)]
	internal struct SageDriveData
	{
	}
}

namespace DatabaseLib
{
	[StructLayout(LayoutKind.Sequential, Size = 160)]
	internal struct Backup
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 116)]
	internal struct CheckDataResult
	{
	}
}

namespace DynamoClientLib
{
	/// <summary>
	/// The size follows from cfpa: its last std.abv member starts at 212 and, at the 24-byte
	/// stride, ends at 236.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 236)]
	internal struct Dataset
	{
	}
}

namespace Sage.SBD.NetworkSetup
{
	[StructLayout(LayoutKind.Sequential, Size = 72)]
	internal struct CBNetworkSetup
	{
	}
}

[StructLayout(LayoutKind.Sequential, Size = 104)]
internal struct datafilemap
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct btp
{
}

[StructLayout(LayoutKind.Sequential, Size = 112)]
internal struct CBSalesListCollection
{
}

[StructLayout(LayoutKind.Sequential, Size = 120)]
internal struct CBProjectTotals
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct hej
{
}

[StructLayout(LayoutKind.Sequential, Size = 132)]
internal struct HostedNCACompanyCreationInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct hxf
{
}

/// <summary>
/// cfbp's last member, the 4-byte aeo at 184, ends exactly at 188.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 188)]
internal struct CBVATReturn
{
	/// <summary>
	/// cfbp copies this int as a plain value, and Module1.chwb reads it back unchanged.
	/// </summary>
	[FieldOffset(32)] internal int chwb;
}

/// <summary>
/// sizeof this record is the unit that WriteTransactions writes and citx reads after the 4-byte
/// count, so changing the size changes the archive file layout; with 224, three transactions take 4
/// + 3 × 224 = 676 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 224)]
internal struct CBVATReturnTransaction
{
}

[StructLayout(LayoutKind.Sequential, Size = 88)]
internal struct CBVATReturnGroup
{
}

[StructLayout(LayoutKind.Sequential, Size = 80)]
internal struct CBVATReturnBox
{
}

/// <summary>
/// ckdm's last write, the int at 72, ends at the 76-byte size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 76)]
internal struct CNominalCode
{
}

/// <summary>
/// cgpv's last zeroed double, at 72, ends at 80.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 80)]
internal struct CDocResult
{
}

internal struct iwi
{
	internal int handle;
}

internal struct aeo
{
	internal int handle;
}

internal struct jie
{
	internal int handle;
}

internal struct jic
{
	internal int handle;
}

internal struct jib
{
	internal int handle;
}

internal partial class Module1
{
	/// <summary>
	/// Each copier below assigns the whole struct, so a btp or hej copies all 8 bytes and an hxf
	/// all 12.
	/// </summary>
	internal static unsafe void bhri(btp* target, btp* source) => *target = *source;
	internal static unsafe void cufp(hej* target, hej* source) => *target = *source;
	internal static unsafe void bywh(hxf* target, hxf* source) => *target = *source;
	internal static unsafe void cwzl(iwi* target, iwi* source) => *target = *source;
	internal static unsafe void cpti(aeo* target, aeo* source) => *target = *source;
	internal static unsafe void cxaa(iwm* target, iwm* source) => *target = *source;
	internal static unsafe void cxsf(jie* target, jie* source) => *target = *source;
	internal static unsafe void cxsc(jic* target, jic* source) => *target = *source;
	internal static unsafe void cxrz(jib* target, jib* source) => *target = *source;
	internal static unsafe void cykz(jey* target, jey* source) => *target = *source;
	internal static unsafe void cykx(jev* target, jev* source) => *target = *source;
	/// <summary>
	/// Only the data member is assigned; any other bytes of the target context keep their own
	/// values.
	/// </summary>
	internal static unsafe void AssignContext(CDContext* target, CDContext* source) => target->data = source->data;
}
