/*
 * Integration settings made of an enabled flag and a secret string.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ITeakConfiguration
    {
        bool TeakEnabled { get; }
        string TeakSecret { get; }
    }
}
