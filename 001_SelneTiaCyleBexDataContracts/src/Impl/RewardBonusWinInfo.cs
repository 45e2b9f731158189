using System.Collections.Generic;
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// Contains the bonus type and the list of prizes that have been granted to the player.
    /// </summary>
    internal class RewardBonusWinInfo : IRewardBonusWinInfo, IJSonReadable
    {
        private const string TypeKey = "bonus_type";
        private const string PrizesKey = "prizes";
        private const string UserKey = "user";

        /// <summary>
        /// Gets the bonus type.
        /// </summary>
        public BonusType Type { get; private set; }

        /// <summary>
        /// Gets the list of prizes for this win event.
        /// </summary>
        public IEnumerable<ICoinRewardPrizeValue> Prizes { get; private set; }

        /// <summary>
        /// Gets the winning user data
        /// </summary>
        public IRewardBonusWinningUser User { get; private set; }


        /// <summary>
        /// Reads the data from the specified JSON object for this class
        /// </summary>
        public void Read(IJSonObject input)
        {
            // A missing bonus_type leaves Type at the enum default.
            if (input.Contains(TypeKey))
            {
                Type = Bonus.GetType(input[TypeKey].StringValue);
            }

            var prizes = new List<ICoinRewardPrizeValue>();

            // prizes is required; a missing key throws.
            foreach(var jsonPrize in input[PrizesKey].ArrayItems)
            {
                var prize = CoinRewardPrizeValue.Create(jsonPrize);
                // Prizes Create cannot build are dropped.
                if (prize != null)
                {
                    prizes.Add(prize);
                }    
            }
            Prizes = prizes;

            // User stays null when the key is absent.
            if (input.Contains(UserKey))
            {
                User = Json.ToObject<RewardBonusWinningUser>(input[UserKey]);
            }
        }
    }
}
