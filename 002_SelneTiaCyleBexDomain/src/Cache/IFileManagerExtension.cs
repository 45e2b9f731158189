/*
 * File-system abstraction for the cache that addresses most files by a location directory plus a
 * filename. It covers text reads and writes, backups and deletion, shared readable and writable
 * streams, existence and usage queries, free-space lookup and file resizing.
 */
using System.IO;

namespace SelneTia.CyleBex.Domain.Cache
{
    public interface IFileManagerExtension
    {
        /// <summary>
        /// Purpose: retrieves a suggested location given a size
        /// </summary>
        /// <param name="fileSize">expected file size</param>
        /// <returns>
        /// absolute location
        /// </returns>
        string SuggestLocation(long fileSize);

        string ReadAllTextFromFile(string location, string filename);

        void BackupFile(string location, string filename);

        void DeleteBackup(string location, string filename);

        void DeleteFile(string location, string filename);

        void WriteAllTextToFile(string location, string filename, string text);

        Stream FileOpenWritableStreamShared(string location, string filename);

        Stream FileOpenReadonlyStreamShared(string location, string filename);

        bool Exists(string location, string filename);

        long StorageUsed(string location,  string filename);

        long QueryDiskFreeSpace(string location);

        /// <summary>
        /// Takes a single directory rather than the location and filename pair that most members
        /// use.
        /// </summary>
        string QueryStorageBasePoint(string directory);

        /// <summary>
        /// Sets the size of the file named by directory and fileName to the given value.
        /// </summary>
        void SetFileSize(string directory, string fileName, long newOffset);
    }
}
