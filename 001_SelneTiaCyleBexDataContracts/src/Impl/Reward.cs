/*
 * Reads a reward entry from JSON into read-only properties and converts the reward type string to
 * the RewardType enum. ConvertType is internal static so that other readers, such as
 * UncollectedReward, share the same string mapping.
 */
using System;

using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
	internal class Reward : IReward, IJSonReadable
	{
		private const string IdKey = "id";
		private const string TypeKey = "type";
		private const string ValueKey = "value";
		private const string BadgeKey = "badge";
		private const string AutocollectKey = "autocollect";

		#region IReward Members

		public int Id { get; private set; }
		
		public RewardType Type { get; private set; }
		
		public long Value { get; private set; }
		
		public IBadge Badge { get; private set; }

		public bool Autocollect { get; private set; }

		#endregion

		#region IJSonReadable Members

		/// <summary>
		/// Id, type and value are indexed without a presence check, while badge and autocollect are
		/// optional; a missing badge leaves Badge null.
		/// </summary>
		public virtual void Read(IJSonObject input)
		{
			Id = input[IdKey].Int32Value;

			Type = ConvertType(input[TypeKey].StringValue);

			Value = input[ValueKey].Int64Value;

			if (input.Contains(BadgeKey))
			{
				Badge = Json.ToObject<Badge>(input[BadgeKey]);
			}

			// The Contains check runs first, so a missing key gives false without indexing an
			// absent entry.
			Autocollect = input.Contains(AutocollectKey) && input[AutocollectKey].BooleanValue;
		}

		#endregion

		/// <summary>
		/// A null or unlisted string reaches the default case and maps to RewardType.Unknown.
		/// </summary>
		internal static RewardType ConvertType(string type)
		{
			switch (type)
			{
			case "allocated_item":
				return RewardType.AllocatedItem;
			case "badge":
				return RewardType.Badge;
			case "coins":
				return RewardType.Coins;
			case "extra_lightning_bonus":
				return RewardType.ExtraLightningBonus;
			case "lightning":
				return RewardType.Lightning;
			case "vault":
				return RewardType.Vault;
			default:
				return RewardType.Unknown;
			}
		}
	}
}
