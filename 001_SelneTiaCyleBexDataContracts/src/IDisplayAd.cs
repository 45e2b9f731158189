/*
 * Holds a single flag that tells whether display ads are enabled.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IDisplayAd
    {
        bool AdEnabled { get; }
    }
}
