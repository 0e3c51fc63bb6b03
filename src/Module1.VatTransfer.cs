/*
 * Loads, tests and adjusts VAT amounts held in native structures, reaching fields by fixed byte
 * offsets. LoadVatTransferAmounts writes three doubles at offsets 32, 40 and 48 of a CVatTransfer,
 * taken from an archived return or from the ledger record. IsVatTransferRequired later reads those
 * same doubles, together with the data context at offset 60, the ledger record at 68 and the VAT
 * return at 72, so its answer reflects whatever was last stored. AdjustVatableRevaluation moves a
 * revaluation amount between a tax total and a net total, and AssignNetworkSetup copies one
 * CBNetworkSetup into another. Any amount within 5e-09 of zero counts as zero.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	internal unsafe static CDObject* AssignObject(CDObject* target, CDObject* source)
	{
		// Each object keeps its own vtable pointer at 0; the base members after it are copied.
		Buffer.MemoryCopy((byte*)source + 4, (byte*)target + 4, 24, 24);
		return target;
	}

	internal unsafe static COMPANYDATAMODE GetCompanyDataMode(DDataContext* dataContext) => dataContext->companyDataMode;

	internal unsafe static CBVATLedgerRecord* GetVatLedgerRecord(jey* ledgerRecord) => (CBVATLedgerRecord*)NativeHandles.Pointer(ledgerRecord->handle);

	/// <summary>
	/// The answer decides between three amounts and two: it gates the offset 48 check in
	/// IsVatTransferRequired and picks the ledger getters in LoadVatTransferAmounts.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsExtendedVatMode(DDataContext* dataContext) => dataContext->extendedVatMode != 0;

	internal unsafe static CSGString* AssignString(CSGString* target, CSGString* source) => AssignString(target, GetText(source));

	internal unsafe static CSGString* AssignString(CSGString* target, sbyte* source)
	{
		target->text = NativeHandles.AddText(MemoryMarshal.CreateReadOnlySpanFromNullTerminated((byte*)source));
		return target;
	}

	internal unsafe static CSGString* AssignString(CSGString* target, char* source)
	{
		target->text = NativeHandles.AddText(System.Text.Encoding.Latin1.GetBytes(new string(source)));
		return target;
	}

	internal unsafe static CBVATReturnArchive* GetVatReturnArchive(jev* returnArchive) => (CBVATReturnArchive*)NativeHandles.Pointer(returnArchive->handle);

	/// <summary>
	/// IsVatTransferRequired tests this amount against the 5e-09 tolerance when the record is only
	/// partly transferred.
	/// </summary>
	internal unsafe static double GetLedgerRecordAmount(CDPersistentVATLedgerRecord* record) => record->amount;

	internal unsafe static CBVATReturn* GetVatReturn(iwm* vatReturn) => (CBVATReturn*)NativeHandles.Pointer(vatReturn->handle);

	/// <summary>
	/// Guards the archive reads in LoadVatTransferAmounts; if this is false, the amounts come from
	/// the ledger record even when it is fully transferred.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasVatReturnArchive(jev* returnArchive) => returnArchive->handle != 0;

	internal unsafe static double GetLedgerStandardSecondAmount(CDPersistentVATLedgerRecord* record) => record->standardSecondAmount;

	internal unsafe static double GetLedgerStandardFirstAmount(CDPersistentVATLedgerRecord* record) => record->standardFirstAmount;

	internal unsafe static double GetLedgerExtendedSecondAmount(CDPersistentVATLedgerRecord* record) => record->extendedSecondAmount;

	internal unsafe static double GetLedgerExtendedFirstAmount(CDPersistentVATLedgerRecord* record) => record->extendedFirstAmount;

	internal unsafe static double GetLedgerExtendedThirdAmount(CDPersistentVATLedgerRecord* record) => record->extendedThirdAmount;

	internal unsafe static double GetArchiveSecondAmount(CDPersistentVATReturnArchive* archive) => archive->secondAmount;

	internal unsafe static double GetArchiveFirstAmount(CDPersistentVATReturnArchive* archive) => archive->firstAmount;

	internal unsafe static double GetArchiveThirdAmount(CDPersistentVATReturnArchive* archive) => archive->thirdAmount;

	/// <summary>
	/// The status drives both methods below: PART can make a transfer required, and ALL sends
	/// loading to the archived return.
	/// </summary>
	internal unsafe static eVatTransferedStatus.eVatTransferedStatus GetTransferedStatus(CDPersistentVATLedgerRecord* record) => record->transferedStatus;

	/// <summary>
	/// Returns 1 when a transfer is required and 0 otherwise, using only the amounts already stored
	/// in the structure.
	/// </summary>
	internal unsafe static int IsVatTransferRequired(SBD.Line50.Financials.CVatTransfer* transfer)
	{
		double firstAmount = *(double*)((byte*)transfer + 32);
		double secondAmount = *(double*)((byte*)transfer + 40);
		DDataContext* dataContext = (DDataContext*)((byte*)transfer + 60);
		// A transfer is ruled out early only when the amounts at 32 and 40 agree within tolerance
		// and every checked amount is zero; for example 10 and 10 pass on, 0 and 0 in standard
		// mode return 0, and 10 and 4 skip this test.
		if (!(Math.Abs(firstAmount - secondAmount) > 5e-09))
		{
			bool hasFirstAmount = Math.Abs(firstAmount) > 5e-09;
			bool hasSecondAmount = Math.Abs(secondAmount) > 5e-09;
			// Because of the short-circuit, offset 48 is read only in extended mode, so a leftover
			// value there is ignored in standard mode.
			bool hasThirdAmount = IsExtendedVatMode(dataContext) && Math.Abs(*(double*)((byte*)transfer + 48)) > 5e-09;
			if (!hasFirstAmount && !hasSecondAmount && !hasThirdAmount)
			{
				return 0;
			}
		}
		// Past the zero test, the answer is still 0 unless the company mode is not
		// MTD_PTY_COMPANYMODE, chwb on the VAT return is above zero, and the ledger record is only
		// partly transferred.
		if (GetCompanyDataMode(dataContext) != COMPANYDATAMODE.MTD_PTY_COMPANYMODE && chwb(GetVatReturn((iwm*)((byte*)transfer + 72))) > 0)
		{
			jey* ledgerRecord = (jey*)((byte*)transfer + 68);
			if (GetTransferedStatus((CDPersistentVATLedgerRecord*)GetVatLedgerRecord(ledgerRecord)) == eVatTransferedStatus.eVatTransferedStatus.eVTS_TRANSFERED_PART)
			{
				// cnmz runs only when the ledger amount is within 5e-09 of zero, so a nonzero
				// amount returns 1 whatever cnmz would give.
				if (!(Math.Abs(GetLedgerRecordAmount((CDPersistentVATLedgerRecord*)GetVatLedgerRecord(ledgerRecord))) < 5e-09) || !cnmz(transfer))
				{
					return 1;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Fills offsets 48, 32 and 40 in that order from one of three sources and writes all three on
	/// every path, so no stale value survives.
	/// </summary>
	internal unsafe static void LoadVatTransferAmounts(SBD.Line50.Financials.CVatTransfer* transfer)
	{
		jey* ledgerRecord = (jey*)((byte*)transfer + 68);
		// A fully transferred record is read from its archived return, if one exists, because the
		// amounts were fixed when it was archived.
		if (GetTransferedStatus((CDPersistentVATLedgerRecord*)GetVatLedgerRecord(ledgerRecord)) == eVatTransferedStatus.eVatTransferedStatus.eVTS_TRANSFERED_ALL)
		{
			jev* returnArchive = (jev*)((byte*)transfer + 76);
			if (HasVatReturnArchive(returnArchive))
			{
				*(double*)((byte*)transfer + 48) = GetArchiveThirdAmount((CDPersistentVATReturnArchive*)GetVatReturnArchive(returnArchive));
				*(double*)((byte*)transfer + 32) = GetArchiveFirstAmount((CDPersistentVATReturnArchive*)GetVatReturnArchive(returnArchive));
				*(double*)((byte*)transfer + 40) = GetArchiveSecondAmount((CDPersistentVATReturnArchive*)GetVatReturnArchive(returnArchive));
				return;
			}
		}
		// In extended mode all three ledger amounts are loaded. In standard mode offset 48 is set
		// to 0.0 and only the first two come from the ledger.
		if (IsExtendedVatMode((DDataContext*)((byte*)transfer + 60)))
		{
			*(double*)((byte*)transfer + 48) = GetLedgerExtendedThirdAmount((CDPersistentVATLedgerRecord*)GetVatLedgerRecord(ledgerRecord));
			*(double*)((byte*)transfer + 32) = GetLedgerExtendedFirstAmount((CDPersistentVATLedgerRecord*)GetVatLedgerRecord(ledgerRecord));
			*(double*)((byte*)transfer + 40) = GetLedgerExtendedSecondAmount((CDPersistentVATLedgerRecord*)GetVatLedgerRecord(ledgerRecord));
			return;
		}
		*(double*)((byte*)transfer + 48) = 0.0;
		*(double*)((byte*)transfer + 32) = GetLedgerStandardFirstAmount((CDPersistentVATLedgerRecord*)GetVatLedgerRecord(ledgerRecord));
		*(double*)((byte*)transfer + 40) = GetLedgerStandardSecondAmount((CDPersistentVATLedgerRecord*)GetVatLedgerRecord(ledgerRecord));
	}

	/// <summary>
	/// Moves cnoa's revaluation value between *dfVatableRevaluationTax and
	/// *dfVatableRevaluationNet. Every path keeps their sum unchanged, and when the starting values
	/// are non-negative, neither ends below zero.
	/// </summary>
	internal unsafe static void AdjustVatableRevaluation(fju* pPaymentAllocation, [MarshalAs(UnmanagedType.U1)] bool bShortFall, aqe* pInvoice, aqe* pCredit, double* dfVatableRevaluationTax, double* dfVatableRevaluationNet, double dfNetValueDiscount)
	{
		// Both totals are read only after cnoa returns, so the split uses whatever values they
		// hold at that point.
		double revaluationValue = cnoa(pPaymentAllocation, bShortFall, pInvoice, pCredit, dfVatableRevaluationTax, dfVatableRevaluationNet, dfNetValueDiscount);
		// A revaluation within 5e-09 of zero leaves both totals untouched.
		if (Math.Abs(revaluationValue) > 5e-09)
		{
			// On a shortfall, tax rises and net falls by the value. Otherwise tax falls and net
			// rises.
			if (bShortFall)
			{
				double vatableTax = *dfVatableRevaluationTax;
				double increasedTax = vatableTax + revaluationValue;
				// Example: tax 20, net 100, value -25 gives -5, so all 20 moves to net, making net
				// 120 and tax 0. With value 30 instead, tax becomes 50 and net 70.
				if (increasedTax < 0.0)
				{
					*dfVatableRevaluationNet = *dfVatableRevaluationNet + vatableTax;
					*dfVatableRevaluationTax = 0.0;
					return;
				}
				double vatableNet = *dfVatableRevaluationNet;
				// If net would go negative, all of net moves into tax instead, so the total stays
				// the same.
				if (vatableNet - revaluationValue < 0.0)
				{
					*dfVatableRevaluationTax = vatableNet + vatableTax;
					*dfVatableRevaluationNet = 0.0;
					return;
				}
				*dfVatableRevaluationTax = increasedTax;
				*dfVatableRevaluationNet = *dfVatableRevaluationNet - revaluationValue;
				return;
			}
			else
			{
				double vatableTax = *dfVatableRevaluationTax;
				double reducedTax = vatableTax - revaluationValue;
				// Example: tax 20, net 100, value 30 gives -10, so net becomes 120 and tax 0.
				if (reducedTax < 0.0)
				{
					*dfVatableRevaluationNet = *dfVatableRevaluationNet + vatableTax;
					*dfVatableRevaluationTax = 0.0;
					return;
				}
				double vatableNet = *dfVatableRevaluationNet;
				// Example: tax 20, net 100, value -110 leaves tax 130 but net -10, so tax becomes
				// 120 and net 0.
				if (vatableNet + revaluationValue < 0.0)
				{
					*dfVatableRevaluationTax = vatableNet + vatableTax;
					*dfVatableRevaluationNet = 0.0;
					return;
				}
				*dfVatableRevaluationTax = reducedTax;
				*dfVatableRevaluationNet = *dfVatableRevaluationNet + revaluationValue;
			}
		}
	}

	/// <summary>
	/// Copies source into target and returns target, so calls can be chained.
	/// </summary>
	internal unsafe static Sage.SBD.NetworkSetup.CBNetworkSetup* AssignNetworkSetup(Sage.SBD.NetworkSetup.CBNetworkSetup* target, Sage.SBD.NetworkSetup.CBNetworkSetup* source)
	{
		// The base CDObject part is assigned first by the native routine. The fields after it are
		// then copied by raw value from offsets 28 to 64.
		AssignObject((CDObject*)target, (CDObject*)source);
		*(int*)((byte*)target + 28) = *(int*)((byte*)source + 28);
		*(long*)((byte*)target + 32) = *(long*)((byte*)source + 32);
		*(long*)((byte*)target + 40) = *(long*)((byte*)source + 40);
		*(int*)((byte*)target + 48) = *(int*)((byte*)source + 48);
		*(int*)((byte*)target + 52) = *(int*)((byte*)source + 52);
		*(int*)((byte*)target + 56) = *(int*)((byte*)source + 56);
		*(int*)((byte*)target + 60) = *(int*)((byte*)source + 60);
		*(int*)((byte*)target + 64) = *(int*)((byte*)source + 64);
		// The string at offset 68 goes through AssignString rather than a raw copy of its bytes.
		AssignString((CSGString*)((byte*)target + 68), (CSGString*)((byte*)source + 68));
		return target;
	}
}
