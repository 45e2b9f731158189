/*
 * Exception that carries the CRM which failed validation, alongside the message.
 */
using System;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Crm.Exceptions
{
    public class CrmValidationException : Exception
    {
        /// <summary>
        /// Public readonly field, so handlers can inspect the CRM directly.
        /// </summary>
        public readonly ICrm Crm;

        public CrmValidationException(ICrm crm, string message) : base(message)
        {
            Crm = crm;
        }
    }
}
