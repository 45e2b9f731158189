/*
 * Describes a pack file by path, extension, size and checksum text, and enumerates the IAsset
 * entries it holds.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts.Assets
{
    public interface IAssetPackManifest
    {
        string Path { get; }
        string FileExtension { get; }
        long FileSize { get; }
        string Crc32 { get; }
        IEnumerable<IAsset> Assets { get; }
    }
}
