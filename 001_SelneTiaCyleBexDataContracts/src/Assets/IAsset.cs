/*
 * Read-only record identifying one file-backed asset by name, extension, size and checksum text.
 */
namespace SelneTia.CyleBex.DataContracts.Assets
{
    public interface IAsset
    {
        string Name { get; }
        string FileExtension { get; }
        long FileSize { get; }
        string Crc32 { get; }
    }
}
