/*
 * The access record and its options map: default option groups that aukf fills, the options of
 * each accounts module that aulf checks, one stored access level per screen code for aunb/aunc
 * and aund/aune, and the five hash bytes that aumb compares.
 */
using System.Runtime.InteropServices;

namespace nsAccessRightModule
{
	/// <summary>
	/// Members take the values 0 to 11 in declaration order. That order is the same as the twelve
	/// options words of accessoptionsmap, from salesOptions at offset 76 to stockJournalsOptions at
	/// 120, and the same as the checks aulg to aulr.
	/// </summary>
	internal enum AccessRightModule
	{
		/// <summary>
		/// arSales is 0, the default value of the enum, and lines up with salesOptions, the first
		/// options word.
		/// </summary>
		arSales,
		arItemCostings,
		arCustomerCenter,
		arSupplierCenter,
		arProjectSummaries,
		arItemPricingDiscounts,
		arCustomerItemDetails,
		arSupplierItemDetails,
		arAdministration,
		arPurchases,
		arStockAdjustments,
		/// <summary>
		/// arStockJournals is 11, the last member, matching stockJournalsOptions, the last word of
		/// the map.
		/// </summary>
		arStockJournals
	}
}

/// <summary>Four option flags of one group of screens.</summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct GraphSettings
{
	/// <summary>
	/// Each flag is one signed byte. It is written by the Module1 setter of the same name (cpbu to
	/// cpbq) through a GraphSettings pointer that cpbt, cpbp, cpbo, cpbn, cpbm, cpbl, cpbk or cpbh
	/// returns.
	/// </summary>
	[FieldOffset(0)] internal sbyte cpbu;
	[FieldOffset(1)] internal sbyte cpbs;
	[FieldOffset(2)] internal sbyte cpbr;
	[FieldOffset(3)] internal sbyte cpbq;
}

/// <summary>
/// The map is 124 bytes. Flag groups and single flags fill bytes 0 to 38 and byte 39 is unused.
/// Twenty-eight level bytes sit at 40 to 67 and five more bytes at 68 to 72. Bytes 73 to 75 are
/// padding, and twelve 32-bit options words fill 76 to 123. Every field is at a fixed offset, so
/// moving one changes the bytes that every accessor and stored record reads.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 124)]
internal struct accessoptionsmap
{
	/// <summary>
	/// Seven four-byte groups run back to back at offsets 0, 4, 8, 12, 16, 20 and 24, so cpbk ends
	/// at byte 27 and the single flag cpbj follows at 28.
	/// </summary>
	[FieldOffset(0)] internal GraphSettings cpbt;
	[FieldOffset(4)] internal GraphSettings cpbp;
	[FieldOffset(8)] internal GraphSettings cpbo;
	[FieldOffset(12)] internal GraphSettings cpbn;
	[FieldOffset(16)] internal GraphSettings cpbm;
	[FieldOffset(20)] internal GraphSettings cpbl;
	[FieldOffset(24)] internal GraphSettings cpbk;
	// cpbj's flag byte, directly followed by its GraphSettings.
	[FieldOffset(28)] internal sbyte cpbj;
	/// <summary>
	/// graph starts at offset 29, right after the cpbj byte, so it spans bytes 29 to 32 and cpbh
	/// follows at 33.
	/// </summary>
	[FieldOffset(29)] internal GraphSettings graph;
	[FieldOffset(33)] internal GraphSettings cpbh;
	/// <summary>
	/// cpbg and cpbf are single flags set directly on the map by the cpbg and cpbf setters, not
	/// through a GraphSettings pointer.
	/// </summary>
	[FieldOffset(37)] internal sbyte cpbg;
	[FieldOffset(38)] internal sbyte cpbf;
	/// <summary>
	/// The level bytes are ordered by screen code, one byte each, from offset 40 (level91) to 67
	/// (level386). As signed bytes they hold -128 to 127, and the Module1 readers widen them to
	/// int.
	/// </summary>
	[FieldOffset(40)] internal sbyte level91;
	[FieldOffset(41)] internal sbyte level256;
	[FieldOffset(42)] internal sbyte level257;
	[FieldOffset(43)] internal sbyte level258;
	[FieldOffset(44)] internal sbyte level259;
	[FieldOffset(45)] internal sbyte level260;
	[FieldOffset(46)] internal sbyte level261;
	[FieldOffset(47)] internal sbyte level267;
	[FieldOffset(48)] internal sbyte level268;
	[FieldOffset(49)] internal sbyte level285;
	[FieldOffset(50)] internal sbyte level288;
	[FieldOffset(51)] internal sbyte level306;
	[FieldOffset(52)] internal sbyte level329;
	[FieldOffset(53)] internal sbyte level334;
	[FieldOffset(54)] internal sbyte level335;
	[FieldOffset(55)] internal sbyte level338;
	[FieldOffset(56)] internal sbyte level339;
	[FieldOffset(57)] internal sbyte level344;
	[FieldOffset(58)] internal sbyte level362;
	[FieldOffset(59)] internal sbyte level363;
	[FieldOffset(60)] internal sbyte level379;
	[FieldOffset(61)] internal sbyte level380;
	[FieldOffset(62)] internal sbyte level381;
	[FieldOffset(63)] internal sbyte level382;
	[FieldOffset(64)] internal sbyte level383;
	[FieldOffset(65)] internal sbyte level384;
	[FieldOffset(66)] internal sbyte level385;
	[FieldOffset(67)] internal sbyte level386;
	/// <summary>
	/// coze to coza occupy offsets 68 to 72 and are read by the Module1 methods of the same names.
	/// The options words after them start at 76, which leaves bytes 73 to 75 empty.
	/// </summary>
	[FieldOffset(68)] internal sbyte coze;
	[FieldOffset(69)] internal sbyte cozd;
	[FieldOffset(70)] internal sbyte cozc;
	[FieldOffset(71)] internal sbyte cozb;
	[FieldOffset(72)] internal sbyte coza;
	/// <summary>
	/// salesOptions is a bit set: aulg reports an option as set when any of the option's bits is
	/// set in this word.
	/// </summary>
	[FieldOffset(76)] internal uint salesOptions;
	[FieldOffset(80)] internal uint itemCostingsOptions;
	[FieldOffset(84)] internal uint customerCenterOptions;
	[FieldOffset(88)] internal uint supplierCenterOptions;
	[FieldOffset(92)] internal uint projectSummariesOptions;
	[FieldOffset(96)] internal uint itemPricingDiscountsOptions;
	[FieldOffset(100)] internal uint customerItemDetailsOptions;
	[FieldOffset(104)] internal uint supplierItemDetailsOptions;
	[FieldOffset(108)] internal uint administrationOptions;
	[FieldOffset(112)] internal uint purchasesOptions;
	[FieldOffset(116)] internal uint stockAdjustmentsOptions;
	/// <summary>
	/// stockJournalsOptions occupies bytes 120 to 123, which is why the map's declared Size is 124.
	/// </summary>
	[FieldOffset(120)] internal uint stockJournalsOptions;
}

/// <summary>
/// The options map starts at offset 28 and runs to byte 151, exactly filling the 152-byte record.
/// Bytes 0 to 27 are not declared here; this is the same 28-byte lead that AssignTransplit hands to
/// AssignObject as the CDObject base.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 152)]
internal struct CDPersistentAccess
{
	[FieldOffset(28)] internal accessoptionsmap options;
}

/// <summary>
/// An empty struct of the same 152 bytes, used only as a pointer type. The Module1 methods cast a
/// CBAccess* straight to CDPersistentAccess*, so both must describe the same block.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 152)]
internal struct CBAccess
{
}

internal partial class Module1
{
	/// <summary>
	/// Returns an interior pointer to offset 28 of the record. It stays usable only while that
	/// record is alive and not moved, such as while a stack local like the one in Program is in
	/// scope.
	/// </summary>
	internal static unsafe accessoptionsmap* GetAccessOptionsMap(CDPersistentAccess* access) => &access->options;

	/// <summary>
	/// These return the address of one four-byte group, so a write through it with cpbu, cpbs, cpbr
	/// or cpbq changes the map itself, not a copy.
	/// </summary>
	internal static unsafe GraphSettings* cpbt(accessoptionsmap* map) => &map->cpbt;
	internal static unsafe GraphSettings* cpbp(accessoptionsmap* map) => &map->cpbp;
	internal static unsafe GraphSettings* cpbo(accessoptionsmap* map) => &map->cpbo;
	internal static unsafe GraphSettings* cpbn(accessoptionsmap* map) => &map->cpbn;
	internal static unsafe GraphSettings* cpbm(accessoptionsmap* map) => &map->cpbm;
	internal static unsafe GraphSettings* cpbl(accessoptionsmap* map) => &map->cpbl;
	internal static unsafe GraphSettings* cpbk(accessoptionsmap* map) => &map->cpbk;
	/// <summary>
	/// cpbj returns the address of the lone flag byte at offset 28, which is written with cpbi, not
	/// with the GraphSettings setters.
	/// </summary>
	internal static unsafe sbyte* cpbj(accessoptionsmap* map) => &map->cpbj;
	internal static unsafe GraphSettings* cpbh(accessoptionsmap* map) => &map->cpbh;
	internal static unsafe void cpbu(GraphSettings* settings, sbyte value) => settings->cpbu = value;
	internal static unsafe void cpbs(GraphSettings* settings, sbyte value) => settings->cpbs = value;
	internal static unsafe void cpbr(GraphSettings* settings, sbyte value) => settings->cpbr = value;
	internal static unsafe void cpbq(GraphSettings* settings, sbyte value) => settings->cpbq = value;
	/// <summary>
	/// cpbi stores value through whatever sbyte pointer it gets; here that pointer comes from cpbj.
	/// </summary>
	internal static unsafe void cpbi(sbyte* flag, sbyte value) => *flag = value;
	internal static unsafe void cpbg(accessoptionsmap* map, sbyte value) => map->cpbg = value;
	internal static unsafe void cpbf(accessoptionsmap* map, sbyte value) => map->cpbf = value;

	// One module's options: an option answers true when its bit is set in the module's options.
	internal static unsafe bool aulg(CBAccess* a, uint option) => (GetAccessOptionsMap((CDPersistentAccess*)a)->salesOptions & option) != 0;
	/// <summary>
	/// Worked check: with itemCostingsOptions = 5 (bits 1 and 4), aulh(a, 4) is true and aulh(a, 2)
	/// is false. An option of 0 is always false. An option with several bits, such as 6, is true
	/// when any one of them is set, here 4.
	/// </summary>
	internal static unsafe bool aulh(CBAccess* a, uint option) => (GetAccessOptionsMap((CDPersistentAccess*)a)->itemCostingsOptions & option) != 0;
	internal static unsafe bool auli(CBAccess* a, uint option) => (GetAccessOptionsMap((CDPersistentAccess*)a)->customerCenterOptions & option) != 0;
	internal static unsafe bool aulj(CBAccess* a, uint option) => (GetAccessOptionsMap((CDPersistentAccess*)a)->supplierCenterOptions & option) != 0;
	internal static unsafe bool aulk(CBAccess* a, uint option) => (GetAccessOptionsMap((CDPersistentAccess*)a)->projectSummariesOptions & option) != 0;
	internal static unsafe bool aull(CBAccess* a, uint option) => (GetAccessOptionsMap((CDPersistentAccess*)a)->itemPricingDiscountsOptions & option) != 0;
	internal static unsafe bool aulm(CBAccess* a, uint option) => (GetAccessOptionsMap((CDPersistentAccess*)a)->customerItemDetailsOptions & option) != 0;
	internal static unsafe bool auln(CBAccess* a, uint option) => (GetAccessOptionsMap((CDPersistentAccess*)a)->supplierItemDetailsOptions & option) != 0;
	internal static unsafe bool aulo(CBAccess* a, uint option) => (GetAccessOptionsMap((CDPersistentAccess*)a)->administrationOptions & option) != 0;
	internal static unsafe bool aulp(CBAccess* a, uint option) => (GetAccessOptionsMap((CDPersistentAccess*)a)->purchasesOptions & option) != 0;
	internal static unsafe bool aulq(CBAccess* a, uint option) => (GetAccessOptionsMap((CDPersistentAccess*)a)->stockAdjustmentsOptions & option) != 0;
	internal static unsafe bool aulr(CBAccess* a, uint option) => (GetAccessOptionsMap((CDPersistentAccess*)a)->stockJournalsOptions & option) != 0;

	// The stored access level of each screen code; 260 and 375 share one.
	internal static unsafe int coxi(accessoptionsmap* map) => map->level91;
	/// <summary>
	/// Levels are stored as signed bytes but read back as int with sign extension, so a stored byte
	/// 0xFF reads as -1, not 255. Each reader is paired with the setter on the next line by field,
	/// not by name.
	/// </summary>
	internal static unsafe void cpcv(accessoptionsmap* map, sbyte level) => map->level91 = level;
	internal static unsafe int coxz(accessoptionsmap* map) => map->level256;
	internal static unsafe void cpef(accessoptionsmap* map, sbyte level) => map->level256 = level;
	internal static unsafe int coxx(accessoptionsmap* map) => map->level257;
	internal static unsafe void cped(accessoptionsmap* map, sbyte level) => map->level257 = level;
	internal static unsafe int coxv(accessoptionsmap* map) => map->level258;
	internal static unsafe void cpeb(accessoptionsmap* map, sbyte level) => map->level258 = level;
	internal static unsafe int coxu(accessoptionsmap* map) => map->level259;
	internal static unsafe void cpdx(accessoptionsmap* map, sbyte level) => map->level259 = level;
	/// <summary>
	/// coxg and cpdz are the reader and writer for level260 at offset 45.
	/// </summary>
	internal static unsafe int coxg(accessoptionsmap* map) => map->level260;
	internal static unsafe void cpdz(accessoptionsmap* map, sbyte level) => map->level260 = level;
	internal static unsafe int coxt(accessoptionsmap* map) => map->level261;
	internal static unsafe void cpdv(accessoptionsmap* map, sbyte level) => map->level261 = level;
	internal static unsafe int coxr(accessoptionsmap* map) => map->level267;
	internal static unsafe void cpdt(accessoptionsmap* map, sbyte level) => map->level267 = level;
	internal static unsafe int coxp(accessoptionsmap* map) => map->level268;
	internal static unsafe void cpdr(accessoptionsmap* map, sbyte level) => map->level268 = level;
	internal static unsafe int coxk(accessoptionsmap* map) => map->level285;
	internal static unsafe void cpcz(accessoptionsmap* map, sbyte level) => map->level285 = level;
	internal static unsafe int coxn(accessoptionsmap* map) => map->level288;
	internal static unsafe void cpdp(accessoptionsmap* map, sbyte level) => map->level288 = level;
	internal static unsafe int coxm(accessoptionsmap* map) => map->level306;
	internal static unsafe void cpdn(accessoptionsmap* map, sbyte level) => map->level306 = level;
	internal static unsafe int coxl(accessoptionsmap* map) => map->level329;
	internal static unsafe void cpdf(accessoptionsmap* map, sbyte level) => map->level329 = level;
	internal static unsafe int coxq(accessoptionsmap* map) => map->level334;
	internal static unsafe void cpdl(accessoptionsmap* map, sbyte level) => map->level334 = level;
	internal static unsafe int coxj(accessoptionsmap* map) => map->level335;
	internal static unsafe void cpcx(accessoptionsmap* map, sbyte level) => map->level335 = level;
	internal static unsafe int coxs(accessoptionsmap* map) => map->level338;
	internal static unsafe void cpdj(accessoptionsmap* map, sbyte level) => map->level338 = level;
	internal static unsafe int coxo(accessoptionsmap* map) => map->level339;
	internal static unsafe void cpdh(accessoptionsmap* map, sbyte level) => map->level339 = level;
	internal static unsafe int coxh(accessoptionsmap* map) => map->level344;
	internal static unsafe void cpct(accessoptionsmap* map, sbyte level) => map->level344 = level;
	internal static unsafe int coxy(accessoptionsmap* map) => map->level362;
	internal static unsafe void cpdd(accessoptionsmap* map, sbyte level) => map->level362 = level;
	internal static unsafe int coxw(accessoptionsmap* map) => map->level363;
	internal static unsafe void cpdb(accessoptionsmap* map, sbyte level) => map->level363 = level;
	internal static unsafe int coxf(accessoptionsmap* map) => map->level379;
	internal static unsafe void cowx(accessoptionsmap* map, sbyte level) => map->level379 = level;
	internal static unsafe int coxe(accessoptionsmap* map) => map->level380;
	internal static unsafe void coww(accessoptionsmap* map, sbyte level) => map->level380 = level;
	internal static unsafe int coxd(accessoptionsmap* map) => map->level381;
	internal static unsafe void cpcq(accessoptionsmap* map, sbyte level) => map->level381 = level;
	internal static unsafe int coxc(accessoptionsmap* map) => map->level382;
	internal static unsafe void cpco(accessoptionsmap* map, sbyte level) => map->level382 = level;
	internal static unsafe int coxb(accessoptionsmap* map) => map->level383;
	internal static unsafe void cpcm(accessoptionsmap* map, sbyte level) => map->level383 = level;
	internal static unsafe int coxa(accessoptionsmap* map) => map->level384;
	internal static unsafe void cpck(accessoptionsmap* map, sbyte level) => map->level384 = level;
	internal static unsafe int cowz(accessoptionsmap* map) => map->level385;
	internal static unsafe void cpci(accessoptionsmap* map, sbyte level) => map->level385 = level;
	internal static unsafe int cowy(accessoptionsmap* map) => map->level386;
	internal static unsafe void cpcg(accessoptionsmap* map, sbyte level) => map->level386 = level;

	/// <summary>
	/// Each reader widens its signed byte to int, so a byte above 127 comes back negative; for
	/// example, 0x80 reads as -128.
	/// </summary>
	internal static unsafe int coze(accessoptionsmap* map) => map->coze;
	internal static unsafe int cozd(accessoptionsmap* map) => map->cozd;
	internal static unsafe int cozc(accessoptionsmap* map) => map->cozc;
	internal static unsafe int cozb(accessoptionsmap* map) => map->cozb;
	internal static unsafe int coza(accessoptionsmap* map) => map->coza;
}
