/*
 * Delivery method that names a banner type, parsed and raw, for removal.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmRemoveBannerDeliveryMethod : ICrmDeliveryMethod
    {
        CrmDeliveryType BannerType { get; }
        string RawBannerType { get; }
    }
}
