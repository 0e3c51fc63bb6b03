/*
 * Sorts product lines into lists keyed by supplier account and delivery address, so that each list
 * becomes the lines of one purchase order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sage.BusinessObjects.SopToPop
{
	/// <summary>
	/// This is the main poster for Files that should be copied from SOP to POP. The steps are:
	/// 1. Decide whether Serial/Batch number, Age Code, Bin or Product Category should be used
	/// 2. Match the items to suppliers they would like to be ordered from
	/// 3a. Decide whether to draft or automatically post for the Purchase Orders
	/// 3b. Decide whether to draft or automatically post for the Goods In Note
	///
	/// The call options vary from returning a List of Exceptions to posting documents to the DB, in what way and printing depending
	/// on the options the user has provided
	/// </summary>
	public class SopToPopPoster : ISopToPopPoster
	{
		private unsafe CBBusContext* _context;

		/// <summary>
		/// Group the productLines in a Dictionary, grouped together by Supplier A/C and delivery address
		/// </summary>
		/// <param name="productLines">ProductLines</param>
		/// <returns>The productLines grouped by Supplier A/C and delivery address</returns>
		private Dictionary<PurchaseOrderKey, List<ProductLine>> GroupLinesIntoPurchaseOrders(IEnumerable<ProductLine> productLines)
		{
			//Create the return dictionary
			var purchaseOrders = new Dictionary<PurchaseOrderKey, List<ProductLine>>();
			//Group the lines together
			foreach (var productLine in productLines)
			{
				//Form a temporary Key
				var tempKey = new PurchaseOrderKey(productLine.supplierAC, productLine.deliveryAddress);
				//The key doesn't exist, add the key and a new List
				if (!purchaseOrders.ContainsKey(tempKey))
					purchaseOrders[tempKey] = new List<ProductLine>();
				//Add the productLine to the order List.
				purchaseOrders[tempKey].Add(productLine);
			}
			// Two lines share a list only when their keys are equal under PurchaseOrderKey's
			// equality. Within a list, lines keep their input order, and an empty input gives an
			// empty dictionary.
			return purchaseOrders;
		}
	}
}
