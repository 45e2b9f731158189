/*
 * Contract that downloads the assets of a downloadable CRM delivery method, yielding a collection
 * of streams through a promise.
 */
using System.Collections.Generic;
using System.IO;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Crm
{
    public interface ICrmAssetsDownloader
    {
        IPromise<ICollection<Stream>> Download(ICrmDownloadableDeliveryMethod crm);
    }
}
