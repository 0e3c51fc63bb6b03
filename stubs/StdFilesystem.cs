/*
 * Stands in for outside code: the C++ standard library's 32-bit std::filesystem::file_status
 * (type int at 0, permissions int at 4) and the helper types it is filled from: the Windows error
 * code (__std_win_error) and the file stats record (__std_fs_stats: attributes at 16, reparse tag
 * at 20). bxrr reads and writes them raw, so no field is named.
 */
using System.Runtime.InteropServices;

namespace std.filesystem
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct file_status
	{
	}
}

internal enum __std_win_error : uint
{
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct __std_fs_stats
{
}
