/*
 * Static helpers that work on native business objects through raw pointers and short accessor
 * calls. Hash checks compare five signed bytes, read at offsets fixed per record type, with five
 * record accessors. Copy helpers copy objects field by field at fixed byte offsets and hand
 * strings and nested members to their own copy routines. Two heap routines sift a hole down an
 * array and then call a push-up routine. Other methods map chart categories to blocks of 80, price
 * by method, reset project and setup values, test transaction types against fixed sets, apply
 * payments, and cache outstanding amounts per split behind a computed flag.
 */
using System.Runtime.InteropServices;
using std;

internal partial class Module1
{
	/// <summary>
	/// Reads bytes 5, 9, 16, 24 and 31 of the buffer returned by dahz and compares each with cqrn,
	/// cqrm, cqrl, cqrk and cqrj in turn. The first mismatch returns false and later bytes are not
	/// read. Each byte is read as sbyte and widened to int, so 0xF0 compares as -16; the accessor
	/// must return that signed value to match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bekz(CBBank* self, abv* hash)
	{
		sbyte fifth;
		sbyte fourth;
		sbyte third;
		sbyte second;
		sbyte first = *(sbyte*)((byte*)dahz((aco*)hash) + 5);
		bool result;
		if (cqrn((CDPersistentBank*)self) != (int)first)
		{
			result = false;
		}
		else
		{
			second = *(sbyte*)((byte*)dahz((aco*)hash) + 9);
			if (cqrm((CDPersistentBank*)self) != (int)second)
			{
				result = false;
			}
			else
			{
				third = *(sbyte*)((byte*)dahz((aco*)hash) + 16);
				if (cqrl((CDPersistentBank*)self) != (int)third)
				{
					result = false;
				}
				else
				{
					fourth = *(sbyte*)((byte*)dahz((aco*)hash) + 24);
					if (cqrk((CDPersistentBank*)self) != (int)fourth)
					{
						result = false;
					}
					else
					{
						fifth = *(sbyte*)((byte*)dahz((aco*)hash) + 31);
						if (cqrj((CDPersistentBank*)self) != (int)fifth)
						{
							result = false;
						}
						else
						{
							result = true;
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Maps categories 1 to 10 to the first number of a block of 80: (n - 1) * 80, so category 4
	/// gives 240. Any other input, including 0 and negatives, falls through the switch and returns
	/// 0, the same as category 1.
	/// </summary>
	internal unsafe static uint bgrx(CBChart* self, int iCategoryNumber)
	{
		uint result = 0;
		switch (iCategoryNumber)
		{
		case 1:
			result = 0u;
			break;
		case 2:
			result = 80u;
			break;
		case 3:
			result = 160u;
			break;
		case 4:
			result = 240u;
			break;
		case 5:
			result = 320u;
			break;
		case 6:
			result = 400u;
			break;
		case 7:
			result = 480u;
			break;
		case 8:
			result = 560u;
			break;
		case 9:
			result = 640u;
			break;
		case 10:
			result = 720u;
			break;
		}
		return result;
	}

	/// <summary>
	/// Inverse of bgrx: subtracts 80 per step and returns the block index, which is iNumber / 80
	/// for 0 to 799. For example, 250 becomes 170, then 90, then 10, which gives 3. Negative input
	/// returns 0 at the first test. Input of 800 or more also returns 0, because the final step
	/// yields 9 only while the remainder is still below 80.
	/// </summary>
	internal unsafe static uint bgry(CBChart* self, int iNumber)
	{
		uint result;
		if (iNumber < 80)
		{
			result = 0u;
		}
		else
		{
			iNumber -= 80;
			if (iNumber < 80)
			{
				result = 1u;
			}
			else
			{
				iNumber -= 80;
				if (iNumber < 80)
				{
					result = 2u;
				}
				else
				{
					iNumber -= 80;
					if (iNumber < 80)
					{
						result = 3u;
					}
					else
					{
						iNumber -= 80;
						if (iNumber < 80)
						{
							result = 4u;
						}
						else
						{
							iNumber -= 80;
							if (iNumber < 80)
							{
								result = 5u;
							}
							else
							{
								iNumber -= 80;
								if (iNumber < 80)
								{
									result = 6u;
								}
								else
								{
									iNumber -= 80;
									if (iNumber < 80)
									{
										result = 7u;
									}
									else
									{
										iNumber -= 80;
										if (iNumber < 80)
										{
											result = 8u;
										}
										else
										{
											result = (uint)((iNumber - 80 < 80) ? 9 : 0);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Copies a datafilemap member by member and returns self, so it can be used like an assignment
	/// operator. Plain ints and the single byte at offset 8 are copied directly. The gaps between
	/// offsets are never written.
	/// </summary>
	internal unsafe static datafilemap* bhqa(datafilemap* self, datafilemap* source)
	{
		*(int*)self = *(int*)source;
		*(int*)((byte*)self + 4) = *(int*)((byte*)source + 4);
		*(sbyte*)((byte*)self + 8) = *(sbyte*)((byte*)source + 8);
		*(int*)((byte*)self + 12) = *(int*)((byte*)source + 12);
		*(int*)((byte*)self + 16) = *(int*)((byte*)source + 16);
		*(int*)((byte*)self + 20) = *(int*)((byte*)source + 20);
		*(int*)((byte*)self + 24) = *(int*)((byte*)source + 24);
		*(int*)((byte*)self + 28) = *(int*)((byte*)source + 28);
		// The string at offset 32 goes through AssignString rather than a raw copy, so the string's own
		// copy rules apply.
		AssignString((CSGString*)((byte*)self + 32), (CSGString*)((byte*)source + 32));
		*(int*)((byte*)self + 36) = *(int*)((byte*)source + 36);
		*(int*)((byte*)self + 40) = *(int*)((byte*)source + 40);
		*(int*)((byte*)self + 44) = *(int*)((byte*)source + 44);
		*(int*)((byte*)self + 48) = *(int*)((byte*)source + 48);
		*(int*)((byte*)self + 52) = *(int*)((byte*)source + 52);
		*(int*)((byte*)self + 56) = *(int*)((byte*)source + 56);
		*(int*)((byte*)self + 60) = *(int*)((byte*)source + 60);
		*(int*)((byte*)self + 64) = *(int*)((byte*)source + 64);
		// Offset 68 is copied by bhri and offset 76 by atwk. The next raw field is at 100, so the
		// member at 76 spans 24 bytes.
		bhri((btp*)((byte*)self + 68), (btp*)((byte*)source + 68));
		atwk((abv*)((byte*)self + 76), (abv*)((byte*)source + 76));
		*(int*)((byte*)self + 100) = *(int*)((byte*)source + 100);
		return self;
	}

	/// <summary>
	/// Sifts a hole at _Hole down a heap of _Bottom ushorts, then calls _Push_heap_by_index to place
	/// _Val; it also receives the starting index as the upper limit. While the hole is above lastParent, the
	/// larger of the two children moves up into it. The choice uses the built-in &lt; operator, and
	/// _Pred only reaches _Push_heap_by_index.
	/// </summary>
	internal unsafe static void bjec(ushort* _First, int _Hole, int _Bottom, ushort* _Val, fnh _Pred)
	{
		int top = _Hole;
		int child = _Hole;
		// lastParent is the last index whose right child exists. For _Bottom 6 it is 2, because
		// index 2 has children 5 and 6 and only 5 is in range.
		int lastParent = _Bottom - 1 >> 1;
		if (_Hole < lastParent)
		{
			do
			{
				// Tries the right child first and falls back to the left one when the right is
				// smaller. On ties the right child moves up.
				child = child * 2 + 2;
				if (_First[child] < _First[child - 1])
				{
					child--;
				}
				_First[_Hole] = _First[child];
				_Hole = child;
			}
			while (child < lastParent);
		}
		// An even _Bottom leaves one parent with only a left child. For _Bottom 2 and _Hole 0,
		// lastParent is 0, the loop is skipped, element 1 moves to index 0, and the hole ends at
		// 1.
		if (child == lastParent && _Bottom % 2 == 0)
		{
			_First[_Hole] = _First[_Bottom - 1];
			_Hole = _Bottom - 1;
		}
		_Push_heap_by_index(_First, _Hole, top, _Val, _Pred);
	}

	/// <summary>
	/// Copies a CBSalesListCollection field by field and returns self. AssignObject copies the CDObject
	/// base first. The strings at offsets 28, 32, 60, 72, 84, 88 and 100 go through AssignString, and the
	/// doubles, ints and single bytes are copied raw.
	/// </summary>
	internal unsafe static CBSalesListCollection* bmmu(CBSalesListCollection* self, CBSalesListCollection* source)
	{
		AssignObject((CDObject*)self, (CDObject*)source);
		AssignString((CSGString*)((byte*)self + 28), (CSGString*)((byte*)source + 28));
		AssignString((CSGString*)((byte*)self + 32), (CSGString*)((byte*)source + 32));
		*(double*)((byte*)self + 40) = *(double*)((byte*)source + 40);
		*(double*)((byte*)self + 48) = *(double*)((byte*)source + 48);
		*(int*)((byte*)self + 56) = *(int*)((byte*)source + 56);
		AssignString((CSGString*)((byte*)self + 60), (CSGString*)((byte*)source + 60));
		*(int*)((byte*)self + 64) = *(int*)((byte*)source + 64);
		*((byte*)self + 68) = *((byte*)source + 68);
		AssignString((CSGString*)((byte*)self + 72), (CSGString*)((byte*)source + 72));
		*(int*)((byte*)self + 76) = *(int*)((byte*)source + 76);
		*(int*)((byte*)self + 80) = *(int*)((byte*)source + 80);
		AssignString((CSGString*)((byte*)self + 84), (CSGString*)((byte*)source + 84));
		AssignString((CSGString*)((byte*)self + 88), (CSGString*)((byte*)source + 88));
		*(int*)((byte*)self + 92) = *(int*)((byte*)source + 92);
		*((byte*)self + 96) = *((byte*)source + 96);
		AssignString((CSGString*)((byte*)self + 100), (CSGString*)((byte*)source + 100));
		*(int*)((byte*)self + 104) = *(int*)((byte*)source + 104);
		*(int*)((byte*)self + 108) = *(int*)((byte*)source + 108);
		return self;
	}

	/// <summary>
	/// Same sift-down as bjec, but on a uint array, with the final placement done by _Push_heap_by_index.
	/// </summary>
	internal unsafe static void brry(uint* _First, int _Hole, int _Bottom, uint* _Val, fnh _Pred)
	{
		int top = _Hole;
		int child = _Hole;
		int lastParent = _Bottom - 1 >> 1;
		if (_Hole < lastParent)
		{
			do
			{
				child = child * 2 + 2;
				if (_First[child] < _First[child - 1])
				{
					child--;
				}
				_First[_Hole] = _First[child];
				_Hole = child;
			}
			while (child < lastParent);
		}
		if (child == lastParent && _Bottom % 2 == 0)
		{
			_First[_Hole] = _First[_Bottom - 1];
			_Hole = _Bottom - 1;
		}
		_Push_heap_by_index(_First, _Hole, top, _Val, _Pred);
	}

	/// <summary>
	/// Nominal-record version of the hash check. It reads bytes 2, 4, 13, 19 and 30 and compares
	/// them with ctqk, ctqj, ctqi, ctqh and ctqg, in that order. It stops at the first mismatch,
	/// and the bytes are compared as signed values.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bryl(CBNom* self, abv* hash)
	{
		sbyte fifth;
		sbyte fourth;
		sbyte third;
		sbyte second;
		sbyte first = *(sbyte*)((byte*)dahz((aco*)hash) + 2);
		bool result;
		if (ctqk((CDPersistentNom*)self) != (int)first)
		{
			result = false;
		}
		else
		{
			second = *(sbyte*)((byte*)dahz((aco*)hash) + 4);
			if (ctqj((CDPersistentNom*)self) != (int)second)
			{
				result = false;
			}
			else
			{
				third = *(sbyte*)((byte*)dahz((aco*)hash) + 13);
				if (ctqi((CDPersistentNom*)self) != (int)third)
				{
					result = false;
				}
				else
				{
					fourth = *(sbyte*)((byte*)dahz((aco*)hash) + 19);
					if (ctqh((CDPersistentNom*)self) != (int)fourth)
					{
						result = false;
					}
					else
					{
						fifth = *(sbyte*)((byte*)dahz((aco*)hash) + 30);
						if (ctqg((CDPersistentNom*)self) != (int)fifth)
						{
							result = false;
						}
						else
						{
							result = true;
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Chooses a price by the method code from GetPricingMethod; GetPriceValue supplies the record's value. Codes 0 and
	/// unknown codes return that value. Code 1 returns dfSales. Code 2 takes a percent off sales,
	/// so value 10 and sales 50 give 45. Code 3 takes an amount off sales, clamped so value 8 and
	/// sales 5 give 0. Code 4 adds a percent to cost, so value 25 and cost 20 give 25. Code 5 adds
	/// an amount to cost. Code 6 adds a percent to sales.
	/// </summary>
	internal unsafe static double btee(CBPrice* self, double dfCost, double dfSales, int iUnitDP)
	{
		eSLPRCM eslprcm = GetPricingMethod((CDPersistentPrice*)self);
		double result;
		switch ((int)eslprcm)
		{
		case 0:
			result = GetPriceValue((CDPersistentPrice*)self);
			break;
		case 1:
			result = dfSales;
			break;
		case 2:
			result = (1.0 - GetPriceValue((CDPersistentPrice*)self) / 100.0) * dfSales;
			break;
		case 3:
		{
			double reduced = dfSales - GetPriceValue((CDPersistentPrice*)self);
			if (reduced < 0.0)
			{
				reduced = 0.0;
			}
			result = reduced;
			break;
		}
		case 4:
			result = (GetPriceValue((CDPersistentPrice*)self) / 100.0 + 1.0) * dfCost;
			break;
		case 5:
			result = GetPriceValue((CDPersistentPrice*)self) + dfCost;
			break;
		case 6:
			result = (GetPriceValue((CDPersistentPrice*)self) / 100.0 + 1.0) * dfSales;
			break;
		default:
			result = GetPriceValue((CDPersistentPrice*)self);
			break;
		}
		return result;
	}

	/// <summary>
	/// Copies CBProjectTotals and returns self. AssignRefCountObject copies the CRefCountObject base, cufp copies
	/// the member at 16, and twelve doubles from 24 to 112 are copied raw.
	/// </summary>
	internal unsafe static CBProjectTotals* buqs(CBProjectTotals* self, CBProjectTotals* source)
	{
		AssignRefCountObject((CRefCountObject*)self, (CRefCountObject*)source);
		cufp((hej*)((byte*)self + 16), (hej*)((byte*)source + 16));
		*(double*)((byte*)self + 24) = *(double*)((byte*)source + 24);
		*(double*)((byte*)self + 32) = *(double*)((byte*)source + 32);
		*(double*)((byte*)self + 40) = *(double*)((byte*)source + 40);
		*(double*)((byte*)self + 48) = *(double*)((byte*)source + 48);
		*(double*)((byte*)self + 56) = *(double*)((byte*)source + 56);
		*(double*)((byte*)self + 64) = *(double*)((byte*)source + 64);
		*(double*)((byte*)self + 72) = *(double*)((byte*)source + 72);
		*(double*)((byte*)self + 80) = *(double*)((byte*)source + 80);
		*(double*)((byte*)self + 88) = *(double*)((byte*)source + 88);
		*(double*)((byte*)self + 96) = *(double*)((byte*)source + 96);
		*(double*)((byte*)self + 104) = *(double*)((byte*)source + 104);
		*(double*)((byte*)self + 112) = *(double*)((byte*)source + 112);
		return self;
	}

	/// <summary>
	/// Resets a project record by passing zero to two integer setters and to seven double setters.
	/// cuda instead receives whatever cucz returns at that point, after the earlier setters have
	/// run, so moving it would change the value it gets.
	/// </summary>
	internal unsafe static void buru(CBProjectRecord* self)
	{
		cuhh((CDPersistentProjectRecord*)self, 0);
		cucy((CDPersistentProjectRecord*)self, 0);
		cuhg((CDPersistentProjectRecord*)self, 0.0);
		cuhf((CDPersistentProjectRecord*)self, 0.0);
		cuhe((CDPersistentProjectRecord*)self, 0.0);
		cuhd((CDPersistentProjectRecord*)self, 0.0);
		cudc((CDPersistentProjectRecord*)self, 0.0);
		cuda((CDPersistentProjectRecord*)self, cucz((CDPersistentProjectRecord*)self));
		cudd((CDPersistentProjectRecord*)self, 0.0);
		cugy((CDPersistentProjectRecord*)self, 0.0);
	}

	/// <summary>
	/// Fills a file_status from a Windows error code and stats. On success, attribute bit 0 selects
	/// permissions 365 (octal 555) rather than 511 (octal 777). When bit 10 is set, two specific
	/// reparse tags choose type 4 or 10 and return early. Otherwise bit 4 chooses type 3 over 2.
	/// </summary>
	internal unsafe static void bxrr(std.filesystem.file_status* self, __std_win_error _Error, __std_fs_stats* _Stats)
	{
		if ((uint)_Error == 0u)
		{
			uint attributes = *(uint*)((byte*)_Stats + 16);
			if ((attributes & 1u) != 0)
			{
				*(int*)((byte*)self + 4) = 365;
			}
			else
			{
				*(int*)((byte*)self + 4) = 511;
			}
			if ((attributes >> 10 & 1u) != 0)
			{
				uint reparseTag = *(uint*)((byte*)_Stats + 20);
				if (reparseTag == 2684354572U)
				{
					*(int*)self = 4;
					return;
				}
				if (reparseTag == 2684354563U)
				{
					*(int*)self = 10;
					return;
				}
			}
			*(int*)self = ((attributes >> 4 & 1u) == 0) ? 2 : 3;
			return;
		}
		*(int*)((byte*)self + 4) = 65535;
		uint error = (uint)_Error;
		int fileType;
		if (error == 2U || error == 3U || error == 53U || error == 64U || error == 123U || error == 267U)
		{
			fileType = 1;
		}
		else
		{
			fileType = 0;
		}
		*(int*)self = fileType;
	}

	/// <summary>
	/// Copies a HostedNCACompanyCreationInfo and returns self. AssignRefCountObject copies the base and bywh copies
	/// the member at 20. Four 24-byte members at offsets 32, 56, 80 and 104 go through atwk, and
	/// two single bytes at 16 and 128 are copied raw.
	/// </summary>
	internal unsafe static HostedNCACompanyCreationInfo* byvp(HostedNCACompanyCreationInfo* self, HostedNCACompanyCreationInfo* source)
	{
		AssignRefCountObject((CRefCountObject*)self, (CRefCountObject*)source);
		*((byte*)self + 16) = *((byte*)source + 16);
		bywh((hxf*)((byte*)self + 20), (hxf*)((byte*)source + 20));
		atwk((abv*)((byte*)self + 32), (abv*)((byte*)source + 32));
		atwk((abv*)((byte*)self + 56), (abv*)((byte*)source + 56));
		atwk((abv*)((byte*)self + 80), (abv*)((byte*)source + 80));
		atwk((abv*)((byte*)self + 104), (abv*)((byte*)source + 104));
		*((byte*)self + 128) = *((byte*)source + 128);
		return self;
	}

	/// <summary>
	/// Customer hash check. It reads bytes 7, 8, 12, 21 and 29 and compares them with the shared
	/// CDPersistentSalpurBase accessors cvel to cveh. The first mismatch ends the check.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cajc(CBCustomer* self, abv* hash)
	{
		sbyte fifth;
		sbyte fourth;
		sbyte third;
		sbyte second;
		sbyte first = *(sbyte*)((byte*)dahz((aco*)hash) + 7);
		bool result;
		if (cvel((CDPersistentSalpurBase*)self) != (int)first)
		{
			result = false;
		}
		else
		{
			second = *(sbyte*)((byte*)dahz((aco*)hash) + 8);
			if (cvek((CDPersistentSalpurBase*)self) != (int)second)
			{
				result = false;
			}
			else
			{
				third = *(sbyte*)((byte*)dahz((aco*)hash) + 12);
				if (cvej((CDPersistentSalpurBase*)self) != (int)third)
				{
					result = false;
				}
				else
				{
					fourth = *(sbyte*)((byte*)dahz((aco*)hash) + 21);
					if (cvei((CDPersistentSalpurBase*)self) != (int)fourth)
					{
						result = false;
					}
					else
					{
						fifth = *(sbyte*)((byte*)dahz((aco*)hash) + 29);
						if (cveh((CDPersistentSalpurBase*)self) != (int)fifth)
						{
							result = false;
						}
						else
						{
							result = true;
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Supplier hash check. It uses the same five accessors as cajc but reads bytes 5, 11, 19, 27
	/// and 28, so one record passes only the check whose offsets match its stored bytes.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool calx(CBSupplier* self, abv* hash)
	{
		sbyte fifth;
		sbyte fourth;
		sbyte third;
		sbyte second;
		sbyte first = *(sbyte*)((byte*)dahz((aco*)hash) + 5);
		bool result;
		if (cvel((CDPersistentSalpurBase*)self) != (int)first)
		{
			result = false;
		}
		else
		{
			second = *(sbyte*)((byte*)dahz((aco*)hash) + 11);
			if (cvek((CDPersistentSalpurBase*)self) != (int)second)
			{
				result = false;
			}
			else
			{
				third = *(sbyte*)((byte*)dahz((aco*)hash) + 19);
				if (cvej((CDPersistentSalpurBase*)self) != (int)third)
				{
					result = false;
				}
				else
				{
					fourth = *(sbyte*)((byte*)dahz((aco*)hash) + 27);
					if (cvei((CDPersistentSalpurBase*)self) != (int)fourth)
					{
						result = false;
					}
					else
					{
						fifth = *(sbyte*)((byte*)dahz((aco*)hash) + 28);
						if (cveh((CDPersistentSalpurBase*)self) != (int)fifth)
						{
							result = false;
						}
						else
						{
							result = true;
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Sets fifteen values on the sub-object returned by GetSetupOptions. GetSetupOptions is called again before each
	/// setter. Most values become 1; cvwc and cvvw become 0 and cvvx becomes 2. The method always
	/// returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cbgh(CBSetup* self)
	{
		cvwl(GetSetupOptions((CDPersistentSetup*)self), 1);
		cvwj(GetSetupOptions((CDPersistentSetup*)self), 1);
		cvwi(GetSetupOptions((CDPersistentSetup*)self), 1);
		cvwh(GetSetupOptions((CDPersistentSetup*)self), 1);
		cvwg(GetSetupOptions((CDPersistentSetup*)self), 1);
		cvwf(GetSetupOptions((CDPersistentSetup*)self), 1);
		cvwe(GetSetupOptions((CDPersistentSetup*)self), 1);
		cvwd(GetSetupOptions((CDPersistentSetup*)self), 1);
		cvwc(GetSetupOptions((CDPersistentSetup*)self), 0);
		cvwb(GetSetupOptions((CDPersistentSetup*)self), 1);
		cvwa(GetSetupOptions((CDPersistentSetup*)self), 1);
		cvvz(GetSetupOptions((CDPersistentSetup*)self), 1);
		cvvy(GetSetupOptions((CDPersistentSetup*)self), 1);
		cvvx(GetSetupOptions((CDPersistentSetup*)self), 2);
		cvvw(GetSetupOptions((CDPersistentSetup*)self), 0);
		return true;
	}

	/// <summary>
	/// Sets four of the setup's dates to setupDate and clears two others to 0. It then sets
	/// the settlements-created date. A stored non-zero value is kept. A zero value counts as unset and is
	/// replaced by setupDate when the override flag is true, or by setupDate + 1.0 otherwise;
	/// setupDate 45000 with no override gives 45001.
	/// </summary>
	internal unsafe static void cbhp(CBSetup* self, double setupDate, [MarshalAs(UnmanagedType.U1)] bool overrideSettlementsCreatedDate)
	{
		cvqq(GetSetupDates((CDPersistentSetup*)self), setupDate);
		cvqp(GetSetupDates((CDPersistentSetup*)self), setupDate);
		cvqo(GetSetupDates((CDPersistentSetup*)self), setupDate);
		cvqn(GetSetupDates((CDPersistentSetup*)self), setupDate);
		cvqm(GetSetupDates((CDPersistentSetup*)self), 0.0);
		cvql(GetSetupDates((CDPersistentSetup*)self), 0.0);
		// This read happens after cvqm and cvql have written zeros, so any link between those
		// setters and GetSettlementsCreatedDate affects what counts as already set.
		double settlementsDate = GetSettlementsCreatedDate(GetSetupDates((CDPersistentSetup*)self));
		double dValue;
		if (overrideSettlementsCreatedDate)
		{
			if (0.0 != settlementsDate)
			{
				dValue = settlementsDate;
			}
			else
			{
				dValue = setupDate;
			}
		}
		else if (0.0 != settlementsDate)
		{
			dValue = settlementsDate;
		}
		else
		{
			dValue = setupDate + 1.0;
		}
		SetSettlementsCreatedDate(GetSetupDates((CDPersistentSetup*)self), dValue);
	}

	/// <summary>
	/// Stock hash check. It reads bytes 1, 10, 14, 26 and 30 and compares them with cwet, cweq's
	/// four neighbours cwes and cwer, then cweq and cwep. The check stops at the first mismatch.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cclp(CBStock* self, abv* hash)
	{
		sbyte fifth;
		sbyte fourth;
		sbyte third;
		sbyte second;
		sbyte first = *(sbyte*)((byte*)dahz((aco*)hash) + 1);
		bool result;
		if (cwet((CDPersistentStock*)self) != (int)first)
		{
			result = false;
		}
		else
		{
			second = *(sbyte*)((byte*)dahz((aco*)hash) + 10);
			if (cwes((CDPersistentStock*)self) != (int)second)
			{
				result = false;
			}
			else
			{
				third = *(sbyte*)((byte*)dahz((aco*)hash) + 14);
				if (cwer((CDPersistentStock*)self) != (int)third)
				{
					result = false;
				}
				else
				{
					fourth = *(sbyte*)((byte*)dahz((aco*)hash) + 26);
					if (cweq((CDPersistentStock*)self) != (int)fourth)
					{
						result = false;
					}
					else
					{
						fifth = *(sbyte*)((byte*)dahz((aco*)hash) + 30);
						if (cwep((CDPersistentStock*)self) != (int)fifth)
						{
							result = false;
						}
						else
						{
							result = true;
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// True for type codes 3, 4, 8, 9, 11 to 14, 17, 18, 24 and 25. It differs from cdpb and cdpf
	/// only in leaving out 15 and 16.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cdia(CBTranhead* self)
	{
		bool result = false;
		eTransaction.eTransaction transactionType = GetTransactionType((CDPersistentTranhead*)self);
		switch ((int)transactionType)
		{
		case 3:
		case 4:
		case 8:
		case 9:
		case 11:
		case 12:
		case 13:
		case 14:
		case 17:
		case 18:
		case 24:
		case 25:
			result = true;
			break;
		}
		return result;
	}

	/// <summary>
	/// True for type codes 1 to 5, 12, 14, 18 and 24. Every other code, including unknown ones,
	/// gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cdic(CBTranhead* self)
	{
		eTransaction.eTransaction transactionType = GetTransactionType((CDPersistentTranhead*)self);
		switch ((int)transactionType)
		{
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 12:
		case 14:
		case 18:
		case 24:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// True for type codes 1 to 10, 24 and 25. This is the set in cdie plus codes 1 to 5 and 24.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cdid(CBTranhead* self)
	{
		bool result = false;
		eTransaction.eTransaction transactionType = GetTransactionType((CDPersistentTranhead*)self);
		switch ((int)transactionType)
		{
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
		case 24:
		case 25:
			result = true;
			break;
		}
		return result;
	}

	/// <summary>
	/// True only for type codes 6 to 10 and 25, which is a subset of cdid.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cdie(CBTranhead* self)
	{
		bool result = false;
		eTransaction.eTransaction transactionType = GetTransactionType((CDPersistentTranhead*)self);
		switch ((int)transactionType)
		{
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
		case 25:
			result = true;
			break;
		}
		return result;
	}

	/// <summary>
	/// Works in two stages. The type sets a flag: the listed codes give false; codes 2 and 7 give
	/// true only when cwpf and cpll are both zero; any other code, including unlisted ones, gives
	/// true. A true flag then also needs cwqu to be zero and cdni to return false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cdoy(CBTranhead* self)
	{
		eTransaction.eTransaction transactionType = GetTransactionType((CDPersistentTranhead*)self);
		bool flag;
		switch ((int)transactionType)
		{
		case 3:
		case 4:
		case 5:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
		case 24:
		case 25:
			flag = false;
			break;
		case 2:
		case 7:
			flag = cwpf((CDPersistentTranhead*)self) == 0 && cpll((CDPersistentTranhead*)self) == 0;
			break;
		default:
			flag = true;
			break;
		}
		bool result;
		if (!flag)
		{
			result = false;
		}
		else
		{
			result = cwqu((CDPersistentTranhead*)self) == 0 && !cdni(self);
		}
		return result;
	}

	/// <summary>
	/// True for type codes 3, 4, 8, 9, 11 to 18, 24 and 25. cdpf tests the identical set.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cdpb(CBTranhead* self)
	{
		bool result = false;
		eTransaction.eTransaction transactionType = GetTransactionType((CDPersistentTranhead*)self);
		switch ((int)transactionType)
		{
		case 3:
		case 4:
		case 8:
		case 9:
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
		case 24:
		case 25:
			result = true;
			break;
		}
		return result;
	}

	/// <summary>
	/// Same type set as cdpb, so the two always agree for the same header.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cdpf(CBTranhead* self)
	{
		bool result = false;
		eTransaction.eTransaction transactionType = GetTransactionType((CDPersistentTranhead*)self);
		switch ((int)transactionType)
		{
		case 3:
		case 4:
		case 8:
		case 9:
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
		case 24:
		case 25:
			result = true;
			break;
		}
		return result;
	}

	/// <summary>
	/// Applies a payment to header; self is not read. Types 3, 5, 8 and 10 first become 4, 2, 9 and
	/// 7, and other types keep their type. The amount from cvnb is then reduced by paid and rounded
	/// to 2 places. The amount from cplh is reduced by paid without rounding.
	/// </summary>
	internal unsafe static void cdqa(CBTranhead* self, CBTranhead* header, double paid)
	{
		eTransaction.eTransaction transactionType = GetTransactionType((CDPersistentTranhead*)header);
		switch ((int)transactionType)
		{
		case 3:
			SetTransactionType((CDPersistentTranhead*)header, (eTransaction.eTransaction)4);
			break;
		case 5:
			SetTransactionType((CDPersistentTranhead*)header, (eTransaction.eTransaction)2);
			break;
		case 8:
			SetTransactionType((CDPersistentTranhead*)header, (eTransaction.eTransaction)9);
			break;
		case 10:
			SetTransactionType((CDPersistentTranhead*)header, (eTransaction.eTransaction)7);
			break;
		}
		cwtf((CDPersistentTranhead*)header, Round(cvnb((CDPersistentTranhead*)header) - paid, 2));
		cwte((CDPersistentTranhead*)header, cplh((CDPersistentTranhead*)header) - paid);
		// The paid-in-full flag reads cplh after the cwte write. Any rounded difference below
		// 5e-09 sets 1, so a total of 100 against 100 gives 1, and an overpayment, which makes the
		// difference negative, also gives 1.
		double total = cplj((CDPersistentTranhead*)header) + cpli((CDPersistentTranhead*)header);
		int paidInFull;
		if (Round(total - cplh((CDPersistentTranhead*)header), 2) < 5e-09)
		{
			paidInFull = 1;
		}
		else
		{
			paidInFull = 0;
		}
		SetPaidInFull((CDPersistentTranhead*)header, paidInFull);
	}

	/// <summary>
	/// Split-level version of cdqa: the same type changes, the rounded reduction through cwsu and
	/// cqsp, the unrounded reduction through cwsr and cwml, and the paid-in-full test against cwst
	/// + cwss. A negative rounded difference also counts as paid.
	/// </summary>
	internal unsafe static void cdqb(CBTranhead* self, CBTransplit* split, double paid)
	{
		eTransaction.eTransaction transactionType = GetTransactionType((CDPersistentTransplit*)split);
		switch ((int)transactionType)
		{
		case 3:
			SetTransactionType((CDPersistentTransplit*)split, (eTransaction.eTransaction)4);
			break;
		case 5:
			SetTransactionType((CDPersistentTransplit*)split, (eTransaction.eTransaction)2);
			break;
		case 8:
			SetTransactionType((CDPersistentTransplit*)split, (eTransaction.eTransaction)9);
			break;
		case 10:
			SetTransactionType((CDPersistentTransplit*)split, (eTransaction.eTransaction)7);
			break;
		}
		cqsp((CDPersistentTransplit*)split, Round(cwsu((CDPersistentTransplit*)split) - paid, 2));
		cwml((CDPersistentTransplit*)split, cwsr((CDPersistentTransplit*)split) - paid);
		double total = cwst((CDPersistentTransplit*)split) + cwss((CDPersistentTransplit*)split);
		int paidInFull;
		if (Round(total - cwsr((CDPersistentTransplit*)split), 2) < 5e-09)
		{
			paidInFull = 1;
		}
		else
		{
			paidInFull = 0;
		}
		SetPaidInFull((CDPersistentTransplit*)split, paidInFull);
	}

	/// <summary>
	/// Computes once and caches an amount at offset 128, using the byte at 126 as the computed
	/// flag. Offset 136 is zeroed on every call, cached or not. The flag is set before cenv runs,
	/// so a call that re-enters during computation sees the flag and returns the 0 just stored. The
	/// result stays 0 when cenv is false or the type is outside 1, 2, 4, 6, 7 and 9.
	/// </summary>
	internal unsafe static double cenq(CBTransplit* self)
	{
		*(double*)((byte*)self + 136) = 0.0;
		if (*((byte*)self + 126) == 0)
		{
			*(double*)((byte*)self + 128) = 0.0;
			*(sbyte*)((byte*)self + 126) = 1;
			if (cenv(self))
			{
				if (GetTransactionType((CDPersistentTransplit*)self) != (eTransaction.eTransaction)1 && GetTransactionType((CDPersistentTransplit*)self) != (eTransaction.eTransaction)6)
				{
					if (GetTransactionType((CDPersistentTransplit*)self) == (eTransaction.eTransaction)2 || GetTransactionType((CDPersistentTransplit*)self) == (eTransaction.eTransaction)7 || GetTransactionType((CDPersistentTransplit*)self) == (eTransaction.eTransaction)4 || GetTransactionType((CDPersistentTransplit*)self) == (eTransaction.eTransaction)9)
					{
						double total = cquc((CDPersistentTransplit*)self) + cqub((CDPersistentTransplit*)self);
						*(double*)((byte*)self + 128) = Round(total - cwsu((CDPersistentTransplit*)self), 2);
					}
				}
				else
				{
					// allocated is always 0 here because offset 136 was just cleared, so types 1
					// and 6 get cwsu rounded to 2 places; 12.345 gives 12.35 or 12.34 depending on
					// the rounding rules of Round.
					double allocated = *(double*)((byte*)self + 136);
					*(double*)((byte*)self + 128) = Round(cwsu((CDPersistentTransplit*)self) - allocated, 2);
				}
			}
		}
		return *(double*)((byte*)self + 128);
	}

	/// <summary>
	/// Same cache pattern as cenq, using flag byte 144, cached value 152 and cleared field 160. It
	/// uses the accessors cwst, cwss and cwsr, which are also the amounts that cdqb updates. Types
	/// 2, 7, 4 and 9 get round(cwst + cwss - cwsr, 2), types 1 and 6 get cwsr rounded, and all
	/// other types get 0.
	/// </summary>
	internal unsafe static double cenr(CBTransplit* self)
	{
		*(double*)((byte*)self + 160) = 0.0;
		if (*((byte*)self + 144) == 0)
		{
			*(double*)((byte*)self + 152) = 0.0;
			*(sbyte*)((byte*)self + 144) = 1;
			if (cenv(self))
			{
				if (GetTransactionType((CDPersistentTransplit*)self) != (eTransaction.eTransaction)1 && GetTransactionType((CDPersistentTransplit*)self) != (eTransaction.eTransaction)6)
				{
					if (GetTransactionType((CDPersistentTransplit*)self) == (eTransaction.eTransaction)2 || GetTransactionType((CDPersistentTransplit*)self) == (eTransaction.eTransaction)7 || GetTransactionType((CDPersistentTransplit*)self) == (eTransaction.eTransaction)4 || GetTransactionType((CDPersistentTransplit*)self) == (eTransaction.eTransaction)9)
					{
						double total = cwst((CDPersistentTransplit*)self) + cwss((CDPersistentTransplit*)self);
						*(double*)((byte*)self + 152) = Round(total - cwsr((CDPersistentTransplit*)self), 2);
					}
				}
				else
				{
					double allocated = *(double*)((byte*)self + 160);
					*(double*)((byte*)self + 152) = Round(cwsr((CDPersistentTransplit*)self) - allocated, 2);
				}
			}
		}
		return *(double*)((byte*)self + 152);
	}
}
