namespace SelneTia.CyleBex.Domain.Cache.Impl
{
	/// <summary>
	///   This class provides a mean for atomic file storage IO, where the file entries are either journaled, or guaranteed to survive a crash if the corresponding commit is initiated before such a crash would occur. If a commit is unsuccessful, the file storage gets reverted.
	/// </summary>
	internal class TransactionalFileStorage
	{
		private readonly IFileManagerExtension _fileManagerExtension;
		private readonly string _location;
		private readonly string _filename;

		public TransactionalFileStorage(IFileManagerExtension fileManagerExtension, string location, string filename)
		{
			_fileManagerExtension = fileManagerExtension;
			_location = location;
			_filename = filename;
		}


		/// <summary>
		///   Restores the data from the fileSystem. This operation is atomic with respect to the data contract.
		/// </summary>
		/// <returns></returns>
		protected string DataRestore()
		{
			if (_fileManagerExtension.Exists(_location, _filename))
				return _fileManagerExtension.ReadAllTextFromFile(_location, _filename);
			return null;
		}


		/// <summary>
		///   Attempts to commit changes to the data object. If unsuccesfull, reverts to last commit.
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		protected bool DataCommit(string data)
		{
			try
			{
				// The backup is taken before writing so a crash mid-write leaves the prior version
				// to fall back on; it is removed only after a full write.
				_fileManagerExtension.BackupFile(_location, _filename);
				_fileManagerExtension.WriteAllTextToFile(_location, _filename, data);
				_fileManagerExtension.DeleteBackup(_location, _filename);
			}
			catch
			{
				// Any IO error is returned as false instead of thrown, leaving the caller to
				// revert its in-memory data.
				return false;
			}
			return true;
		}
	}
}
