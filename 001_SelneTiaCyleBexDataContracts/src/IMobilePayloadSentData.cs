/*
 * Reply after sending a mobile payload: the player and a CRM offer.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IMobilePayloadSentData : IErrorableData
    {
        IPlayer User { get; }
        ICrm Crm { get; }
    }
}
