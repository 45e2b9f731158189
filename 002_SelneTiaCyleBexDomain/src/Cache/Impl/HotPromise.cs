/*
 * Hands a downloaded cache entry to a caller as either its file path or a shared read-only stream,
 * and ties the entry's hot reference to the promise's lifetime. Deliver resolves the promise from
 * the entry. Dispose runs at most once; it closes any stream it opened and calls Free on the
 * controller, which lowers the url's hot reference count and, at zero, runs the deferred releases
 * and invalidations. Aborting this promise also aborts every promise added through LinkRef.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Cache.Impl
{
    /// <summary>
    /// a promise that does not yield unless it has notified all of its references
    /// </summary>
    /// <typeparam name="TType"></typeparam>
    internal sealed class HotPromise<TType> : Promise<TType>, IDisposable where TType : class
    {
        private readonly ICacheController _cacheController;
        private readonly IFileManagerExtension _fileManagerExtension;
        private readonly string _targetUrl;
        private Stream _stream;
        /// <summary>
        /// Stays 0 until the first Dispose sets it to 1, so Free runs once even when an explicit
        /// Dispose is followed by the finalizer.
        /// </summary>
        private int _disposed;
        private readonly List<IBasePromise> _linkedPromises = new List<IBasePromise>();

        public HotPromise(ICacheController controller, IFileManagerExtension fileManager, string url) 
            : base(null)
        {
            _cacheController = controller;
            _fileManagerExtension = fileManager;
            _targetUrl = url;
        }

        public void Deliver(ICacheEntry entry)
        {
            // An aborted promise is never dispatched, but disposing still frees the hot reference
            // the caller would otherwise keep.
            if (Aborted)
            {
                Dispose();
                return;
            }

            var filename = Path.Combine(entry.Directory, entry.FileName);

            // A string TType gets the combined path, a Stream TType gets an opened file, and any
            // other type resolves to null.
            if (typeof (TType) == typeof (string))
            {
                Dispatch(filename as TType);
            }
            else if (typeof (TType) == typeof (Stream))
            {
                // The stream is kept in a field so Dispose can close it.
                _stream = _fileManagerExtension.FileOpenReadonlyStreamShared(entry.Directory, entry.FileName);
                Dispatch(_stream as TType);
            }
            else
            {
                Dispatch(null);
            }
        }

        public void LinkRef(IBasePromise promise)
        {
            _linkedPromises.Add(promise);
        }

        protected override void OnAbort(string message, Exception innerException)
        {
            foreach (var linkedPromise in _linkedPromises)
                linkedPromise.Abort(message, innerException);
            base.OnAbort(message, innerException);
        }

        /// <summary>
        /// The finalizer also frees the reference, so a promise that is never disposed still lets
        /// the entry leave the hot set; only the first Dispose frees it.
        /// </summary>
        ~HotPromise()
        {
            Dispose();
        }

        public void Dispose()
        {
            // Exchange returns the old value, so only the first caller sees 0 and goes on.
            if (Interlocked.Exchange(ref _disposed, 1) != 0)
                return;
            if (_stream != null)
                _stream.Dispose();
            _cacheController.Free(_targetUrl);
        }
    }
}
