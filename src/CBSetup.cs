/*
 * The setup record with its option, date, sales, currency and company parts, the business
 * context and its data context of stored company settings, and the chart, price and project
 * records that the setup-time routines use.
 */
using System.Runtime.InteropServices;

namespace eVATScheme
{
	/// <summary>
	/// Standard is 0, CashAccounting 1 and CashReceipts 2. The enum is int-sized, so vatScheme
	/// takes bytes 116 to 119 of the setup record.
	/// </summary>
	internal enum eVATScheme
	{
		Standard,
		CashAccounting,
		CashReceipts
	}
}

namespace eBusinessType
{
	/// <summary>
	/// With no members, its only value without a cast is the default 0. Other values come from
	/// casts, and SetBusinessType stores them without a check.
	/// </summary>
	internal enum eBusinessType
	{
	}
}

/// <summary>A pricing method, 0 to 6.</summary>
internal enum eSLPRCM
{
}

/// <summary>Stored company settings.</summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct DDataContext
{
	/// <summary>
	/// cuwf fills bytes 0 to 3 and the four single-byte settings take bytes 4 to 7, giving the
	/// declared Size of 8.
	/// </summary>
	[FieldOffset(0)] internal int cuwf;
	/// <summary>
	/// cozl and cqqp are read as bools by testing for nonzero, so 1, -1 and any other nonzero byte
	/// all read as true.
	/// </summary>
	[FieldOffset(4)] internal sbyte cozl;
	[FieldOffset(5)] internal sbyte cqqp;
	[FieldOffset(6)] internal sbyte extendedVatMode;
	[FieldOffset(7)] internal COMPANYDATAMODE companyDataMode;
}

[StructLayout(LayoutKind.Explicit, Size = 12)]
internal struct CDContext
{
	/// <summary>
	/// The data context fills bytes 4 to 11 of the 12-byte context; bytes 0 to 3 are not declared
	/// here.
	/// </summary>
	[FieldOffset(4)] internal DDataContext data;
}

/// <summary>The business context; its data context is at offset 4.</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct CBBusContext
{
}

/// <summary>
/// Fifteen one-byte options at offsets 0 to 14. Placed at offset 32 of the setup record, they end
/// at byte 46, and the dates begin at 48.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 15)]
internal struct SetupOptions
{
	[FieldOffset(0)] internal sbyte cvwl;
	[FieldOffset(1)] internal sbyte cvwj;
	[FieldOffset(2)] internal sbyte cvwi;
	[FieldOffset(3)] internal sbyte cvwh;
	[FieldOffset(4)] internal sbyte cvwg;
	[FieldOffset(5)] internal sbyte cvwf;
	[FieldOffset(6)] internal sbyte cvwe;
	[FieldOffset(7)] internal sbyte cvwd;
	[FieldOffset(8)] internal sbyte cvwc;
	[FieldOffset(9)] internal sbyte cvwb;
	[FieldOffset(10)] internal sbyte cvwa;
	[FieldOffset(11)] internal sbyte cvvz;
	[FieldOffset(12)] internal sbyte cvvy;
	[FieldOffset(13)] internal sbyte cvvx;
	[FieldOffset(14)] internal sbyte cvvw;
}

[StructLayout(LayoutKind.Explicit, Size = 56)]
internal struct SetupDates
{
	/// <summary>
	/// Seven doubles at 0 to 55; the block sits at bytes 48 to 103 of the setup record.
	/// </summary>
	[FieldOffset(0)] internal double cvqq;
	[FieldOffset(8)] internal double cvqp;
	[FieldOffset(16)] internal double cvqo;
	[FieldOffset(24)] internal double cvqn;
	[FieldOffset(32)] internal double cvqm;
	[FieldOffset(40)] internal double cvql;
	/// <summary>
	/// settlementsCreated is the only date here with both a reader and a writer in Module1.
	/// </summary>
	[FieldOffset(48)] internal double settlementsCreated;
}

/// <summary>
/// SalesSetup, CurrencySetup and the short at offset 106 each hold a separate baseCurrency. Each
/// SetBaseCurrency overload, chosen by its pointer type, writes only its own, so setting one leaves
/// the other two as they were.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct SalesSetup
{
	internal sbyte baseCurrency;
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct CurrencySetup
{
	internal sbyte baseCurrency;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CompanySetup
{
	/// <summary>
	/// name is a CSGString written by SetCompanyName through AssignString rather than by plain
	/// assignment.
	/// </summary>
	internal CSGString name;
}

/// <summary>
/// Layout of the 136-byte record: editing at 28, padding at 29 to 31, options at 32 to 46, dates at
/// 48 to 103, sales at 104, currency at 105 and baseCurrency at 106 to 107. Then company at 108,
/// countryCode at 112, vatScheme at 116, businessType at 120 and financialYear at 124, followed by
/// single bytes at 126 to 131 and padding to 136.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 136)]
internal struct CDPersistentSetup
{
	/// <summary>
	/// None of the option, date or company setters reads this byte, so they write whether or not
	/// cbgk has been called.
	/// </summary>
	[FieldOffset(28)] internal sbyte editing;
	[FieldOffset(32)] internal SetupOptions options;
	[FieldOffset(48)] internal SetupDates dates;
	[FieldOffset(104)] internal SalesSetup sales;
	[FieldOffset(105)] internal CurrencySetup currency;
	/// <summary>
	/// A 16-bit currency value, unlike the one-byte baseCurrency of the sales and currency parts.
	/// </summary>
	[FieldOffset(106)] internal short baseCurrency;
	[FieldOffset(108)] internal CompanySetup company;
	[FieldOffset(112)] internal CSGString countryCode;
	[FieldOffset(116)] internal eVATScheme.eVATScheme vatScheme;
	[FieldOffset(120)] internal eBusinessType.eBusinessType businessType;
	/// <summary>
	/// financialYear is 16-bit, while yearEndMonth and the flags after it are single signed bytes.
	/// SetYearEndMonth therefore accepts any value from -128 to 127 with no month check.
	/// </summary>
	[FieldOffset(124)] internal short financialYear;
	[FieldOffset(126)] internal sbyte yearEndMonth;
	[FieldOffset(127)] internal sbyte cxdv;
	[FieldOffset(128)] internal sbyte cxdu;
	[FieldOffset(129)] internal sbyte cxdt;
	[FieldOffset(130)] internal sbyte cvrx;
	[FieldOffset(131)] internal sbyte cxdr;
}

[StructLayout(LayoutKind.Sequential, Size = 136)]
internal struct CBSetup
{
}

/// <summary>
/// CBChart is exactly the 28-byte lead and declares no fields of its own.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct CBChart
{
}

/// <summary>
/// method occupies bytes 28 to 31 as an int-sized enum and value is the double at 32 to 39.
/// GetPricingMethod and GetPriceValue read both unchanged.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 40)]
internal struct CDPersistentPrice
{
	[FieldOffset(28)] internal eSLPRCM method;
	[FieldOffset(32)] internal double value;
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct CBPrice
{
}

/// <summary>
/// Two ints at 28 and 32, then padding at 36 to 39 so the doubles start on an eight-byte boundary,
/// then eight doubles from 40 to 103.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 104)]
internal struct CDPersistentProjectRecord
{
	[FieldOffset(28)] internal int cuhh;
	[FieldOffset(32)] internal int cucy;
	[FieldOffset(40)] internal double cuhg;
	[FieldOffset(48)] internal double cuhf;
	[FieldOffset(56)] internal double cuhe;
	[FieldOffset(64)] internal double cuhd;
	[FieldOffset(72)] internal double cudc;
	[FieldOffset(80)] internal double cuda;
	[FieldOffset(88)] internal double cudd;
	[FieldOffset(96)] internal double cugy;
}

[StructLayout(LayoutKind.Sequential, Size = 104)]
internal struct CBProjectRecord
{
}

internal partial class Module1
{
	internal static unsafe int cuwf(DDataContext* data) => data->cuwf;
	internal static unsafe bool cozl(DDataContext* data) => data->cozl != 0;
	internal static unsafe bool cqqp(DDataContext* data) => data->cqqp != 0;

	/// <summary>cbgk opens an edit of the setup and cbgj closes it.</summary>
	internal static unsafe void cbgk(CBSetup* setup) => ((CDPersistentSetup*)setup)->editing = 1;
	internal static unsafe void cbgj(CBSetup* setup) => ((CDPersistentSetup*)setup)->editing = 0;

	/// <summary>
	/// Returns a pointer into the setup record itself; the cvwl to cvvw setters then each write one
	/// byte of it in place.
	/// </summary>
	internal static unsafe SetupOptions* GetSetupOptions(CDPersistentSetup* setup) => &setup->options;
	internal static unsafe void cvwl(SetupOptions* options, sbyte value) => options->cvwl = value;
	internal static unsafe void cvwj(SetupOptions* options, sbyte value) => options->cvwj = value;
	internal static unsafe void cvwi(SetupOptions* options, sbyte value) => options->cvwi = value;
	internal static unsafe void cvwh(SetupOptions* options, sbyte value) => options->cvwh = value;
	internal static unsafe void cvwg(SetupOptions* options, sbyte value) => options->cvwg = value;
	internal static unsafe void cvwf(SetupOptions* options, sbyte value) => options->cvwf = value;
	internal static unsafe void cvwe(SetupOptions* options, sbyte value) => options->cvwe = value;
	internal static unsafe void cvwd(SetupOptions* options, sbyte value) => options->cvwd = value;
	internal static unsafe void cvwc(SetupOptions* options, sbyte value) => options->cvwc = value;
	internal static unsafe void cvwb(SetupOptions* options, sbyte value) => options->cvwb = value;
	internal static unsafe void cvwa(SetupOptions* options, sbyte value) => options->cvwa = value;
	internal static unsafe void cvvz(SetupOptions* options, sbyte value) => options->cvvz = value;
	internal static unsafe void cvvy(SetupOptions* options, sbyte value) => options->cvvy = value;
	internal static unsafe void cvvx(SetupOptions* options, sbyte value) => options->cvvx = value;
	internal static unsafe void cvvw(SetupOptions* options, sbyte value) => options->cvvw = value;

	internal static unsafe SetupDates* GetSetupDates(CDPersistentSetup* setup) => &setup->dates;
	internal static unsafe void cvqq(SetupDates* dates, double date) => dates->cvqq = date;
	internal static unsafe void cvqp(SetupDates* dates, double date) => dates->cvqp = date;
	internal static unsafe void cvqo(SetupDates* dates, double date) => dates->cvqo = date;
	internal static unsafe void cvqn(SetupDates* dates, double date) => dates->cvqn = date;
	internal static unsafe void cvqm(SetupDates* dates, double date) => dates->cvqm = date;
	internal static unsafe void cvql(SetupDates* dates, double date) => dates->cvql = date;
	internal static unsafe double GetSettlementsCreatedDate(SetupDates* dates) => dates->settlementsCreated;
	/// <summary>
	/// A date is stored as a raw double, with no conversion or check.
	/// </summary>
	internal static unsafe void SetSettlementsCreatedDate(SetupDates* dates, double date) => dates->settlementsCreated = date;

	internal static unsafe SalesSetup* GetSalesSetup(CDPersistentSetup* setup) => &setup->sales;
	internal static unsafe void SetBaseCurrency(SalesSetup* sales, sbyte currency) => sales->baseCurrency = currency;
	/// <summary>
	/// cvzc returns the currency part at offset 105, which the CurrencySetup overload of
	/// SetBaseCurrency writes.
	/// </summary>
	internal static unsafe CurrencySetup* cvzc(CDPersistentSetup* setup) => &setup->currency;
	internal static unsafe void SetBaseCurrency(CurrencySetup* currency, sbyte value) => currency->baseCurrency = value;
	internal static unsafe CompanySetup* GetCompanySetup(CDPersistentSetup* setup) => &setup->company;
	/// <summary>
	/// SetCompanyName and SetCountryCode hand the field's address and the caller's byte string to
	/// AssignString instead of writing the pointer into the record.
	/// </summary>
	internal static unsafe void SetCompanyName(CompanySetup* company, sbyte* name) => AssignString(&company->name, name);
	internal static unsafe void SetBaseCurrency(CDPersistentSetup* setup, short currency) => setup->baseCurrency = currency;
	internal static unsafe void cxdv(CDPersistentSetup* setup, sbyte value) => setup->cxdv = value;
	internal static unsafe void cxdu(CDPersistentSetup* setup, sbyte value) => setup->cxdu = value;
	internal static unsafe void cxdt(CDPersistentSetup* setup, sbyte value) => setup->cxdt = value;
	internal static unsafe void SetCountryCode(CDPersistentSetup* setup, sbyte* countryCode) => AssignString(&setup->countryCode, countryCode);
	/// <summary>
	/// The scheme is stored as given, so a cast value outside 0 to 2 is kept as is.
	/// </summary>
	internal static unsafe void SetVatScheme(CDPersistentSetup* setup, eVATScheme.eVATScheme scheme) => setup->vatScheme = scheme;
	internal static unsafe void cvrx(CDPersistentSetup* setup, sbyte value) => setup->cvrx = value;
	internal static unsafe void SetYearEndMonth(CDPersistentSetup* setup, sbyte month) => setup->yearEndMonth = month;
	internal static unsafe void SetFinancialYear(CDPersistentSetup* setup, short year) => setup->financialYear = year;
	internal static unsafe void cxdr(CDPersistentSetup* setup, sbyte value) => setup->cxdr = value;
	internal static unsafe void SetBusinessType(CDPersistentSetup* setup, eBusinessType.eBusinessType type) => setup->businessType = type;

	internal static unsafe eSLPRCM GetPricingMethod(CDPersistentPrice* price) => price->method;
	internal static unsafe double GetPriceValue(CDPersistentPrice* price) => price->value;

	internal static unsafe void cuhh(CDPersistentProjectRecord* record, int value) => record->cuhh = value;
	internal static unsafe void cucy(CDPersistentProjectRecord* record, int value) => record->cucy = value;
	internal static unsafe void cuhg(CDPersistentProjectRecord* record, double value) => record->cuhg = value;
	internal static unsafe void cuhf(CDPersistentProjectRecord* record, double value) => record->cuhf = value;
	internal static unsafe void cuhe(CDPersistentProjectRecord* record, double value) => record->cuhe = value;
	internal static unsafe void cuhd(CDPersistentProjectRecord* record, double value) => record->cuhd = value;
	internal static unsafe void cudc(CDPersistentProjectRecord* record, double value) => record->cudc = value;
	/// <summary>
	/// cuda, cudd and cugy, like the ints cuhh and cucy, are left out of the cucz total. With cuhg
	/// 10, cuhf 5, cuhe 0, cuhd 2.5 and cudc 1, cucz gives 18.5 whatever cuda holds.
	/// </summary>
	internal static unsafe void cuda(CDPersistentProjectRecord* record, double value) => record->cuda = value;
	internal static unsafe void cudd(CDPersistentProjectRecord* record, double value) => record->cudd = value;
	internal static unsafe void cugy(CDPersistentProjectRecord* record, double value) => record->cugy = value;

	/// <summary>The total of the record's amounts that cuhg, cuhf, cuhe, cuhd and cudc store.</summary>
	internal static unsafe double cucz(CDPersistentProjectRecord* record) => record->cuhg + record->cuhf + record->cuhe + record->cuhd + record->cudc;
}
