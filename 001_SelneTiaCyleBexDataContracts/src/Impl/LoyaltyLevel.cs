/*
 * Reads one loyalty level: its id, its name and the points needed to unlock it. All three keys are
 * read without Contains checks.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class LoyaltyLevel : ILoyaltyLevel
    {
        public LoyaltyLevel()
        {
        }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public long PointsToUnlock { get; private set; }

        public void Read(IJSonObject input)
        {
            Id = input["id"].Int32Value;
            Name = input["name"].StringValue;
            PointsToUnlock = input["points_to_unlock"].Int64Value;
        }
    }
}
