/*
 * Describes a game feature: title, icon name, and plain and localised descriptions.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IGameFeature
    {
        string Description { get; }
        string IconName { get; }
        string Title { get; }
        string LocalisedDescription { get; }
    }
}
