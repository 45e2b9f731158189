/*
 * Mobile API settings: application and client ids, a URL, and mutable collections of article
 * filters and ticket tags.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IZendeskMobileApi
    {
        string ApplicationId { get; }
        string ClientId { get; }
        string Url { get; }
        ICollection<string> ArticleFilters { get; }
        ICollection<string> TicketTags { get; }
    }
}
