/*
 * Tests the private grouping step of SopToPopPoster, reached through reflection. The step buckets
 * product lines by supplier account and delivery address into lists keyed by PurchaseOrderKey.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Sage.BusinessObjects.SopToPop;
using Xunit;

namespace Security.Tests
{
	/// <summary>Job 25: product lines grouped into purchase orders.</summary>
	public unsafe class SopToPopPosterTests
	{
		/// <summary>
		/// The method is looked up by name, so renaming it fails at run time on a null method, not
		/// at compile time.
		/// </summary>
		static Dictionary<PurchaseOrderKey, List<ProductLine>> Group(params ProductLine[] lines) =>
			(Dictionary<PurchaseOrderKey, List<ProductLine>>)typeof(SopToPopPoster)
				.GetMethod("GroupLinesIntoPurchaseOrders", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(new SopToPopPoster(), new object[] { lines });

		static ProductLine L(string ac, string addr) => new ProductLine { supplierAC = ac, deliveryAddress = addr };

		[Fact]
		public void Job25_GroupsBySupplierAndAddressInInputOrder()
		{
			ProductLine a1 = L("A", "X"), b = L("B", "X"), a2 = L("A", "Y"), a3 = L("A", "X"), b2 = L("B", "X");
			var orders = Group(a1, b, a2, a3, b2);
			Assert.Equal(3, orders.Count);
			// Each list keeps input order, a1 before a3. Lookup with newly built keys works only
			// if PurchaseOrderKey compares by value.
			Assert.Equal(new[] { a1, a3 }, orders[new PurchaseOrderKey("A", "X")]);
			Assert.Equal(new[] { b, b2 }, orders[new PurchaseOrderKey("B", "X")]);
			Assert.Equal(new[] { a2 }, orders[new PurchaseOrderKey("A", "Y")]);
			Assert.Empty(Group());
		}
	}
}
