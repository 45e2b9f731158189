/*
 * Holds a CRM item's streams, copied into its own list at construction, and hands them out by
 * index, either as a typed stream or, for memory streams, as a byte array. Disposing the holder
 * disposes every stream in the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Crm.Impl
{
    internal class CrmAssets : ICrmAssets, IDisposable
    {
        private readonly IList<Stream> _streams;

        public CrmAssets(IEnumerable<Stream> streams)
        {
            _streams = new List<Stream>(streams);
        }

        public IEnumerable<Stream> Streams
        {
            get { return _streams; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing || Streams == null)
            {
                return;
            }
            foreach (var stream in Streams)
            {
                stream.Dispose();
            }
        }

        /// <summary>
        /// Returns false when the index is past the end or the stream there is not a T, so asking
        /// for a MemoryStream where a file stream sits gives false.
        /// </summary>
        public bool TryGetStream<T>(int index, out T stream) where T : Stream
        {
            if (index < _streams.Count)
            {
                stream = _streams[index] as T;
                return stream != null;
            }
            stream = null;
            return false;
        }

        /// <summary>
        /// Only memory-backed assets yield bytes; MemoryStream.ToArray copies the whole buffer
        /// regardless of the stream's position.
        /// </summary>
        public bool TryGetBytes(int index, out byte[] bytes)
        {
            MemoryStream stream;
            if (TryGetStream(index, out stream))
            {
                bytes = stream.ToArray();
                return true;
            }
            bytes = null;
            return false;
        }
    }
}
