/*
 * Wraps native copy and lowercase routines so their C runtime error codes become reported errors,
 * fills an access options map with default flags, answers per-module access checks by handing off
 * to one routine per accounts module, compares five stored access values against fixed byte
 * positions of a hash buffer, and classifies control type codes. The copy and lowercase wrappers
 * and aueh share one mapping: 0 and 80 count as success, 12 goes to one error code, 22 and 34
 * share a second, and any other code gets a third, each passed to AtlThrow.
 */
using System;
using System.Runtime.InteropServices; 

using ATL.adq;

internal unsafe partial class Module1
{
   /// <summary>
   /// Copies nElements four-byte slots; the same byte count serves as both destination capacity and
   /// copy length, so the destination must hold at least nElements entries. For example, 3 elements
   /// give 12 bytes for both arguments.
   /// </summary>
   internal static unsafe void audg(void** pDest, void** pSrc, UInt32 nElements)
   {
      var nBytes = nElements * 4u;
      var err = memcpy_s(pDest, nBytes, pSrc, nBytes);
      switch (err)
      {
         case 0:
         case 80:
            return;
         case 12:
            AtlThrow(-2147024882);
            break;
         case 22:
         case 34:
            AtlThrow(-2147024809);
            break;
         default:
            AtlThrow(-2147467259);
            break;
      }
   }

   /// <summary>
   /// Works like audg but uses eight bytes per INSTRUCTION, so 5 elements give 40 bytes for both
   /// the capacity and the length.
   /// </summary>
   internal static unsafe void audh(INSTRUCTION* pDest, INSTRUCTION* pSrc, UInt32 nElements)
   {
      var nBytes = nElements * 8u;
      var err = memcpy_s(pDest, nBytes, pSrc, nBytes);
      switch (err)
      {
         case 0:
         case 80:
            return;
         case 12:
            AtlThrow(-2147024882);
            break;
         case 22:
         case 34:
            AtlThrow(-2147024809);
            break;
         default:
            AtlThrow(-2147467259);
            break;
      }
   }

   /// <summary>
   /// Passes an explicit destination capacity and copy count straight through, unlike audg and
   /// audh, which derive both from one element count.
   /// </summary>
   internal static unsafe void audv(void* _S1, UInt32 _S1max, void* _S2, UInt32 _N)
   {
      var err = memcpy_s(_S1, _S1max, _S2, _N);
      switch (err)
      {
         case 0:
         case 80:
            return;
         case 12:
            AtlThrow(-2147024882);
            break;
         case 22:
         case 34:
            AtlThrow(-2147024809);
            break;
         default:
            AtlThrow(-2147467259);
            break;
      }
   }

   /// <summary>
   /// Uses the same error mapping as audv, but the work is done by memmove_s instead of memcpy_s.
   /// </summary>
   internal static unsafe void aueb(void* _S1, UInt32 _S1max, void* _S2, UInt32 _N)
   {
      var err = memmove_s(_S1, _S1max, _S2, _N);
      switch (err)
      {
         case 0:
         case 80:
            return;
         case 12:
            AtlThrow(-2147024882);
            break;
         case 22:
         case 34:
            AtlThrow(-2147024809);
            break;
         default:
            AtlThrow(-2147467259);
            break;
      }
   }

   /// <summary>
   /// Maps an error code the caller already has. Codes 0, 80, 12, 22 and 34 are returned unchanged,
   /// with AtlThrow called first for the last three. Any other code is passed to AtlThrow, and the method
   /// then returns 0 instead of that code.
   /// </summary>
   internal static int aueh(int nError)
   {
      switch (nError)
      {
         case 0:
         case 80:
            break;
         case 12:
            AtlThrow(-2147024882);
            break;
         case 22:
         case 34:
            AtlThrow(-2147024809);
            break;
         default:
            AtlThrow(-2147467259);
            return 0;
      }

      return nError;
   }

   /// <summary>
   /// Lowercases a null-terminated string in place through _strlwr_s, which checks that the string
   /// fits within _SizeInChars characters.
   /// </summary>
   internal static unsafe void auei(sbyte* _Str, UInt32 _SizeInChars)
   {
      var err = _strlwr_s(_Str, _SizeInChars);
      switch (err)
      {
         case 0:
         case 80:
            return;
         case 12:
            AtlThrow(-2147024882);
            break;
         case 22:
         case 34:
            AtlThrow(-2147024809);
            break;
         default:
            AtlThrow(-2147467259);
            break;
      }
   }

   /// <summary>
   /// Sets flags on each sub-object returned by the cpb getters of opt. av1, av2, av3 and av5 skip
   /// the cpbs call that the other sub-objects receive.
   /// </summary>
   internal static unsafe void aukf(accessoptionsmap* opt)
   {
      var auz = cpbt(opt);
      cpbu(auz, 1);
      cpbs(auz, 1);
      cpbr(auz, 1);
      cpbq(auz, 1);
      var av0 = cpbp(opt);
      cpbu(av0, 1);
      cpbs(av0, 1);
      cpbr(av0, 1);
      cpbq(av0, 1);
      var av1 = cpbo(opt);
      cpbu(av1, 1);
      cpbr(av1, 1);
      cpbq(av1, 1);
      var av2 = cpbn(opt);
      cpbu(av2, 1);
      cpbr(av2, 1);
      cpbq(av2, 1);
      var av3 = cpbm(opt);
      cpbu(av3, 1);
      cpbr(av3, 1);
      cpbq(av3, 1);
      var av4 = cpbl(opt);
      cpbu(av4, 1);
      cpbs(av4, 1);
      cpbr(av4, 1);
      cpbq(av4, 1);
      var av5 = cpbk(opt);
      cpbu(av5, 1);
      cpbr(av5, 1);
      cpbq(av5, 1);
      // av6 is the address one byte past what cpbj returns, read as GraphSettings; cpbi afterwards
      // writes 0 through the unadjusted cpbj pointer.
      var av6 = ((GraphSettings*)(((IntPtr)(cpbj(opt)) + 1)));
      cpbu(av6, 1);
      cpbs(av6, 1);
      cpbr(av6, 1);
      cpbq(av6, 1);
      cpbi(cpbj(opt), 0);
      // This sub-object gets only cpbq, and the last two calls set flags on opt itself.
      var av7 = cpbh(opt);
      cpbq(av7, 1);
      cpbg(opt, 1);
      cpbf(opt, 1);
   }

   [return: MarshalAs(UnmanagedType.U1)]
   internal static unsafe bool aulf(CBAccess* a, nsAccessRightModule.AccessRightModule module, UInt32 option)
   {
      switch (module)
      {
         case nsAccessRightModule.AccessRightModule.arPurchases:
            return aulp(a, option);
         case nsAccessRightModule.AccessRightModule.arItemPricingDiscounts:
            return aull(a, option);
         case nsAccessRightModule.AccessRightModule.arItemCostings:
            return aulh(a, option);
         case nsAccessRightModule.AccessRightModule.arCustomerItemDetails:
            return aulm(a, option);
         case nsAccessRightModule.AccessRightModule.arStockJournals:
            return aulr(a, option);
         case nsAccessRightModule.AccessRightModule.arSales:
            return aulg(a, option);
         case nsAccessRightModule.AccessRightModule.arCustomerCenter:
            return auli(a, option);
         case nsAccessRightModule.AccessRightModule.arStockAdjustments:
            return aulq(a, option);
         case nsAccessRightModule.AccessRightModule.arAdministration:
            return aulo(a, option);
         case nsAccessRightModule.AccessRightModule.arSupplierCenter:
            return aulj(a, option);
         case nsAccessRightModule.AccessRightModule.arProjectSummaries:
            return aulk(a, option);
         case nsAccessRightModule.AccessRightModule.arSupplierItemDetails:
            return auln(a, option);
      }

      return true;
   }

   [return: MarshalAs(UnmanagedType.U1)]
   internal static unsafe bool aumb(CBAccess* a, std.abv* hash)
   {
      var first = (*(sbyte*)(((IntPtr)(dahz((std.aco*)hash)) + 3)));
      if (coze(GetAccessOptionsMap((CDPersistentAccess*)a)) == first)
      {
         var second = (*(sbyte*)(((IntPtr)(dahz((std.aco*)hash)) + 8)));
         if (cozd(GetAccessOptionsMap((CDPersistentAccess*)a)) == second)
         {
            var third = (*(sbyte*)(((IntPtr)(dahz((std.aco*)hash)) + 11)));
            if (cozc(GetAccessOptionsMap((CDPersistentAccess*)a)) == third)
            {
               var fourth = (*(sbyte*)(((IntPtr)(dahz((std.aco*)hash)) + 21)));
               if (cozb(GetAccessOptionsMap((CDPersistentAccess*)a)) == fourth)
               {
                  var fifth = (*(sbyte*)(((IntPtr)(dahz((std.aco*)hash)) + 27)));
                  if (coza(GetAccessOptionsMap((CDPersistentAccess*)a)) == fifth)
                  {
                     return true;
                  }
               }
            }
         }
      }

      return false;
   }

   [return: MarshalAs(UnmanagedType.U1)]
   internal static bool aumz(int iType)
   {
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
            return true;
         default:
            return false;
      }
   }
}
