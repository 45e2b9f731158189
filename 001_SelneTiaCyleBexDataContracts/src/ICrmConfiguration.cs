/*
 * CRM settings: action and promotion URLs, an interval, a queue cap, and an optional AvailableFor
 * integer.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmConfiguration
    {
        string CrmActionUrl { get; }
        string PromotionUrl { get; }
        int IntervalTime { get; }
        int MaxCrmQueue { get; }
        int? AvailableFor { get; }
    }
}
