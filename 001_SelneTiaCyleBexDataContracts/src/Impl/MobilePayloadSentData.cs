/*
 * Reads the reply after a mobile payload is sent: the shared error fields, then an optional user
 * and optional CRM data, each handled by its own reader.
 */
using CodeTitans.JSon;
using System;
using System.Linq;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class MobilePayloadSentData : ErrorableData, IMobilePayloadSentData
    {
        private const string UserKey = "user";
        private const string CrmKey = "crm";

        public MobilePayloadSentData()
        {
        }

        public IPlayer User { get; private set; }

        public ICrm Crm { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            // base.Read runs before this check. The null check guards only the user and CRM keys
            // read here, which then stay null.
            if (input != null)
            {
                if (input.Contains(UserKey))
                {
                    var userData = new Player();
                    userData.Read(input[UserKey]);
                    User = userData;
                }

                if (input.Contains(CrmKey))
                {
                    var crmData = new Crm();
                    crmData.Read(input[CrmKey]);
                    Crm = crmData;
                }
            }
        }
    }
}
