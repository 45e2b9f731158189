/*
 * Reads one mission objective from JSON, where every key is optional and an absent key leaves its
 * property at the default. Targets, limits and rewards are built by passing each array item to
 * Json.ToObject with a concrete class. Conditions go through RequirementsFactory.Create instead,
 * and null results are filtered out. Status and type strings are mapped to enums by fixed
 * switches, and the key names are kept as private constants at the end of the class.
 */
using System.Collections.Generic;

using CodeTitans.JSon;

using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts.Missions.Impl
{
	internal class MissionObjective : IMissionObjective, IJSonReadable
	{
		#region IMissionObjective Members

		public string InstanceId { get; private set; }

		public MissionObjectiveStatusType Status { get; private set; }

		public ICollection<IMissionObjectiveTarget> Targets { get; private set; }

		public ICollection<IMissionObjectiveLimit> Limits { get; private set; }

		public ICollection<IRequirement> Conditions { get; private set; }

		public ICollection<IReward> Rewards { get; private set; }

		public string Name { get; private set; }

		public string Description { get; private set; }

		public MissionObjectiveType Type { get; private set; }

		#endregion

		#region IJSonReadable Members

		/// <summary>
		/// A missing or non-array collection key leaves that collection null, not empty. Consumers
		/// must therefore tell null apart from an empty array that was present in the JSON.
		/// </summary>
		public void Read(IJSonObject input)
		{
			if (input.Contains(InstanceIdKey))
			{
				InstanceId = input[InstanceIdKey].StringValue;
			}

			if (input.Contains(StatusKey))
			{
				// An unlisted status string matches no case and leaves Status at its enum default.
				switch (input[StatusKey].StringValue)
				{
					case "not_started": Status = MissionObjectiveStatusType.NotStarted; break;
					case "in_progress": Status = MissionObjectiveStatusType.InProgress; break;
					case "completed": Status = MissionObjectiveStatusType.Completed; break;
				}
			}

			// Requiring IsArray means a key present with a non-array value is skipped instead of
			// being enumerated through ArrayItems.
			if (input.Contains(TargetsKey) && (input[TargetsKey].IsArray))
			{
				Targets = new List<IMissionObjectiveTarget>();
				foreach (IJSonObject item in input[TargetsKey].ArrayItems)
				{
					Targets.Add(Json.ToObject<MissionObjectiveTarget>(item));
				}
			}

			if (input.Contains(LimitsKey) && (input[LimitsKey].IsArray))
			{
				Limits = new List<IMissionObjectiveLimit>();
				foreach (IJSonObject item in input[LimitsKey].ArrayItems)
				{
					Limits.Add(Json.ToObject<MissionObjectiveLimit>(item));
				}
			}

			if (input.Contains(ConditionsKey) && (input[ConditionsKey].IsArray))
			{
				Conditions = new List<IRequirement>();
				foreach (IJSonObject item in input[ConditionsKey].ArrayItems)
				{
					// When the factory returns null the item is skipped, so Conditions can be
					// shorter than the JSON array. For example, three conditions where one yields
					// null give a list of two.
					IRequirement requirement = RequirementsFactory.Create(item);
					if (requirement != null)
					{
						Conditions.Add(requirement);
					}
				}
			}

			if (input.Contains(RewardsKey) && (input[RewardsKey].IsArray))
			{
				Rewards = new List<IReward>();
				foreach (IJSonObject item in input[RewardsKey].ArrayItems)
				{
					// Rewards are parsed with Reward, so an unrecognised reward type string
					// becomes RewardType.Unknown instead of being dropped.
					Rewards.Add(Json.ToObject<Reward>(item));
				}
			}

			if (input.Contains(NameKey))
			{
				Name = input[NameKey].StringValue;
			}

			if (input.Contains(DescriptionKey))
			{
				Description = input[DescriptionKey].StringValue;
			}

			if (input.Contains(TypeKey))
			{
				// As with status, an unlisted type string leaves Type at its default value.
				switch (input[TypeKey].StringValue)
				{
					case "bet_amount": Type = MissionObjectiveType.BetAmount; break;
					case "win_amount": Type = MissionObjectiveType.WinAmount; break;
					case "total_spins": Type = MissionObjectiveType.TotalSpins; break;
					case "total_jackpots": Type = MissionObjectiveType.TotalJackpots; break;
					case "bonus_collection": Type = MissionObjectiveType.BonusCollection; break;
					case "consecutive_wins": Type = MissionObjectiveType.ConsecutiveWins; break;
					case "big_win_amount": Type = MissionObjectiveType.BigWinAmount; break;
					case "total_big_wins": Type = MissionObjectiveType.TotalBigWins; break;
					case "total_symbols": Type = MissionObjectiveType.TotalSymbols; break;
					case "total_winning_symbols": Type = MissionObjectiveType.TotalWinningSymbols; break;
					case "symbol_win_amount": Type = MissionObjectiveType.SymbolWinAmount; break;
				}
			}
		}

		#endregion

		#region Input Json document keys

		private const string InstanceIdKey = "instance_id";
		private const string StatusKey = "status";
		private const string TargetsKey = "targets";
		private const string LimitsKey = "limits";
		private const string ConditionsKey = "conditions";
		private const string RewardsKey = "rewards";
		private const string NameKey = "name";
		private const string DescriptionKey = "description";
		private const string TypeKey = "type";

		#endregion
	}
}
