/*
 * Member-less CRM target; only its interface type distinguishes it from the others.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface ICrmPushNotificationsTarget : ICrmTarget
    {
    }
}
