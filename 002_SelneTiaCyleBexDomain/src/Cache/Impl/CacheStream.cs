using System;
using System.IO;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
	/// <summary>
	///   Allows to create a stream that's backed by a file, and controls the allocation of the underlying file via IStorageController.
	///   Aggregates a providers Stream class.
	/// </summary>
	/// <remarks>
	///   This stream allows for leasy allocation of the file system resource until it's necessary to, this being that you use the streams, and don't simply pass in a file.
	///     Most notably useful to be able to tell how much space is available before attempting an allocation, which allows you to preauthorize a cache to attempt a truncation
	///     of the result.
	/// </remarks>
	internal class CacheStream : Stream, ICacheStreamExtension
	{
		private readonly Func<long, Stream> _streamCreator;
		private readonly IStorageController _controller;
		private readonly ICacheEntry _entry;
		private Stream _aggregatedStream;

		/// <summary>
		/// Lazy form: no file is opened until a write, length hint, nonzero position or SetLength
		/// needs it; the long passed to the creator is the expected size.
		/// </summary>
		public CacheStream(IStorageController controller, ICacheEntry entry, Func<long, Stream> streamCreator)
		{
			_entry = entry;
			_streamCreator = streamCreator;
			_controller = controller;
			_aggregatedStream = null;
		}

		public CacheStream(IStorageController controller, ICacheEntry entry, Stream output)
		{
			_entry = entry;
			_streamCreator = null;
			_aggregatedStream = output;
			_controller = controller;
		}

		public override void Flush()
		{
			if (_aggregatedStream == null) return;
			_aggregatedStream.Flush();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			if (_aggregatedStream == null)
			{
				// As with Position: the stream not yet created is empty, so the offset is the target.
				if (offset == 0)
					return 0;
				_aggregatedStream = _streamCreator(offset);
			}
			return _aggregatedStream.Seek(offset, origin);
		}

		/// <summary>
		/// Only the first call has effect, as a size hint for creating the file; once the stream
		/// exists the length is never changed.
		/// </summary>
		public override void SetLength(long value)
		{
			if (_aggregatedStream == null)
				_aggregatedStream = _streamCreator(value);
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return _aggregatedStream == null ? 0 : _aggregatedStream.Read(buffer, offset, count);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (_aggregatedStream == null)
				_aggregatedStream = _streamCreator(0);
			// Each write asks the controller for storage first; refusal throws, and the bytes
			// counted by Consume are not given back.
			if (!_controller.Consume(_entry.Directory, count))
				throw new OutOfMemoryException("No storage space available");
			_aggregatedStream.Write(buffer, offset, count);
		}

		public override bool CanRead
		{
			// Before the file exists all capabilities report true so callers still try to seek or
			// write, which creates the file.
			get { return _aggregatedStream == null || _aggregatedStream.CanRead; }
		}

		public override bool CanSeek
		{
			get { return _aggregatedStream == null || _aggregatedStream.CanSeek; }
		}

		public override bool CanWrite
		{
			get { return _aggregatedStream == null || _aggregatedStream.CanWrite; }
		}

		public override long Length
		{
			get { return _aggregatedStream == null ? 0 : _aggregatedStream.Length; }
		}

		public override long Position
		{
			get { return _aggregatedStream == null ? 0 : _aggregatedStream.Position; }
			set
			{
				if (_aggregatedStream == null)
				{
					// Setting position zero on a stream not yet created does nothing, so no empty
					// file is made.
					if (value == 0)
						return;
					_aggregatedStream = _streamCreator(value);
				}
				_aggregatedStream.Position = value;
			}
		}

		public void HintLength(long size)
		{
			if (_aggregatedStream != null) return;
			_aggregatedStream = _streamCreator(size);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _aggregatedStream != null)
				_aggregatedStream.Dispose();
			base.Dispose(disposing);
		}
	}
}
