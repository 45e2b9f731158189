/*
 * A CRM target with only the shared CrmTarget fields. Read tags it PushNotificationsCrmTarget
 * after the base resets Type.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmPushNotificationsTarget : CrmTarget, ICrmPushNotificationsTarget
    {
        public CrmPushNotificationsTarget()
        {
        }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmTargetType.PushNotificationsCrmTarget;
        }
    }
}
