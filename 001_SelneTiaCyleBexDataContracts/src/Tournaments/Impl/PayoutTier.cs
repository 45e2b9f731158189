/*
 * Reads one payout tier: the tier number and name, how many users it covers, and its fixed and
 * variable prize amounts. None of the keys is guarded by Contains.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Tournaments.Impl
{
	internal class PayoutTier : IPayoutTier, IJSonReadable
	{
		#region IPayoutTier Members

		public int Tier { get; private set; }

		public string TierName { get; private set; }

		public int UsersCount { get; private set; }

		public long FixedPrize { get; private set; }

		public long VariablePrize { get; private set; }

		#endregion

		#region IJSonReadable Members

		public void Read(IJSonObject input)
		{
			Tier = input["tier_number"].Int32Value;
			TierName = input["tier_name"].StringValue;
			UsersCount = input["users_count"].Int32Value;
			FixedPrize = input["fixed_prize"].Int64Value;
			VariablePrize = input["variable_prize"].Int64Value;
		}

		#endregion
	}
}
