/*
 * Stands in for outside code: the C runtime's broken-down time (tm), the C++ standard library's
 * bit sets of 31 and 7 positions (std.kms, std.kmp: bit N is position N) with its out-of-range
 * error (cndh, cnfb), and a cron schedule library's field list (cron.detail.cron_field), its
 * add_to_field and its reset of the time-of-day fields (reset_all_fields).
 */
using System;
using System.Runtime.InteropServices;
using cron.detail;

/// <summary>The C broken-down time: month 0-11, years since 1900, weekday 0 = Sunday.</summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct tm
{
	internal int tm_sec;
	internal int tm_min;
	internal int tm_hour;
	internal int tm_mday;
	internal int tm_mon;
	internal int tm_year;
	internal int tm_wday;
	internal int tm_yday;
	internal int tm_isdst;
}

namespace std
{
	/// <summary>A bit set of 31 positions.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct kms
	{
	}

	/// <summary>A bit set of 7 positions.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct kmp
	{
		internal uint bits;
	}
}

namespace cron.detail
{
	/// <summary>The schedule's fields; each value is its position in a set of marked fields.</summary>
	internal enum cron_field
	{
		second,
		minute,
		hour_of_day,
		day_of_week,
		day_of_month,
		month,
		year,
	}
}

internal unsafe partial class Module1
{
	/// <summary>
	/// Adds value to one field of date (a day of the week counts as a day), then normalises the
	/// whole date: overflow carries into the larger fields, and weekday and day of year are reset.
	/// </summary>
	internal static void add_to_field(tm* date, cron_field field, int value)
	{
		switch (field)
		{
			case cron_field.second: date->tm_sec += value; break;
			case cron_field.minute: date->tm_min += value; break;
			case cron_field.hour_of_day: date->tm_hour += value; break;
			case cron_field.day_of_week:
			case cron_field.day_of_month: date->tm_mday += value; break;
			case cron_field.month: date->tm_mon += value; break;
			case cron_field.year: date->tm_year += value; break;
			default: throw new ArgumentOutOfRangeException(nameof(field));
		}
		DateTime when = new DateTime(1900 + date->tm_year, 1, 1).AddMonths(date->tm_mon).AddDays(date->tm_mday - 1)
			.AddHours(date->tm_hour).AddMinutes(date->tm_min).AddSeconds(date->tm_sec);
		date->tm_sec = when.Second;
		date->tm_min = when.Minute;
		date->tm_hour = when.Hour;
		date->tm_mday = when.Day;
		date->tm_mon = when.Month - 1;
		date->tm_year = when.Year - 1900;
		date->tm_wday = (int)when.DayOfWeek;
		date->tm_yday = when.DayOfYear - 1;
	}

	/// <summary>Sets to 0 each of second, minute and hour of day that marked_fields marks.</summary>
	internal static void reset_all_fields(tm* date, std.kmp* marked_fields)
	{
		if ((marked_fields->bits >> (int)cron_field.second & 1) != 0)
			date->tm_sec = 0;
		if ((marked_fields->bits >> (int)cron_field.minute & 1) != 0)
			date->tm_min = 0;
		if ((marked_fields->bits >> (int)cron_field.hour_of_day & 1) != 0)
			date->tm_hour = 0;
	}

	/// <summary>A bit set position out of range, as the standard library reports it; never returns.</summary>
	internal static void cndh() => throw new ArgumentOutOfRangeException(null, "invalid bitset position");

	/// <summary>The same out-of-range report as cndh.</summary>
	internal static void cnfb() => cndh();
}
