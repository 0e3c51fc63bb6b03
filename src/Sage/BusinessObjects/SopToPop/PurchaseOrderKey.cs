/*
 * The poster's interface, the product line it groups, and the key it groups by: a supplier
 * account and a delivery address.
 */
namespace Sage.BusinessObjects.SopToPop
{
	public interface ISopToPopPoster
	{
	}

	public class ProductLine
	{
		public string supplierAC;
		public string deliveryAddress;
	}

	/// <summary>Equal, and hashing alike, exactly when both the account and the address are equal.</summary>
	public record PurchaseOrderKey(string SupplierAC, string DeliveryAddress);
}
