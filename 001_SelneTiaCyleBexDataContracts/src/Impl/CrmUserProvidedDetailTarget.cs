/*
 * Reads a CRM target that asks the user for one personal detail. It adds a height ratio and a
 * detail kind to the base target fields.
 */
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmUserProvidedDetailTarget : CrmTarget, ICrmUserProvidedDetailTarget
    {
        public CrmUserProvidedDetailTarget()
        {
        }

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            // TextFieldHeightRatio stays 0 when the key is absent.
            if (input.Contains("text_field_height_ratio"))
            {
                TextFieldHeightRatio = input["text_field_height_ratio"].Int32Value;
            }

            if (input.Contains("detail_type"))
            {
                DetailTypeString = input["detail_type"].StringValue;
                // The raw string is kept alongside the enum. Any value other than email,
                // postal_address, phone or name maps to Unknown. If "detail_type" is absent, both
                // stay unset.
                switch (DetailTypeString)
                {
                    case "email":
                        DetailType = CrmUserDetailType.Email;
                        break;

                    case "postal_address":
                        DetailType = CrmUserDetailType.PostalAddress;
                        break;

                    case "phone":
                        DetailType = CrmUserDetailType.Phone;
                        break;

                    case "name":
                        DetailType = CrmUserDetailType.Name;
                        break;

                    default:
                        DetailType = CrmUserDetailType.Unknown;
                        break;
                }
            }
			
			// Assigned after base.Read, so this is the type the object ends with.
			Type = CrmTargetType.UserProvidedDetailCrmTarget;
        }

        public int TextFieldHeightRatio { get; private set; }

        public CrmUserDetailType DetailType { get; private set; }

		public string DetailTypeString { get; private set; }
    }
}
