using System;
using System.Collections.Generic;
using System.Threading;
using SelneTia.CyleBex.Core.Promises;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
	/// <summary>
	///   Acts as a parent class that keeps references to dependent promises. When all its dependent promises are resolved, the promise is resolved.
	/// </summary>
	internal class ReferencesPromise : Promise
	{
		private Exception _exception;
		/// <summary>
		/// Starts at one for the creator; the promise settles only once that reference and every
		/// AddRef have been released.
		/// </summary>
		private long _counter = 1;
		private readonly IList<IBasePromise> _listOfPromises = new List<IBasePromise>();

		public ReferencesPromise()
			: base(null)
		{
		}

		/// <summary>
		///   increases the reference counter
		/// </summary>
		public void AddRef()
		{
			Interlocked.Increment(ref _counter);
		}

		/// <summary>
		/// Keeps the dependee promise linked to this class, otherwise it might expire when this class expires and subsequent outcomes assume that the method in question has completed.
		/// </summary>
		/// <param name="promise"></param>
		public void Keep(IBasePromise promise)
		{
			_listOfPromises.Add(promise);
		}

		/// <summary>
		///   releases a reference, if all the refernces are zero, the promise is either resolved OR marked as failed.
		/// </summary>
		public void Release(Exception exception = null)
		{
			//copy exception, but keep only the first one
			if (_exception == null)
				_exception = exception;
			//if we didn't decrement to zero, there's nothing to resolve
			if (Interlocked.Decrement(ref _counter) != 0)
				return;
			if (_exception != null)
				ReportFail(_exception);
			else
				Dispatch();
		}

		protected override void OnAbort(string message, Exception innerException)
		{
			//notify all resolvers of this promise of the request to abort them bluntly
			foreach (var promise in _listOfPromises)
				promise.Abort(message, innerException);
		}
	}
}
