/*
 * Maps a JSON object to one of several bonus contract classes by reading its "type" string and
 * handing the whole object to Json.ToObject with the matching concrete class. The switch is the
 * only dispatch point: each listed type string picks exactly one class, and the result is returned
 * as IBonus. Input without a "type" key, or with a type string that matches no case, produces
 * null, so callers must check the result before using it.
 */
using CodeTitans.JSon;

using SelneTia.CyleBex.DataContracts.Tournaments.Impl;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal static class BonusFactory
    {
        #region Input Keys

        private const string TypeKey = "type";

        #endregion

        #region Public

        /// <summary>
        /// The concrete reader receives the same input object, including its type key. For example
        /// {"type": "mini_bonus"} yields a MiniBonus, while {"type": "something_else"} falls
        /// through every case and yields null.
        /// </summary>
        public static IBonus CreateFrom(IJSonObject input)
        {
            IBonus bonus = null;

            if (input.Contains(TypeKey))
            {
                // Matching is exact and case-sensitive, as with any C# string switch, so
                // "Mini_Bonus" matches no case and the method returns null.
                switch (input[TypeKey].StringValue)
                {
                    // A new bonus kind needs its own case here; without one, objects of that kind
                    // come back as null.
                    case "spin_wheel_bonus":
                        bonus = Json.ToObject<SpinWheelBonus>(input);
                        break;

                    case "friends_bonus":
                        bonus = Json.ToObject<FriendsBonus>(input);
                        break;

                    case "friends_referral_bonus":
                        bonus = Json.ToObject<FriendsReferralBonus>(input);
                        break;

                    case "cashback_bonus":
                        bonus = Json.ToObject<CashbackBonus>(input);
                        break;

                    case "daily_bonus":
                        bonus = Json.ToObject<DailyReturnBonus>(input);
                        break;

                    case "time_bonus":
                        bonus = Json.ToObject<TimeBonus>(input);
                        break;

                    case "facebook_connect_bonus":
                        bonus = Json.ToObject<FacebookConnectBonus>(input);
                        break;

                    case "level_up_bonus":
                        bonus = Json.ToObject<LevelUpBonus>(input);
                        break;

                    case "manual_other_bonus":
                        bonus = Json.ToObject<ManualOtherBonus>(input);
                        break;

                    case "manual_vip_weekly_bonus":
                        bonus = Json.ToObject<ManualVipWeeklyBonus>(input);
                        break;

                    case "manual_vip_discretionary_bonus":
                        bonus = Json.ToObject<ManualVipDiscretionaryBonus>(input);
                        break;

                    case "daily_reward_bonus":
                        bonus = Json.ToObject<DailyRewardBonus>(input);
                        break;

                    case "instant_reward_bonus":
                        bonus = Json.ToObject<InstantRewardBonus>(input);
                        break;

                    case "turbo_reward_bonus":
                        bonus = Json.ToObject<TurboRewardBonus>(input);
                        break;

                    case "lightning_bonus":
                        bonus = Json.ToObject<LightningBonus>(input);
                        break;

                    case "lightning_headstart_bonus":
                        bonus = Json.ToObject<LightningHeadStartBonus>(input);
                        break;

                    case "mini_bonus":
                        bonus = Json.ToObject<MiniBonus>(input);
                        break;
                }
            }

            return bonus;
        }

        #endregion
    }
}
