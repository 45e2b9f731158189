/*
 * Routes shown and clicked calls by action. The primary action follows the base CrmItem behaviour,
 * while any other action only dispatches a log entry through DispatchLog under the generic shown
 * or clicked action name.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.Core.Promises;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Crm.Impl.Items
{
    /// <summary>
    /// Base class for Crm item implementations that can send additional actions
    /// </summary>
    internal abstract class MultiActionCrmItem : CrmItem
    {
        protected MultiActionCrmItem(ICrm crm, CrmManager manager, Type deliveryMethodType, Type targetType, bool topPriority = false)
            : base(crm, manager, deliveryMethodType, targetType, topPriority)
        {
        }

        /// <summary>
        /// Non-primary shows send no data, while non-primary clicks forward whatever dictionary
        /// they were given, possibly null.
        /// </summary>
        public override IPromise Shown(CrmAction action = CrmAction.Primary)
        {
            return action == CrmAction.Primary ? 
                base.Shown(action) : DispatchLog(ShownAction, null);
        }

        public override IPromise Clicked(IDictionary<string, string> data = null, CrmAction action = CrmAction.Primary)
        {
            return action == CrmAction.Primary ? 
                base.Clicked(data, action) : DispatchLog(ClickedAction, data);
        }
    }
}
