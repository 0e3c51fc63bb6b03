/*
 * Reads and writes single access options held in an accessoptionsmap, choosing the field by a
 * numeric option code. Both methods take a CBAccess pointer, reinterpret it as CDPersistentAccess,
 * and pass it to GetAccessOptionsMap to reach the options map. aund reads the chosen option and returns it as an
 * int, or -1 for an unknown code. aune writes a byte value to the chosen option and returns true,
 * or false with nothing written for an unknown code. Both switches accept the same set of codes,
 * so a code added to one needs a matching case in the other.
 */
using System.Runtime.InteropServices;

internal partial class Module1 {
    /// <summary>
    /// Returns the current value of the option named by iType, using one read helper per code;
    /// every recognised case returns straight away, so nothing after the switch runs for them.
    /// </summary>
    internal static unsafe int aund(CBAccess* a, int iType) {
        CDPersistentAccess* access;
        accessoptionsmap* accessMap;

        // The CBAccess pointer is reinterpreted as CDPersistentAccess without any check, so the
        // caller must pass memory that really holds that layout.
        access = (CDPersistentAccess*)a;
        // Every helper below reads from or writes to the map that GetAccessOptionsMap returns.
        accessMap = GetAccessOptionsMap(access);
        // Codes are not contiguous: 91, then runs from 256 to 386 with gaps; any value not listed,
        // such as 262 or 0, falls through to the final return.
        switch (iType) {
            case 91:
                return coxi(accessMap);
            case 256:
                return coxz(accessMap);
            case 257:
                return coxx(accessMap);
            case 258:
                return coxv(accessMap);
            case 259:
                return coxu(accessMap);
            case 260:
            // Codes 260 and 375 share one case, so both read the same option through coxg; the
            // setter below joins them the same way.
            case 375:
                return coxg(accessMap);
            case 261:
                return coxt(accessMap);
            case 267:
                return coxr(accessMap);
            case 268:
                return coxp(accessMap);
            case 285:
                return coxk(accessMap);
            case 288:
                return coxn(accessMap);
            case 306:
                return coxm(accessMap);
            case 329:
                return coxl(accessMap);
            case 334:
                return coxq(accessMap);
            case 335:
                return coxj(accessMap);
            case 338:
                return coxs(accessMap);
            case 339:
                return coxo(accessMap);
            case 344:
                return coxh(accessMap);
            case 362:
                return coxy(accessMap);
            case 363:
                return coxw(accessMap);
            case 379:
                return coxf(accessMap);
            case 380:
                return coxe(accessMap);
            case 381:
                return coxd(accessMap);
            case 382:
                return coxc(accessMap);
            case 383:
                return coxb(accessMap);
            case 384:
                return coxa(accessMap);
            case 385:
                return cowz(accessMap);
            case 386:
                return cowy(accessMap);
        }
        // Reached only for unrecognised codes; for example iType 262 matches no case and the
        // caller gets -1.
        return -1;
    }

    /// <summary>
    /// The bool result is marshalled as a single unsigned byte (U1), so native callers see 1 for a
    /// handled code and 0 for an unknown one.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool aune(CBAccess* a, int iType, int iIndex) {
        CDPersistentAccess* access = (CDPersistentAccess*)a;
        accessoptionsmap* accessMap;
        accessMap = GetAccessOptionsMap(access);
        // The case list mirrors aund exactly, but each code calls a separate write helper whose
        // name differs from its read partner, so both switches must be kept in step by hand.
        switch (iType) {
            case 91:
                // iIndex is narrowed to sbyte before the write; 1 stays 1, while under C#'s
                // default unchecked conversion 200 keeps only its low eight bits and becomes -56.
                cpcv(accessMap, (sbyte)iIndex);
                return true;
            case 256:
                cpef(accessMap, (sbyte)iIndex);
                return true;
            case 257:
                cped(accessMap, (sbyte)iIndex);
                return true;
            case 258:
                cpeb(accessMap, (sbyte)iIndex);
                return true;
            case 259:
                cpdx(accessMap, (sbyte)iIndex);
                return true;
            case 260:
            // As in the getter, 260 and 375 both write through cpdz, so setting either code
            // changes the value that the other one reads back.
            case 375:
                cpdz(accessMap, (sbyte)iIndex);
                return true;
            case 261:
                cpdv(accessMap, (sbyte)iIndex);
                return true;
            case 267:
                cpdt(accessMap, (sbyte)iIndex);
                return true;
            case 268:
                cpdr(accessMap, (sbyte)iIndex);
                return true;
            case 285:
                cpcz(accessMap, (sbyte)iIndex);
                return true;
            case 288:
                cpdp(accessMap, (sbyte)iIndex);
                return true;
            case 306:
                cpdn(accessMap, (sbyte)iIndex);
                return true;
            case 329:
                cpdf(accessMap, (sbyte)iIndex);
                return true;
            case 334:
                cpdl(accessMap, (sbyte)iIndex);
                return true;
            case 335:
                cpcx(accessMap, (sbyte)iIndex);
                return true;
            case 338:
                cpdj(accessMap, (sbyte)iIndex);
                return true;
            case 339:
                cpdh(accessMap, (sbyte)iIndex);
                return true;
            case 344:
                cpct(accessMap, (sbyte)iIndex);
                return true;
            case 362:
                cpdd(accessMap, (sbyte)iIndex);
                return true;
            case 363:
                cpdb(accessMap, (sbyte)iIndex);
                return true;
            case 379:
                cowx(accessMap, (sbyte)iIndex);
                return true;
            case 380:
                coww(accessMap, (sbyte)iIndex);
                return true;
            case 381:
                cpcq(accessMap, (sbyte)iIndex);
                return true;
            case 382:
                cpco(accessMap, (sbyte)iIndex);
                return true;
            case 383:
                cpcm(accessMap, (sbyte)iIndex);
                return true;
            case 384:
                cpck(accessMap, (sbyte)iIndex);
                return true;
            case 385:
                cpci(accessMap, (sbyte)iIndex);
                return true;
            case 386:
                cpcg(accessMap, (sbyte)iIndex);
                return true;
        }
        // No case matched, so no write helper was called and the options map is left untouched.
        return false;
    }
}
