using System;
using System.Collections.Generic;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Crm
{
    /// <summary>
    /// Tells which of the two actions on a CRM item was used in tracking.
    /// </summary>
    public enum CrmAction
    {
        Primary,
        Secondary
    }

    /// <summary>
    /// A CRM message with its assets and tracking calls; every tracking call returns a promise for
    /// the logging.
    /// </summary>
    public interface ICrmItem
    {
        ICrmDeliveryMethod DeliveryMethod { get; }

        ICrmAssets Assets { get; }

        IPromise Shown(CrmAction action = CrmAction.Primary);

        bool IsShown { get; }

        IPromise Clicked(IDictionary<string, string> data = null, CrmAction action = CrmAction.Primary);

        /// <summary>
        /// Purpose: tag CRM CTA link-clicks session.
        /// </summary>
        /// <param name="index">Item index starting from 0.</param>
        /// <param name="data">Intent related data.</param>
        /// <param name="action">Primary / Secondary.</param>
        /// <returns>Promise to log current intent CRM action.</returns>
        IPromise ItemClicked(int index = 0, IDictionary<string, string> data = null, CrmAction action = CrmAction.Primary);

        IPromise Closed();

        string OfferId { get; }

        /// <summary>
        /// Whether this is a default item.
        /// </summary>
        bool IsDefault { get; }

        /// <summary>
        /// Remaining lifetime of the item.
        /// </summary>
        TimeSpan TimeLeft { get; }
    }
}
