/*
 * Disposable, index-addressed access to CRM assets, as typed streams or byte arrays, in try style.
 */
using System;
using System.IO;

namespace SelneTia.CyleBex.Domain.Crm
{
    public interface ICrmAssets : IDisposable
    {
        bool TryGetStream<T>(int index, out T stream) where T:Stream;
        bool TryGetBytes(int index, out byte[] bytes);
    }
}
