/*
 * Builds a few records the way a caller does, runs Module1's routines on them and prints what
 * they return.
 */
using System;

internal static unsafe class Program
{
	private static void Main()
	{
		// A receipt (type 3) with a total of 80 + 20, and 50.004 applied to it.
		CDPersistentTranhead header = default;
		header.type = (eTransaction.eTransaction)3;
		header.cplj = 80;
		header.cpli = 20;
		header.cvnb = 150;
		header.cplh = 150;
		Module1.cdqa(null, (CBTranhead*)&header, 50.004);
		Console.WriteLine($"cdqa: type {(int)header.type}, amounts {header.cvnb} and {header.cplh}, paid in full {header.paidInFull}");

		// A price 15 off the sales price (method 3), then a 25% mark-up on cost (method 4).
		CDPersistentPrice price = default;
		price.method = (eSLPRCM)3;
		price.value = 15;
		Console.WriteLine($"btee: amount off 40 = {Module1.btee((CBPrice*)&price, 20, 40, 2)}");
		price.method = (eSLPRCM)4;
		price.value = 25;
		Console.WriteLine($"btee: 25% on cost 20 = {Module1.btee((CBPrice*)&price, 20, 40, 2)}");

		// The access level of screen 260, written and read back through the shared 375.
		CDPersistentAccess access = default;
		Module1.aunc((CBAccess*)&access, 260, 3);
		Console.WriteLine($"aunb: level of 375 = {Module1.aunb((CBAccess*)&access, 375)}");
	}
}
