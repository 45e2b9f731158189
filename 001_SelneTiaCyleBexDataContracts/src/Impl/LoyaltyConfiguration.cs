/*
 * Reads a single "show" flag for loyalty, with no Contains check.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class LoyaltyConfiguration : ILoyaltyConfiguration
    {
        public LoyaltyConfiguration()
        {
        }

        public bool Show { get; private set; }

        public void Read(IJSonObject input)
        {
            Show = input["show"].BooleanValue;
        }
    }
}
