using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
	/// <summary>
	///   A class that simplifies access to a data contract and makes its file access transactional (and atomic)
	/// </summary>
	/// <typeparam name="TType"></typeparam>
	internal class DataHolder<TType> : TransactionalFileStorage where TType : class
	{
		public TType Data;

		
		public DataHolder(IFileManagerExtension fileManagerExtension, string location, string filename)
			: base(fileManagerExtension, location, filename)
		{
			// Loads the saved state at once; with no file a fresh default object is used, and
			// unreadable content throws.
			Revert();
		}

		public bool Commit()
		{
			return DataCommit(Factory<TType>.Serialize(Data));
		}

		public void Revert()
		{
			var saved = DataRestore();
			if (saved != null)
			{
				ParseException exception;
				Data = Factory<TType>.Deserialize(saved, out exception);
				if (exception != null)
					throw exception;
			}
			else
				Data = Factory<TType>.CreateType();
		}
	}
}
