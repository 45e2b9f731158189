/*
 * Feedback form settings taken from init data; the contract itself is empty.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IFeedbackFormConfig
    {
    }
}
