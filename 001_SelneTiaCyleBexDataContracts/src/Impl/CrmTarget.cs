/*
 * Base for the CRM targets. Read resets Type to Unknown, keeps the raw type and an optional token,
 * builds the end location through CrmEndLocationFactory, and reads an optional target id.
 * Subclasses created by CrmTargetFactory call it first and then set their own Type and extra
 * fields.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmTarget : ICrmTarget
    {
        #region Constants

        internal const string TypeKey = "type";
        private const string TokenKey = "token";
        private const string EndLocationKey = "end_location";
        private const string TargetIdKey = "target_id";

        #endregion

        public CrmTarget()
        {
        }

        #region IJSonReadable Members

        public CrmTargetType Type { get; protected set; }
        public string RawType { get; private set; }
        public string Token { get; private set; }
        public ICrmEndLocation EndLocation { get; private set; }
        public int? TargetId { get; private set; }

        public virtual void Read(IJSonObject input)
        {
            // Subclasses assign their Type only after this reset. Moving that assignment before
            // base.Read would lose it.
            Type = CrmTargetType.Unknown;

            if (input.Contains(TypeKey))
            {
                RawType = input[TypeKey].StringValue;
            }

            if (input.Contains(TokenKey))
            {
                Token = input[TokenKey].StringValue;
            }

            if (input.Contains(EndLocationKey))
            {
                IJSonObject endLocation = input[EndLocationKey];

                // An end_location object without its own "type" is skipped and EndLocation stays
                // null. This differs from targets, which fall back to "blank".
                if (endLocation.Contains(TypeKey))
                {
                    CrmEndLocation crmEndLocation = CrmEndLocationFactory.Create(endLocation[TypeKey].StringValue);
                    crmEndLocation.Read(input[EndLocationKey]);

                    EndLocation = crmEndLocation;
                }
            }

            // TargetId stays null when the key is missing or JSON null.
            if (input.Contains(TargetIdKey) && !input[TargetIdKey].IsNull)
            {
                TargetId = input[TargetIdKey].Int32Value;
            }
        }

        #endregion
    }
}
