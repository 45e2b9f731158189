using System;
using System.IO;
using SelneTia.CyleBex.Core.Promises;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
	/// <summary>
	/// Holds the download token for resuming download downloads or retrying of failed downloads
	/// </summary>
	internal class DownloadToken
	{
		/// <summary>
		/// Construct an instance of the class
		/// </summary>
		/// <param name="url">location of the files to download</param>
		/// <param name="output">the stream to write the download to</param>
		/// <param name="options">the cache options</param>
		public DownloadToken(string url,
		                     Stream output,
		                     ICacheOptions options)
		{
			Outcome = new Promise();
			Timestamp = DateTime.UtcNow;
			RetryNumber = 0;
			Url = url;
			Output = output;
			Options = options;
		}

		/// <summary>
		/// Timestamp of last download attempt
		/// </summary>
		public DateTime Timestamp { get; private set; }
		/// <summary>
		/// the promise to be resolved by the download
		/// </summary>
		public IPromise Outcome { get; private set; }
		/// <summary>
		/// The url of the file to get downloaded
		/// </summary>
		public string Url { get; private set; }
		/// <summary>
		/// Current number of retries
		/// </summary>
		public int RetryNumber { get; private set; }
		/// <summary>
		/// the output stream to write the downloaded file to
		/// </summary>
		public Stream Output { get; private set; }
		/// <summary>
		/// the options for this download
		/// </summary>
		public ICacheOptions Options { get; private set; }

		/// <summary>
		/// Reset the counter and increment the retry count
		/// </summary>
		public void Reset()
		{
			// Each retry counts up and restarts the timestamp that measures the time since the
			// last attempt.
			RetryNumber++;
			Timestamp = DateTime.UtcNow;
		}
	}
}
