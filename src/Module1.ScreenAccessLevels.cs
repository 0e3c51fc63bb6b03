internal partial class Module1
{
    /// <summary>
    /// Reports whether a type code is one of a fixed, explicitly listed set of screens that have a
    /// stored access setting. The attribute marshals the bool as a single byte for native callers.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool auna(int iType)
    {
        bool _retValue;

        // Case 91 is the only code below 256; all other listed codes fall between 256 and 386,
        // with gaps. The list is the one aunb and aunc handle.
        switch (iType)
        {
            case 91:
            case 256:
            case 257:
            case 258:
            case 259:
            case 260:
            case 261:
            case 267:
            case 268:
            case 285:
            case 288:
            case 306:
            case 329:
            case 334:
            case 335:
            case 338:
            case 339:
            case 344:
            case 362:
            case 363:
            case 375:
            case 379:
            case 380:
            case 381:
            case 382:
            case 383:
            case 384:
            case 385:
            case 386:
                _retValue = true;
                break;
            // Any code not listed, including zero and negative values, is reported as not covered.
            default:
                _retValue = false;
                break;
        }

        return _retValue;
    }

    /// <summary>
    /// Reads the stored access level for a screen type code. The access object is viewed as a
    /// CDPersistentAccess, GetAccessOptionsMap yields its access options map, and the getter chosen by the code
    /// reads one entry from that map. Any code without a case returns -1 instead of a getter
    /// result.
    /// </summary>
    internal static unsafe int aunb(CBAccess* access, int iType)
    {
        int _retValue;
        // The map is fetched before the code is checked, so access is always passed to GetAccessOptionsMap, even
        // when the code turns out to be unknown.
        accessoptionsmap* accessMap = GetAccessOptionsMap((CDPersistentAccess*)access);

        switch (iType)
        {
            case 91:
                _retValue = coxi(accessMap);
                break;

            case 256:
                _retValue = coxz(accessMap);
                break;

            case 257:
                _retValue = coxx(accessMap);
                break;

            case 258:
                _retValue = coxv(accessMap);
                break;

            case 259:
                _retValue = coxu(accessMap);
                break;

            // Codes 260 and 375 share one getter, so they always read the same stored level. aunc
            // writes both through one shared setter as well.
            case 260:
            case 375:
                _retValue = coxg(accessMap);
                break;

            case 261:
                _retValue = coxt(accessMap);
                break;

            case 267:
                _retValue = coxr(accessMap);
                break;

            case 268:
                _retValue = coxp(accessMap);
                break;

            case 285:
                _retValue = coxk(accessMap);
                break;

            case 288:
                _retValue = coxn(accessMap);
                break;

            case 306:
                _retValue = coxm(accessMap);
                break;

            case 329:
                _retValue = coxl(accessMap);
                break;

            case 334:
                _retValue = coxq(accessMap);
                break;

            case 335:
                _retValue = coxj(accessMap);
                break;

            case 338:
                _retValue = coxs(accessMap);
                break;

            case 339:
                _retValue = coxo(accessMap);
                break;

            case 344:
                _retValue = coxh(accessMap);
                break;

            case 362:
                _retValue = coxy(accessMap);
                break;

            case 363:
                _retValue = coxw(accessMap);
                break;

            case 379:
                _retValue = coxf(accessMap);
                break;

            case 380:
                _retValue = coxe(accessMap);
                break;

            case 381:
                _retValue = coxd(accessMap);
                break;

            case 382:
                _retValue = coxc(accessMap);
                break;

            case 383:
                _retValue = coxb(accessMap);
                break;

            case 384:
                _retValue = coxa(accessMap);
                break;

            case 385:
                _retValue = cowz(accessMap);
                break;

            case 386:
                _retValue = cowy(accessMap);
                break;
            // For example, iType 100 matches no case and yields -1. The map was still fetched but
            // is never read.
            default:
                _retValue = -1;
                break;
        }

        return _retValue;
    }

    /// <summary>
    /// Writes iIndex as the access level for a screen type code, through the setter paired with
    /// that code. It uses the same case list as aunb. Returns true whenever a case matched and
    /// false only for an unlisted code; the setters' own outcomes are never examined.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool aunc(CBAccess* access, int iType, int iIndex)
    {
        accessoptionsmap* accessMap;
        bool _retValue;
        // Starts as true so the matching cases need no assignment; only the default branch sets it
        // to false.
        _retValue = true;

        accessMap = GetAccessOptionsMap((CDPersistentAccess*)access);

        switch (iType)
        {
            case 91:
                // The level is narrowed to sbyte with no range check, so values outside -128 to
                // 127 wrap. For example, 200 becomes -56 and 128 becomes -128, while 5 stays 5.
                // Every case below narrows the same way.
                cpcv(accessMap, (sbyte)iIndex);
                break;
            case 256:
                cpef(accessMap, (sbyte)iIndex);
                break;

            case 257:
                cped(accessMap, (sbyte)iIndex);
                break;

            case 258:
                cpeb(accessMap, (sbyte)iIndex);
                break;

            case 259:
                cpdx(accessMap, (sbyte)iIndex);
                break;

            // As in aunb, 260 and 375 share one setter, so setting either code changes what both
            // codes read back.
            case 260:
            case 375:
                cpdz(accessMap, (sbyte)iIndex);
                break;

            case 261:
                cpdv(accessMap, (sbyte)iIndex);
                break;

            case 267:
                cpdt(accessMap, (sbyte)iIndex);
                break;

            case 268:
                cpdr(accessMap, (sbyte)iIndex);
                break;

            case 285:
                cpcz(accessMap, (sbyte)iIndex);
                break;

            case 288:
                cpdp(accessMap, (sbyte)iIndex);
                break;

            case 306:
                cpdn(accessMap, (sbyte)iIndex);
                break;

            case 329:
                cpdf(accessMap, (sbyte)iIndex);
                break;

            case 334:
                cpdl(accessMap, (sbyte)iIndex);
                break;

            case 335:
                cpcx(accessMap, (sbyte)iIndex);
                break;

            case 338:
                cpdj(accessMap, (sbyte)iIndex);
                break;

            case 339:
                cpdh(accessMap, (sbyte)iIndex);
                break;

            case 344:
                cpct(accessMap, (sbyte)iIndex);
                break;

            case 362:
                cpdd(accessMap, (sbyte)iIndex);
                break;

            case 363:
                cpdb(accessMap, (sbyte)iIndex);
                break;

            case 379:
                cowx(accessMap, (sbyte)iIndex);
                break;

            case 380:
                coww(accessMap, (sbyte)iIndex);
                break;

            case 381:
                cpcq(accessMap, (sbyte)iIndex);
                break;

            case 382:
                cpco(accessMap, (sbyte)iIndex);
                break;

            case 383:
                cpcm(accessMap, (sbyte)iIndex);
                break;

            case 384:
                cpck(accessMap, (sbyte)iIndex);
                break;

            case 385:
                cpci(accessMap, (sbyte)iIndex);
                break;

            case 386:
                cpcg(accessMap, (sbyte)iIndex);
                break;
            // An unlisted code calls no setter and returns false, although GetAccessOptionsMap has already been
            // called on access.
            default:
                _retValue = false;
                break;
        }

        return _retValue;
    }
}
