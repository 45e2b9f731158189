/*
 * Template and instance ids that locate a reward's source.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IRewardSourceData
    {
        int TemplateId { get; }
        int InstanceId { get; }
    }
}
