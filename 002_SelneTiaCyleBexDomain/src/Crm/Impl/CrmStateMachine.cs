/*
 * Checks CRM state changes against a fixed table: Pending to Ready or Closed, Ready to Open or
 * Closed, Open to itself, Clicked or Closed, Clicked to Closed, and nothing from Closed.
 */
using System;
using System.Collections.Generic;

namespace SelneTia.CyleBex.Domain.Crm.Impl
{
    internal class CrmStateMachine
    {
        private readonly IDictionary<CrmState, Func<CrmState, bool>> _states =
            new Dictionary<CrmState, Func<CrmState, bool>>();

        public CrmStateMachine()
        {
            _states[CrmState.Pending] = state => state == CrmState.Ready || state == CrmState.Closed;
            _states[CrmState.Ready] = state => state == CrmState.Open || state == CrmState.Closed;
            _states[CrmState.Open] = state => state == CrmState.Open || state == CrmState.Clicked || state == CrmState.Closed;
            _states[CrmState.Clicked] = state => state == CrmState.Closed;
            _states[CrmState.Closed] = state => false;
        }

        public bool Change(ref CrmState from, CrmState to)
        {
            // A from value missing from the table throws KeyNotFoundException. Example: Ready to
            // Clicked returns false and leaves from as Ready.
            if (_states[from](to))
            {
                from = to;
                return true;
            }
            return false;
        }
    }
}
