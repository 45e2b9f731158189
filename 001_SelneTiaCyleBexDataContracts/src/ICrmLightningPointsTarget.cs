/*
 * CRM target that awards an integer of points, with an AwardOn string.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmLightningPointsTarget : ICrmTarget
    {
        int Points { get; }
        string AwardOn { get; }
    }
}
