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
        accessoptionsmap* accessoptionsmapPtr;
        int iReturn;

        // The CBAccess pointer is reinterpreted as CDPersistentAccess without any check, so the
        // caller must pass memory that really holds that layout.
        access = (CDPersistentAccess*)a;
        // The pointer returned by GetAccessOptionsMap is cast to accessoptionsmap*, and every helper below reads
        // from or writes to that map.
        accessoptionsmapPtr = (accessoptionsmap*)GetAccessOptionsMap(access);
        // Codes are not contiguous: 91, then runs from 256 to 386 with gaps; any value not listed,
        // such as 262 or 0, falls through to the final return.
        switch (iType) {
            case 91:
                iReturn = coxi(accessoptionsmapPtr);
                return iReturn;
            case 256:
                iReturn = coxz(accessoptionsmapPtr);
                return iReturn;
            case 257:
                iReturn = coxx(accessoptionsmapPtr);
                return iReturn;
            case 258:
                iReturn = coxv(accessoptionsmapPtr);
                return iReturn;
            case 259:
                iReturn = coxu(accessoptionsmapPtr);
                return iReturn;
            case 260:
            // Codes 260 and 375 share one case, so both read the same option through coxg; the
            // setter below joins them the same way.
            case 375:
                iReturn = coxg(accessoptionsmapPtr);
                return iReturn;
            case 261:
                iReturn = coxt(accessoptionsmapPtr);
                return iReturn;
            case 267:
                iReturn = coxr(accessoptionsmapPtr);
                return iReturn;
            case 268:
                iReturn = coxp(accessoptionsmapPtr);
                return iReturn;
            case 285:
                iReturn = coxk(accessoptionsmapPtr);
                return iReturn;
            case 288:
                iReturn = coxn(accessoptionsmapPtr);
                return iReturn;
            case 306:
                iReturn = coxm(accessoptionsmapPtr);
                return iReturn;
            case 329:
                iReturn = coxl(accessoptionsmapPtr);
                return iReturn;
            case 334:
                iReturn = coxq(accessoptionsmapPtr);
                return iReturn;
            case 335:
                iReturn = coxj(accessoptionsmapPtr);
                return iReturn;
            case 338:
                iReturn = coxs(accessoptionsmapPtr);
                return iReturn;
            case 339:
                iReturn = coxo(accessoptionsmapPtr);
                return iReturn;
            case 344:
                iReturn = coxh(accessoptionsmapPtr);
                return iReturn;
            case 362:
                iReturn = coxy(accessoptionsmapPtr);
                return iReturn;
            case 363:
                iReturn = coxw(accessoptionsmapPtr);
                return iReturn;
            case 379:
                iReturn = coxf(accessoptionsmapPtr);
                return iReturn;
            case 380:
                iReturn = coxe(accessoptionsmapPtr);
                return iReturn;
            case 381:
                iReturn = coxd(accessoptionsmapPtr);
                return iReturn;
            case 382:
                iReturn = coxc(accessoptionsmapPtr);
                return iReturn;
            case 383:
                iReturn = coxb(accessoptionsmapPtr);
                return iReturn;
            case 384:
                iReturn = coxa(accessoptionsmapPtr);
                return iReturn;
            case 385:
                iReturn = cowz(accessoptionsmapPtr);
                return iReturn;
            case 386:
                iReturn = cowy(accessoptionsmapPtr);
                return iReturn;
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
        bool getDatasetItem;

        // Starts as true so every matched case can return it unchanged; it becomes false only
        // after the switch finds no match.
        getDatasetItem = true;
        CDPersistentAccess* access = (CDPersistentAccess*)a;
        accessoptionsmap* accessoptionsmapPtr;
        accessoptionsmapPtr = (accessoptionsmap*)GetAccessOptionsMap(access);
        // The case list mirrors aund exactly, but each code calls a separate write helper whose
        // name differs from its read partner, so both switches must be kept in step by hand.
        switch (iType) {
            case 91:
                // iIndex is narrowed to sbyte before the write; 1 stays 1, while under C#'s
                // default unchecked conversion 200 keeps only its low eight bits and becomes -56.
                cpcv(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 256:
                cpef(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 257:
                cped(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 258:
                cpeb(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 259:
                cpdx(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 260:
            // As in the getter, 260 and 375 both write through cpdz, so setting either code
            // changes the value that the other one reads back.
            case 375:
                cpdz(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 261:
                cpdv(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 267:
                cpdt(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 268:
                cpdr(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 285:
                cpcz(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 288:
                cpdp(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 306:
                cpdn(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 329:
                cpdf(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 334:
                cpdl(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 335:
                cpcx(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 338:
                cpdj(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 339:
                cpdh(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 344:
                cpct(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 362:
                cpdd(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 363:
                cpdb(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 379:
                cowx(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 380:
                coww(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 381:
                cpcq(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 382:
                cpco(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 383:
                cpcm(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 384:
                cpck(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 385:
                cpci(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 386:
                cpcg(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
        }
        // No case matched, so no write helper was called and the options map is left untouched.
        getDatasetItem = false;
        return getDatasetItem;
    }
}
