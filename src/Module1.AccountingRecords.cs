/*
 * Copies accounting records field by field, picks the control account and signed amount for a
 * transaction line, fills in a new company's setup, maps invoice types to layout file numbers, and
 * searches forward for the next day a schedule allows. Each copier first copies the base part
 * through its base-class copier. It then copies plain values by direct writes at fixed byte
 * offsets, uses a type-specific helper for each embedded object or string, and returns the target
 * so calls can be chained. The three tax-code walkers visit the same seven list members that chtk
 * copies. The day search advances a shared tm value in place while it tests bitsets.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
  /// <summary>
  /// Returns false, leaving both outputs untouched, for any line type it does not post to a debtor
  /// or creditor control account. Otherwise it writes the account and the sum of cquc and cqub
  /// rounded to 2 places, with a sign chosen by the type.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool cepd(CBTransplit* transplit, eControlAccountEnum.eControlAccountEnum* controlAccount, double* controlValue)
  {
    // The switch value is the line's type minus 1. Types 1 and 24 give a positive Debtors amount, types 2 to
    // 5 a negative Debtors amount, types 6 and 25 a negative Creditors amount, and types 7 to 10 a
    // positive Creditors amount. For example, cquc 100.004 and cqub 20 round to 120.00, so type 3
    // yields Debtors and -120.00. The sign is applied after rounding.
    switch ((int) GetTransactionType((CDPersistentTransplit*) transplit) - 1)
    {
      case 0:
      case 23:
        *controlAccount = eControlAccountEnum.eControlAccountEnum.Debtors;
        *controlValue = Round(cquc((CDPersistentTransplit*) transplit) + cqub((CDPersistentTransplit*) transplit), 2);
        return true;
      case 1:
      case 2:
      case 3:
      case 4:
        *controlAccount = eControlAccountEnum.eControlAccountEnum.Debtors;
        *controlValue = -Round(cquc((CDPersistentTransplit*) transplit) + cqub((CDPersistentTransplit*) transplit), 2);
        return true;
      case 5:
      case 24:
        *controlAccount = eControlAccountEnum.eControlAccountEnum.Creditors;
        *controlValue = -Round(cquc((CDPersistentTransplit*) transplit) + cqub((CDPersistentTransplit*) transplit), 2);
        return true;
      case 6:
      case 7:
      case 8:
      case 9:
        *controlAccount = eControlAccountEnum.eControlAccountEnum.Creditors;
        *controlValue = Round(cquc((CDPersistentTransplit*) transplit) + cqub((CDPersistentTransplit*) transplit), 2);
        return true;
      // Types 11 to 23 are listed but post nothing. Zero, negative values and values above 25 fall
      // through to the same false result.
      case 10:
        return false;
      case 11:
        return false;
      case 12:
        return false;
      case 13:
        return false;
      case 14:
        return false;
      case 15:
        return false;
      case 16:
        return false;
      case 17:
        return false;
      case 18:
        return false;
      case 19:
        return false;
      case 20:
        return false;
      case 21:
        return false;
      case 22:
        return false;
    }
    return false;
  }

  /// <summary>
  /// True only when five values read from the line equal the bytes at offsets 6, 12, 18, 22 and 23
  /// of the buffer that dahz returns for hash. The tests stop at the first mismatch.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ceqy(CBTransplit* transplit, std.abv* hash)
  {
    // The buffer from dahz must reach at least offset 23, because it is read there with no length
    // check.
    if (cwvx((CDPersistentTransplit*) transplit) == *(sbyte *) ((nint) dahz((std.aco*) hash) + 6))
    {
      if (cwvw((CDPersistentTransplit*) transplit) == *(sbyte *) ((nint) dahz((std.aco*) hash) + 12))
      {
        if (cwvv((CDPersistentTransplit*) transplit) == *(sbyte *) ((nint) dahz((std.aco*) hash) + 18))
        {
          if (cwvu((CDPersistentTransplit*) transplit) == *(sbyte *) ((nint) dahz((std.aco*) hash) + 22))
          {
            if (cwvt((CDPersistentTransplit*) transplit) == *(sbyte *) ((nint) dahz((std.aco*) hash) + 23))
            {
              return true;
            }
          }
        }
      }
    }
    return false;
  }

  /// <summary>
  /// Copies a VAT return into target and returns target. Bytes between fields, such as 42–43, 62–63
  /// and 105–107, are not written.
  /// </summary>
  internal static unsafe CBVATReturn* cfbp(CBVATReturn* target, CBVATReturn* source)
  {
    // The CDObject base portion is copied first, and the derived members start at offset 28.
    AssignObject((CDObject*) target, (CDObject*) source);
    cwzl((iwi*) ((nint) target + 28), (iwi*) ((nint) source + 28));
    *(int *) ((nint) target + 32) = *(int *) ((nint) source + 32);
    *(ushort *) ((nint) target + 36) = *(ushort *) ((nint) source + 36);
    *(ushort *) ((nint) target + 38) = *(ushort *) ((nint) source + 38);
    *(byte *) ((nint) target + 40) = *(byte *) ((nint) source + 40);
    *(byte *) ((nint) target + 41) = *(byte *) ((nint) source + 41);
    *(int *) ((nint) target + 44) = *(int *) ((nint) source + 44);
    *(int *) ((nint) target + 48) = *(int *) ((nint) source + 48);
    *(int *) ((nint) target + 52) = *(int *) ((nint) source + 52);
    *(int *) ((nint) target + 56) = *(int *) ((nint) source + 56);
    *(byte *) ((nint) target + 60) = *(byte *) ((nint) source + 60);
    *(byte *) ((nint) target + 61) = *(byte *) ((nint) source + 61);
    // The members at 28, 64 and 184 and the string members go through their own copy helpers
    // instead of raw writes. A plain byte copy would not do what those helpers do.
    cfvg((std.iwj*) ((nint) target + 64), (std.iwj*) ((nint) source + 64));
    *(int *) ((nint) target + 72) = *(int *) ((nint) source + 72);
    *(byte *) ((nint) target + 76) = *(byte *) ((nint) source + 76);
    *(byte *) ((nint) target + 77) = *(byte *) ((nint) source + 77);
    *(ushort *) ((nint) target + 78) = *(ushort *) ((nint) source + 78);
    *(ushort *) ((nint) target + 80) = *(ushort *) ((nint) source + 80);
    *(ushort *) ((nint) target + 82) = *(ushort *) ((nint) source + 82);
    *(ushort *) ((nint) target + 84) = *(ushort *) ((nint) source + 84);
    AssignString((CSGString*) ((nint) target + 88), (CSGString*) ((nint) source + 88));
    AssignString((CSGString*) ((nint) target + 92), (CSGString*) ((nint) source + 92));
    AssignString((CSGString*) ((nint) target + 96), (CSGString*) ((nint) source + 96));
    AssignString((CSGString*) ((nint) target + 100), (CSGString*) ((nint) source + 100));
    *(byte *) ((nint) target + 104) = *(byte *) ((nint) source + 104);
    *(int *) ((nint) target + 108) = *(int *) ((nint) source + 108);
    *(double *) ((nint) target + 112) = *(double *) ((nint) source + 112);
    *(byte *) ((nint) target + 120) = *(byte *) ((nint) source + 120);
    *(byte *) ((nint) target + 121) = *(byte *) ((nint) source + 121);
    AssignString((CSGString*) ((nint) target + 124), (CSGString*) ((nint) source + 124));
    *(double *) ((nint) target + 128) = *(double *) ((nint) source + 128);
    *(double *) ((nint) target + 136) = *(double *) ((nint) source + 136);
    *(double *) ((nint) target + 144) = *(double *) ((nint) source + 144);
    *(double *) ((nint) target + 152) = *(double *) ((nint) source + 152);
    *(double *) ((nint) target + 160) = *(double *) ((nint) source + 160);
    *(double *) ((nint) target + 168) = *(double *) ((nint) source + 168);
    AssignString((CSGString*) ((nint) target + 176), (CSGString*) ((nint) source + 176));
    *(byte *) ((nint) target + 180) = *(byte *) ((nint) source + 180);
    cpti((aeo*) ((nint) target + 184), (aeo*) ((nint) source + 184));
    // The trailing aeo member at 184 uses cpti, the same helper that chtg, chtk and chts use for
    // their last member.
    return target;
  }

  /// <summary>
  /// Copies a VAT return transaction. AssignTransplit first copies the whole CBTransplit base, so the derived
  /// members begin at offset 192, with a double at 200 and two strings at 208 and 212.
  /// </summary>
  internal static unsafe CBVATReturnTransaction* cfbw(CBVATReturnTransaction* target, CBVATReturnTransaction* source)
  {
    AssignTransplit((CBTransplit*) target, (CBTransplit*) source);
    *(int *) ((nint) target + 192) = *(int *) ((nint) source + 192);
    *(double *) ((nint) target + 200) = *(double *) ((nint) source + 200);
    AssignString((CSGString*) ((nint) target + 208), (CSGString*) ((nint) source + 208));
    AssignString((CSGString*) ((nint) target + 212), (CSGString*) ((nint) source + 212));
    *(byte *) ((nint) target + 216) = *(byte *) ((nint) source + 216);
    *(byte *) ((nint) target + 217) = *(byte *) ((nint) source + 217);
    cxaa((iwm*) ((nint) target + 220), (iwm*) ((nint) source + 220));
    return target;
  }

  /// <summary>
  /// Copies the drive-data record. The std.abv members sit at a 24-byte stride (4, 28, then 56
  /// through 176), which shows each one occupies 24 bytes. Every one is copied with dahx.
  /// </summary>
  internal static unsafe ConversionLib.SageDriveData* cfep(ConversionLib.SageDriveData* target, 
    ConversionLib.SageDriveData* source)
  {
    *(int *) ((nint) target + 0) = *(int *) ((nint) source + 0);
    dahx((std.abv*) ((nint) target + 4), (std.abv*) ((nint) source + 4));
    dahx((std.abv*) ((nint) target + 28), (std.abv*) ((nint) source + 28));
    *(int *) ((nint) target + 52) = *(int *) ((nint) source + 52);
    dahx((std.abv*) ((nint) target + 56), (std.abv*) ((nint) source + 56));
    dahx((std.abv*) ((nint) target + 80), (std.abv*) ((nint) source + 80));
    dahx((std.abv*) ((nint) target + 104), (std.abv*) ((nint) source + 104));
    dahx((std.abv*) ((nint) target + 128), (std.abv*) ((nint) source + 128));
    dahx((std.abv*) ((nint) target + 152), (std.abv*) ((nint) source + 152));
    dahx((std.abv*) ((nint) target + 176), (std.abv*) ((nint) source + 176));
    *(int *) ((nint) target + 200) = *(int *) ((nint) source + 200);
    *(byte *) ((nint) target + 204) = *(byte *) ((nint) source + 204);
    return target;
  }

  /// <summary>
  /// Copies a backup record. The 64-bit value lives at offset 88, so bytes 84–87 are skipped. The
  /// five std.abv members use dahx, as in the other record copiers.
  /// </summary>
  internal static unsafe DatabaseLib.Backup* cfer(DatabaseLib.Backup* target, DatabaseLib.Backup* source)
  {
    *(int *) ((nint) target + 0) = *(int *) ((nint) source + 0);
    *(int *) ((nint) target + 4) = *(int *) ((nint) source + 4);
    dahx((std.abv*) ((nint) target + 8), (std.abv*) ((nint) source + 8));
    dahx((std.abv*) ((nint) target + 32), (std.abv*) ((nint) source + 32));
    dahx((std.abv*) ((nint) target + 56), (std.abv*) ((nint) source + 56));
    *(int *) ((nint) target + 80) = *(int *) ((nint) source + 80);
    *(long *) ((nint) target + 88) = *(long *) ((nint) source + 88);
    dahx((std.abv*) ((nint) target + 96), (std.abv*) ((nint) source + 96));
    dahx((std.abv*) ((nint) target + 120), (std.abv*) ((nint) source + 120));
    *(byte *) ((nint) target + 144) = *(byte *) ((nint) source + 144);
    *(int *) ((nint) target + 148) = *(int *) ((nint) source + 148);
    *(int *) ((nint) target + 152) = *(int *) ((nint) source + 152);
    return target;
  }

  /// <summary>
  /// Copies a check-data result: three std.abv members via dahx at 8, 32 and 68, integers around
  /// them, and a closing byte at 112.
  /// </summary>
  internal static unsafe DatabaseLib.CheckDataResult* cfes(DatabaseLib.CheckDataResult* target, 
    DatabaseLib.CheckDataResult* source)
  {
    *(int *) ((nint) target + 0) = *(int *) ((nint) source + 0);
    *(int *) ((nint) target + 4) = *(int *) ((nint) source + 4);
    dahx((std.abv*) ((nint) target + 8), (std.abv*) ((nint) source + 8));
    dahx((std.abv*) ((nint) target + 32), (std.abv*) ((nint) source + 32));
    *(int *) ((nint) target + 56) = *(int *) ((nint) source + 56);
    *(int *) ((nint) target + 60) = *(int *) ((nint) source + 60);
    *(int *) ((nint) target + 64) = *(int *) ((nint) source + 64);
    dahx((std.abv*) ((nint) target + 68), (std.abv*) ((nint) source + 68));
    *(int *) ((nint) target + 92) = *(int *) ((nint) source + 92);
    *(int *) ((nint) target + 96) = *(int *) ((nint) source + 96);
    *(int *) ((nint) target + 100) = *(int *) ((nint) source + 100);
    *(int *) ((nint) target + 104) = *(int *) ((nint) source + 104);
    *(int *) ((nint) target + 108) = *(int *) ((nint) source + 108);
    *(byte *) ((nint) target + 112) = *(byte *) ((nint) source + 112);
    return target;
  }

  /// <summary>
  /// Fills a setup object for a new company from the given currency, name, country, VAT choice,
  /// year-end month, financial year and business type. Some choices depend on queries against the
  /// data context embedded at offset 4 of context.
  /// </summary>
  internal static unsafe void cflc(CBBusContext* context, CBSetup* oSetup, int iBaseCurrency,
    CSGString* Name, CSGString* CountryCode, [MarshalAs(UnmanagedType.U1)] bool bVCA, int iYEMonth, int iFinancialYear,
    eBusinessType.eBusinessType businessType)
  {
    // cbgk and cbgj bracket the currency, flag and name writes. The VAT scheme, year-end,
    // financial year and business type are written after cbgj.
    cbgk(oSetup);
    var salesSetup = GetSalesSetup((CDPersistentSetup*) oSetup);
    // The currency index is narrowed to sbyte for the sales setup and the cvzc sub-object, but to
    // short for the setup's own, so it must fit in an sbyte for all three to agree.
    sbyte baseCurrency = (sbyte) iBaseCurrency;
    SetBaseCurrency(salesSetup, baseCurrency);
    SetBaseCurrency(cvzc((CDPersistentSetup*) oSetup), baseCurrency);
    SetBaseCurrency((CDPersistentSetup*) oSetup, (short) iBaseCurrency);
    cxdv((CDPersistentSetup*) oSetup, 0);
    cxdu((CDPersistentSetup*) oSetup, 0);
    // cxdt gets 1 only when cuwf returns exactly 1. Any other result writes 0.
    if (cuwf((DDataContext*) ((nint) context + 4)) == 1)
    {
      cxdt((CDPersistentSetup*) oSetup, 1);
    }
    else
    {
      cxdt((CDPersistentSetup*) oSetup, 0);
    }
    var companySetup = GetCompanySetup((CDPersistentSetup*) oSetup);
    sbyte* companyName = GetText(Name);
    SetCompanyName(companySetup, companyName);
    SetCountryCode((CDPersistentSetup*) oSetup, GetText(CountryCode));
    cbgj(oSetup);
    // When bVCA is set, cozl picks CashReceipts over CashAccounting, and cvrx is then set to 1.
    // When bVCA is clear, the scheme is Standard and cvrx is not written.
    if (bVCA)
    {
      if (cozl((DDataContext*) ((nint) context + 4)))
      {
        SetVatScheme((CDPersistentSetup*) oSetup, eVATScheme.eVATScheme.CashReceipts);
      }
      else
      {
        SetVatScheme((CDPersistentSetup*) oSetup, eVATScheme.eVATScheme.CashAccounting);
      }
      cvrx((CDPersistentSetup*) oSetup, 1);
    }
    else
    {
      SetVatScheme((CDPersistentSetup*) oSetup, eVATScheme.eVATScheme.Standard);
    }
    // The unsigned cast makes one test reject both negatives and values above 11. For example, -1
    // and 12 both store 0, while 11 is kept.
    if ((uint) iYEMonth <= 11u)
    {
      SetYearEndMonth((CDPersistentSetup*) oSetup, (sbyte) iYEMonth);
    }
    else
    {
      SetYearEndMonth((CDPersistentSetup*) oSetup, 0);
    }
    // Values below 1970 are taken as an offset from 1970, so 5 becomes 1975. Larger values are
    // stored as given.
    if (iFinancialYear < 1970)
    {
      SetFinancialYear((CDPersistentSetup*) oSetup, (short) (iFinancialYear + 1970));
    }
    else
    {
      SetFinancialYear((CDPersistentSetup*) oSetup, (short) iFinancialYear);
    }
    // cxdr is only ever set to 1 here. When cqqp is false, the setup keeps whatever value it
    // already held.
    if (cqqp((DDataContext*) ((nint) context + 4)))
    {
      cxdr((CDPersistentSetup*) oSetup, 1);
    }
    SetBusinessType((CDPersistentSetup*) oSetup, businessType);
  }

  /// <summary>
  /// Copies a dataset and returns target. Its std.abv members are copied with atwk rather than
  /// dahx, and the members at 120 and 180 to 200 each use their own helper.
  /// </summary>
  internal static unsafe DynamoClientLib.Dataset* cfpa(DynamoClientLib.Dataset* target, 
    DynamoClientLib.Dataset* source)
  {
    atwk((std.abv*) target, (std.abv*) source);
    atwk((std.abv*) ((nint) target + 24), (std.abv*) ((nint) source + 24));
    atwk((std.abv*) ((nint) target + 48), (std.abv*) ((nint) source + 48));
    atwk((std.abv*) ((nint) target + 72), (std.abv*) ((nint) source + 72));
    atwk((std.abv*) ((nint) target + 96), (std.abv*) ((nint) source + 96));
    bnrj((std.azp*) ((nint) target + 120), (std.azp*) ((nint) source + 120));
    atwk((std.abv*) ((nint) target + 132), (std.abv*) ((nint) source + 132));
    atwk((std.abv*) ((nint) target + 156), (std.abv*) ((nint) source + 156));
    cfwl((std.iwy*) ((nint) target + 180), (std.iwy*) ((nint) source + 180));
    cgbr((std.iwx*) ((nint) target + 192), (std.iwx*) ((nint) source + 192));
    cgbo((std.avt*) ((nint) target + 200), (std.avt*) ((nint) source + 200));
    *(int *) ((nint) target + 208) = *(int *) ((nint) source + 208);
    atwk((std.abv*) ((nint) target + 212), (std.abv*) ((nint) source + 212));
    return target;
  }

  /// <summary>
  /// Zeroes the fields of a document result from offset 16 to 79. The first 16 bytes and bytes
  /// 57–63 are not written, so they keep their previous contents.
  /// </summary>
  internal static unsafe void cgpv(CDocResult* result)
  {
    *(int *) ((nint) result + 16) = 0;
    *(int *) ((nint) result + 20) = 0;
    *(int *) ((nint) result + 24) = 0;
    *(sbyte *) ((nint) result + 28) = 0;
    *(sbyte *) ((nint) result + 29) = 0;
    *(sbyte *) ((nint) result + 30) = 0;
    *(sbyte *) ((nint) result + 31) = 0;
    *(int *) ((nint) result + 32) = 0;
    *(sbyte *) ((nint) result + 36) = 0;
    *(sbyte *) ((nint) result + 37) = 0;
    *(sbyte *) ((nint) result + 38) = 0;
    *(sbyte *) ((nint) result + 39) = 0;
    *(double *) ((nint) result + 40) = 0;
    *(double *) ((nint) result + 48) = 0;
    *(sbyte *) ((nint) result + 56) = 0;
    *(double *) ((nint) result + 64) = 0;
    *(double *) ((nint) result + 72) = 0;
  }

  /// <summary>
  /// Copies a VAT return group: the CDObject base, a double at 32, two integers and a flag, then
  /// four embedded members through their helpers. The members at 56 and 68 are each 12 bytes wide.
  /// </summary>
  internal static unsafe CBVATReturnGroup* chtg(CBVATReturnGroup* target, CBVATReturnGroup* 
    source)
  {
    AssignObject((CDObject*) target, (CDObject*) source);
    *(double *) ((nint) target + 32) = *(double *) ((nint) source + 32);
    *(int *) ((nint) target + 40) = *(int *) ((nint) source + 40);
    *(int *) ((nint) target + 44) = *(int *) ((nint) source + 44);
    *(byte *) ((nint) target + 48) = *(byte *) ((nint) source + 48);
    cxsf((jie*) ((nint) target + 52), (jie*) ((nint) source + 52));
    chyl((std.jid*) ((nint) target + 56), (std.jid*) ((nint) source + 56));
    chyp((std.jha*) ((nint) target + 68), (std.jha*) ((nint) source + 68));
    cpti((aeo*) ((nint) target + 80), (aeo*) ((nint) source + 80));
    return target;
  }

  /// <summary>
  /// Copies a VAT return tax code. AssignTax copies the CBTax base up to offset 136, followed by a
  /// double at 136 and the int at 172.
  /// </summary>
  internal static unsafe CBVATReturnTaxCode* chtk(CBVATReturnTaxCode* target, CBVATReturnTaxCode* 
    source)
  {
    AssignTax((CBTax*) target, (CBTax*) source);
    *(double *) ((nint) target + 136) = *(double *) ((nint) source + 136);
    // The seven jih members at 144 to 168, 4 bytes apart, are the same lists that cjdm, cjdn and
    // cjdo walk.
    cxsy((jih*) ((nint) target + 144), (jih*) ((nint) source + 144));
    cxsy((jih*) ((nint) target + 148), (jih*) ((nint) source + 148));
    cxsy((jih*) ((nint) target + 152), (jih*) ((nint) source + 152));
    cxsy((jih*) ((nint) target + 156), (jih*) ((nint) source + 156));
    cxsy((jih*) ((nint) target + 160), (jih*) ((nint) source + 160));
    cxsy((jih*) ((nint) target + 164), (jih*) ((nint) source + 164));
    cxsy((jih*) ((nint) target + 168), (jih*) ((nint) source + 168));
    *(int *) ((nint) target + 172) = *(int *) ((nint) source + 172);
    cpti((aeo*) ((nint) target + 176), (aeo*) ((nint) source + 176));
    return target;
  }

  /// <summary>
  /// Copies a VAT return box: the CDObject base, a jic member at 28, a string at 36, three doubles,
  /// then jib and aeo members.
  /// </summary>
  internal static unsafe CBVATReturnBox* chts(CBVATReturnBox* target, CBVATReturnBox* source)
  {
    AssignObject((CDObject*) target, (CDObject*) source);
    cxsc((jic*) ((nint) target + 28), (jic*) ((nint) source + 28));
    *(int *) ((nint) target + 32) = *(int *) ((nint) source + 32);
    AssignString((CSGString*) ((nint) target + 36), (CSGString*) ((nint) source + 36));
    *(double *) ((nint) target + 40) = *(double *) ((nint) source + 40);
    *(double *) ((nint) target + 48) = *(double *) ((nint) source + 48);
    *(double *) ((nint) target + 56) = *(double *) ((nint) source + 56);
    *(int *) ((nint) target + 64) = *(int *) ((nint) source + 64);
    cxrz((jib*) ((nint) target + 68), (jib*) ((nint) source + 68));
    cpti((aeo*) ((nint) target + 72), (aeo*) ((nint) source + 72));
    return target;
  }

  /// <summary>
  /// Passes each of the tax code's seven lists, in offset order, to citw along with archivePath.
  /// The lists at 160 and 164 are passed only when cxsv accepts them.
  /// </summary>
  internal static unsafe void cjdm(CBVATReturnTaxCode* taxCode, CSGString* archivePath)
  {
    citw(cxsx((jih*) ((nint) taxCode + 144)), archivePath);
    citw(cxsx((jih*) ((nint) taxCode + 148)), archivePath);
    citw(cxsx((jih*) ((nint) taxCode + 152)), archivePath);
    citw(cxsx((jih*) ((nint) taxCode + 156)), archivePath);
    if (cxsv((jih*) ((nint) taxCode + 160)))
    {
      citw(cxsx((jih*) ((nint) taxCode + 160)), archivePath);
    }
    if (cxsv((jih*) ((nint) taxCode + 164)))
    {
      citw(cxsx((jih*) ((nint) taxCode + 164)), archivePath);
    }
    citw(cxsx((jih*) ((nint) taxCode + 168)), archivePath);
  }

  /// <summary>
  /// Walks the seven lists exactly as cjdm does, but calls citx for each one with archivePath. The
  /// lists at 160 and 164 are again conditional on cxsv.
  /// </summary>
  internal static unsafe void cjdn(CBVATReturnTaxCode* taxCode, CSGString* archivePath)
  {
    citx(cxsx((jih*) ((nint) taxCode + 144)), archivePath);
    citx(cxsx((jih*) ((nint) taxCode + 148)), archivePath);
    citx(cxsx((jih*) ((nint) taxCode + 152)), archivePath);
    citx(cxsx((jih*) ((nint) taxCode + 156)), archivePath);
    if (cxsv((jih*) ((nint) taxCode + 160)))
    {
      citx(cxsx((jih*) ((nint) taxCode + 160)), archivePath);
    }
    if (cxsv((jih*) ((nint) taxCode + 164)))
    {
      citx(cxsx((jih*) ((nint) taxCode + 164)), archivePath);
    }
    citx(cxsx((jih*) ((nint) taxCode + 168)), archivePath);
  }

  /// <summary>
  /// Walks the seven lists in the same order and under the same cxsv conditions as cjdm, handing
  /// each one to ciux with the writer.
  /// </summary>
  internal static unsafe void cjdo(CBVATReturnTaxCode* taxCode, TempFileTransactionWriter* writer)
  {
    ciux(cxsx((jih*) ((nint) taxCode + 144)), writer);
    ciux(cxsx((jih*) ((nint) taxCode + 148)), writer);
    ciux(cxsx((jih*) ((nint) taxCode + 152)), writer);
    ciux(cxsx((jih*) ((nint) taxCode + 156)), writer);
    if (cxsv((jih*) ((nint) taxCode + 160)))
    {
      ciux(cxsx((jih*) ((nint) taxCode + 160)), writer);
    }
    if (cxsv((jih*) ((nint) taxCode + 164)))
    {
      ciux(cxsx((jih*) ((nint) taxCode + 164)), writer);
    }
    ciux(cxsx((jih*) ((nint) taxCode + 168)), writer);
  }

  /// <summary>
  /// Lowercases a multibyte string in place with _mbslwr_s, limited to _SizeInChars, and reports
  /// failure codes through AtlThrow.
  /// </summary>
  internal static unsafe void cjqe(byte* _Str, uint _SizeInChars)
  {
    // Return codes 0 and 80 return quietly. Code 12 makes three AtlThrow calls, codes 22 and 34 make
    // two, and any other code makes one. Every reporting path ends with the same value, and later
    // calls run only if AtlThrow returns.
    switch (_mbslwr_s(_Str, _SizeInChars))
    {
      case 0:
      case 80:
        return;
      case 12:
        AtlThrow(-2147024882);
        AtlThrow(-2147024809);
        AtlThrow(-2147467259);
        return;
      case 22:
      case 34:
        AtlThrow(-2147024809);
        AtlThrow(-2147467259);
        return;
      default:
        AtlThrow(-2147467259);
        return;
    }
  }

  /// <summary>
  /// Copies a nominal code starting at offset 4. Bytes 0–3 of the target are never written. Eleven
  /// string members use AssignString, and the integers are copied directly.
  /// </summary>
  internal static unsafe CNominalCode* ckdm(CNominalCode* target, CNominalCode* source)
  {
    *(int *) ((nint) target + 4) = *(int *) ((nint) source + 4);
    *(int *) ((nint) target + 8) = *(int *) ((nint) source + 8);
    AssignString((CSGString*) ((nint) target + 12), (CSGString*) ((nint) source + 12));
    *(int *) ((nint) target + 16) = *(int *) ((nint) source + 16);
    *(int *) ((nint) target + 20) = *(int *) ((nint) source + 20);
    AssignString((CSGString*) ((nint) target + 24), (CSGString*) ((nint) source + 24));
    AssignString((CSGString*) ((nint) target + 28), (CSGString*) ((nint) source + 28));
    AssignString((CSGString*) ((nint) target + 32), (CSGString*) ((nint) source + 32));
    AssignString((CSGString*) ((nint) target + 36), (CSGString*) ((nint) source + 36));
    AssignString((CSGString*) ((nint) target + 40), (CSGString*) ((nint) source + 40));
    AssignString((CSGString*) ((nint) target + 44), (CSGString*) ((nint) source + 44));
    AssignString((CSGString*) ((nint) target + 48), (CSGString*) ((nint) source + 48));
    AssignString((CSGString*) ((nint) target + 52), (CSGString*) ((nint) source + 52));
    AssignString((CSGString*) ((nint) target + 56), (CSGString*) ((nint) source + 56));
    *(int *) ((nint) target + 60) = *(int *) ((nint) source + 60);
    *(int *) ((nint) target + 64) = *(int *) ((nint) source + 64);
    AssignString((CSGString*) ((nint) target + 68), (CSGString*) ((nint) source + 68));
    *(int *) ((nint) target + 72) = *(int *) ((nint) source + 72);
    return target;
  }

  /// <summary>
  /// Maps a document type and file kind 0 to 3 to a layout file number. An unknown type or kind
  /// returns 0, so callers must treat 0 as no file.
  /// </summary>
  internal static int GetInvoiceFile(int iType, int iFileType)
  {
    int fileForType1;
    int fileForType0;
    int fileForType2;
    int fileForType3;
    switch (iType)
    {
      // These five types share one set. For example, kind 1 gives 1, kind 0 gives 2, kind 2 gives
      // 3 and kind 3 gives 177.
      case 261:
      case 264:
      case 265:
      case 279:
      case 338:
        fileForType1 = 1;
        fileForType0 = 2;
        fileForType2 = 3;
        fileForType3 = 177;
        break;
      case 267:
        fileForType1 = 25;
        fileForType0 = 26;
        fileForType2 = 27;
        fileForType3 = 175;
        break;
      case 268:
        fileForType1 = 28;
        fileForType0 = 29;
        fileForType2 = 30;
        fileForType3 = 176;
        break;
      // For types 302 to 304 the numbers for kinds 0 and 2 are not in ascending order. Type 302
      // with kind 0 gives 72 and with kind 2 gives 71.
      case 302:
        fileForType1 = 70;
        fileForType0 = 72;
        fileForType2 = 71;
        fileForType3 = 178;
        break;
      case 303:
        fileForType1 = 73;
        fileForType0 = 75;
        fileForType2 = 74;
        fileForType3 = 180;
        break;
      case 304:
        fileForType1 = 76;
        fileForType0 = 78;
        fileForType2 = 77;
        fileForType3 = 179;
        break;
      default:
        return 0;
    }
    // The variable names match the kind they serve. fileForType0 is returned for kind 0 even
    // though it is assigned second.
    switch (iFileType)
    {
      case 0:
        return fileForType0;
      case 1:
        return fileForType1;
      case 2:
        return fileForType2;
      case 3:
        return fileForType3;
      default:
        return 0;
    }
  }

  /// <summary>
  /// Moves date forward one day at a time until its day of month is set in days_of_month and its
  /// weekday is set in days_of_week. It returns that day of month and leaves date on it.
  /// marked_fields is passed to reset_all_fields after each step.
  /// </summary>
  internal static unsafe uint cnen(tm* date, std.kms* days_of_month, uint day_of_month, std.kmp* days_of_week, uint day_of_week, std.kmp* marked_fields)
  {
    uint attempts = 0u;
    // Subtracting 1 from an unsigned value makes day 0 wrap to a huge number. Both 0 and days
    // above 31 therefore fail the range test, call cnfb and return 0.
    uint dayIndex = day_of_month - 1u;
    if (dayIndex >= 31u)
    {
      cnfb();
      return 0u;
    }
    for (;;)
    {
      // The bitset holds day N at bit N−1, in word (N−1)/32. For example, day 15 tests bit 14 of
      // the first int.
      if ((1 << (int) dayIndex & *(int *) ((nint) days_of_month + (int) ((dayIndex >> 5) * 4u))) != 0)
      {
        // A weekday of 7 or more calls cndh and still returns the day, without testing
        // days_of_week.
        if (day_of_week >= 7u)
        {
          cndh();
          return day_of_month;
        }
        if ((1 << (int) day_of_week & *(int *) ((nint) days_of_week + (int) ((day_of_week >> 5) * 4u))) != 0)
        {
          return day_of_month;
        }
      }
      // The counter is compared before it is incremented, so the current day plus up to 366
      // advances are tested. The day returned here then need not match either bitset.
      if (attempts++ >= 366u)
      {
        return day_of_month;
      }
      // The advance goes through add_to_field on the date itself, so the new day and weekday must be read
      // back from it.
      add_to_field(date, cron.detail.cron_field.day_of_month, 1);
      // tm_wday counts from 0.
      day_of_month = (uint)date->tm_mday;
      day_of_week = (uint)date->tm_wday;
      reset_all_fields(date, marked_fields);
      // The range test is repeated because the day read back after advancing is checked the same
      // way as the starting day.
      if ((dayIndex = day_of_month - 1u) >= 31u)
      {
        cnfb();
        return 0u;
      }
    }
  }

  /// <summary>
  /// Copies a VAT transfer and returns target. AssignRefCountObject copies the CRefCountObject base first, then a
  /// ushort at 16, two strings, three doubles and four embedded members through their helpers.
  /// </summary>
  internal static unsafe SBD.Line50.Financials.CVatTransfer* cnmr(SBD.Line50.Financials.CVatTransfer* target, 
    SBD.Line50.Financials.CVatTransfer* source)
  {
    AssignRefCountObject((CRefCountObject*) target, (CRefCountObject*) source);
    *(ushort *) ((nint) target + 16) = *(ushort *) ((nint) source + 16);
    AssignString((CSGString*) ((nint) target + 20), (CSGString*) ((nint) source + 20));
    AssignString((CSGString*) ((nint) target + 24), (CSGString*) ((nint) source + 24));
    *(double *) ((nint) target + 32) = *(double *) ((nint) source + 32);
    *(double *) ((nint) target + 40) = *(double *) ((nint) source + 40);
    *(double *) ((nint) target + 48) = *(double *) ((nint) source + 48);
    // The CDContext member at 56 is copied with AssignContext, and the three members after it each use
    // their own helper.
    AssignContext((CDContext*) ((nint) target + 56), (CDContext*) ((nint) source + 56));
    cykz((jey*) ((nint) target + 68), (jey*) ((nint) source + 68));
    cxaa((iwm*) ((nint) target + 72), (iwm*) ((nint) source + 72));
    cykx((jev*) ((nint) target + 76), (jev*) ((nint) source + 76));
    return target;
  }
}
