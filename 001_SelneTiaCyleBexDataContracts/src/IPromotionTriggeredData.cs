/*
 * Promotion result extending IErrorableData with the player and an ICrm payload.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IPromotionTriggeredData : IErrorableData
    {
        IPlayer User { get; }
        ICrm Crm { get; }
    }
}
