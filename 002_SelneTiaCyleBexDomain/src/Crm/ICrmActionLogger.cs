using System.Collections.Generic;
using SelneTia.CyleBex.Core.Promises;

namespace SelneTia.CyleBex.Domain.Crm
{
    /// <summary>
    /// Sends CRM tracking events to the server; the optional data and token are attached to the
    /// event.
    /// </summary>
    public interface ICrmActionLogger
    {
        IPromise Log(string eventType, string offerId = null, IDictionary<string, string> data = null, string token = null);

        /// <summary>
        /// Purpose: logs CRM events.
        /// </summary>
        /// <param name="eventType">The event type - i.e.: mail_shown,
        /// mail_ios_clicked, mail_win_page_impression, etc..</param>
        /// <param name="offerId">Offer id - Facebook Promopages uses it to make a request.
        /// Same call when posting a promopage story.</param>
        /// <returns>A promise expected to be ressolved/rejected when the action has been executed,
        /// regardless of the final outcome.</returns>
        /// <remarks>A rejection means that the logging operation could not be performed. The server has not been reached.
        /// A ressolved promise means the logging operation has been performed and resulted
        /// either in success or in failure. Such differenciation is of no interest to clients.</remarks>
        IPromise LogEvent(string eventType, string offerId = null);
    }
}
