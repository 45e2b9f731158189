/*
 * Defines three reward bonus kinds that differ only in their TypeId string and interface. They
 * share an abstract RewardBonus, which first reads the scheduling fields through ScheduledBonus,
 * then the recurrence interval and the prize lists.
 */
using System.Collections.Generic;
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class InstantRewardBonus : RewardBonus, IInstantRewardBonus
    {
        public const string TypeId = "instant_reward_bonus";
    }
    class TurboRewardBonus : RewardBonus, ITurboRewardBonus
    {
        public const string TypeId = "turbo_reward_bonus";
    }
    class DailyRewardBonus : RewardBonus, IDailyRewardBonus
    {
        public const string TypeId = "daily_reward_bonus";
    }

    internal abstract class RewardBonus : ScheduledBonus, IRewardBonus
    {
        public IEnumerable<ICoinRewardPrizeValue> Prizes { get; private set; }
        public IEnumerable<ICoinRewardPrizeValue> CollectedPrizes { get; private set; }
        public int RecurrenceInterval { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            RecurrenceInterval = input["recurrence_interval"].Int32Value;
            // recurrence_interval and prizes are read with no presence check. collected_prizes is
            // optional, and when it is absent CollectedPrizes stays null rather than empty.
            Prizes = ParsePrizes(input["prizes"].ArrayItems);

            if (input.Contains("collected_prizes"))
            {
                CollectedPrizes = ParsePrizes(input["collected_prizes"].ArrayItems);
            }
        }

        private static IEnumerable<ICoinRewardPrizeValue> ParsePrizes(IEnumerable<IJSonObject> input)
        {
            var prizes = new List<ICoinRewardPrizeValue>();
            
            foreach (var jsonPrize in input)
            {
                // CoinRewardPrizeValue.Create can return null for an entry, and those entries are
                // dropped. For example, three entries where one gives null produce two prizes.
                var prize = CoinRewardPrizeValue.Create(jsonPrize);
                if (prize != null)
                {
                    prizes.Add(prize);
                }
            }

            return prizes;
        }
    }
}
