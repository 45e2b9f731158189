/*
 * CRM target that awards a badge by id, with an AwardOn string.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmBadgeTarget : ICrmTarget
    {
        int BadgeId { get; }
        string AwardOn { get; }
    }
}
