/*
 * Reads and writes single access options held in an accessoptionsmap, choosing the field by a
 * numeric option code. Both methods take a CBAccess pointer, reinterpret it as CDPersistentAccess,
 * and pass it to cpeg to reach the options map. aund reads the chosen option and returns it as an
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
        // The pointer returned by cpeg is cast to accessoptionsmap*, and every helper below reads
        // from or writes to that map.
        accessoptionsmapPtr = (accessoptionsmap*)cpeg(access);
        // Codes are not contiguous: 91, then runs from 256 to 386 with gaps; any value not listed,
        // such as 262 or 0, falls through to the final return.
        switch (iType) {
            case 91:
                iReturn = cowe(accessoptionsmapPtr);
                return iReturn;
            case 256:
                iReturn = cowv(accessoptionsmapPtr);
                return iReturn;
            case 257:
                iReturn = cowt(accessoptionsmapPtr);
                return iReturn;
            case 258:
                iReturn = cowr(accessoptionsmapPtr);
                return iReturn;
            case 259:
                iReturn = cowq(accessoptionsmapPtr);
                return iReturn;
            case 260:
            // Codes 260 and 375 share one case, so both read the same option through cowc; the
            // setter below joins them the same way.
            case 375:
                iReturn = cowc(accessoptionsmapPtr);
                return iReturn;
            case 261:
                iReturn = cowp(accessoptionsmapPtr);
                return iReturn;
            case 267:
                iReturn = cown(accessoptionsmapPtr);
                return iReturn;
            case 268:
                iReturn = cowl(accessoptionsmapPtr);
                return iReturn;
            case 285:
                iReturn = cowg(accessoptionsmapPtr);
                return iReturn;
            case 288:
                iReturn = cowj(accessoptionsmapPtr);
                return iReturn;
            case 306:
                iReturn = cowi(accessoptionsmapPtr);
                return iReturn;
            case 329:
                iReturn = cowh(accessoptionsmapPtr);
                return iReturn;
            case 334:
                iReturn = cowm(accessoptionsmapPtr);
                return iReturn;
            case 335:
                iReturn = cowf(accessoptionsmapPtr);
                return iReturn;
            case 338:
                iReturn = cowo(accessoptionsmapPtr);
                return iReturn;
            case 339:
                iReturn = cowk(accessoptionsmapPtr);
                return iReturn;
            case 344:
                iReturn = cowd(accessoptionsmapPtr);
                return iReturn;
            case 362:
                iReturn = cowu(accessoptionsmapPtr);
                return iReturn;
            case 363:
                iReturn = cows(accessoptionsmapPtr);
                return iReturn;
            case 379:
                iReturn = cowb(accessoptionsmapPtr);
                return iReturn;
            case 380:
                iReturn = cowa(accessoptionsmapPtr);
                return iReturn;
            case 381:
                iReturn = covz(accessoptionsmapPtr);
                return iReturn;
            case 382:
                iReturn = covy(accessoptionsmapPtr);
                return iReturn;
            case 383:
                iReturn = covx(accessoptionsmapPtr);
                return iReturn;
            case 384:
                iReturn = covw(accessoptionsmapPtr);
                return iReturn;
            case 385:
                iReturn = covv(accessoptionsmapPtr);
                return iReturn;
            case 386:
                iReturn = covu(accessoptionsmapPtr);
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
        accessoptionsmapPtr = (accessoptionsmap*)cpeg(access);
        // The case list mirrors aund exactly, but each code calls a separate write helper whose
        // name differs from its read partner, so both switches must be kept in step by hand.
        switch (iType) {
            case 91:
                // iIndex is narrowed to sbyte before the write; 1 stays 1, while under C#'s
                // default unchecked conversion 200 keeps only its low eight bits and becomes -56.
                cpcu(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 256:
                cpee(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 257:
                cpec(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 258:
                cpea(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 259:
                cpdw(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 260:
            // As in the getter, 260 and 375 both write through cpdy, so setting either code
            // changes the value that the other one reads back.
            case 375:
                cpdy(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 261:
                cpdu(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 267:
                cpds(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 268:
                cpdq(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 285:
                cpcy(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 288:
                cpdo(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 306:
                cpdm(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 329:
                cpde(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 334:
                cpdk(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 335:
                cpcw(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 338:
                cpdi(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 339:
                cpdg(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 344:
                cpcs(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 362:
                cpdc(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 363:
                cpda(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 379:
                covt(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 380:
                covs(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 381:
                cpcr(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 382:
                cpcp(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 383:
                cpcn(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 384:
                cpcl(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 385:
                cpcj(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
            case 386:
                cpch(accessoptionsmapPtr, (sbyte)iIndex);
                return getDatasetItem;
        }
        // No case matched, so no write helper was called and the options map is left untouched.
        getDatasetItem = false;
        return getDatasetItem;
    }
}
