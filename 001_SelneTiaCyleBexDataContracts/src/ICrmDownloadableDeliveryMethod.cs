using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// A delivery method that carries images: Urls lists them in the order the CRM assets index
    /// them (0 the main image, 1 a secondary one).
    /// </summary>
    public interface ICrmDownloadableDeliveryMethod : ICrmDeliveryMethod
    {
        IEnumerable<string> Urls { get; }
    }
}
