/*
 * Holds the concrete bonus kinds and the Json helper that builds readable objects from JSON. Each
 * bonus Read calls its base reader first, so the common and scheduling fields are filled before
 * its own keys. The Json helpers create objects with new T() and call Read, and they turn JSON
 * arrays into lists, skipping null items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    #region Core Bonus implementation

    internal class CashbackBonus : Bonus, ICashbackBonus
    {
        public const string TypeId = "cashback_bonus";
        private const string MinCollectKey = "min_value";
        private const string MaxCollectKey = "max_value";
        
        public CashbackBonus()
		{}

        #region Implementation of ICashbackBonus

		public long MinCollectValue { get; private set; }

        public long MaxCollectValue { get; private set; }

        #endregion

        /// <summary>
        /// "min_value" and "max_value" are read without presence checks, so this reader expects
        /// both keys.
        /// </summary>
        public override void Read(IJSonObject input)
        {
            base.Read(input);
            
            MinCollectValue = input[MinCollectKey].Int64Value;
            MaxCollectValue = input[MaxCollectKey].Int64Value;
        }
    }

    internal class DailyReturnBonus : ScheduledBonus, IDailyReturnBonus {

        public const string TypeId = "daily_bonus";
        private const string TiersKey = "tiers";
        private const string VisitsKey = "visits";

        public DailyReturnBonus ()
		{}

		#region IDailyReturnBonus implementation

        public IEnumerable<IBonusTier> Tiers { get; private set; }

		public int VisitCount { get; private set; }

		#endregion

		/// <summary>
		/// Base.Read here is ScheduledBonus.Read, which also sets the expiry time. "tiers" and
		/// "visits" are read without presence checks.
		/// </summary>
		public override void Read (IJSonObject input)
		{
			base.Read (input);

            var tiers = new List<IBonusTier>();
            foreach (var tier in input[TiersKey].ArrayItems)
            {
                var item = new BonusTier();
                item.Read(tier);
                tiers.Add(item);
            }
            Tiers = tiers;
            VisitCount = input[VisitsKey].Int32Value;
		}
    }

    internal class FriendsBonus : ScheduledBonus, IFriendsBonus {

        public const string TypeId = "friends_bonus";
        private const string TiersKey = "tiers";
        private const string FriendsKey = "friends";

        public FriendsBonus ()
		{}

		#region IFriendsBonus implementation

        public IEnumerable<IBonusTier> Tiers { get; private set; }

		public int FriendsCount { get; private set; }

		#endregion

		/// <summary>
		/// Same shape as DailyReturnBonus, but the count comes from "friends" instead of "visits".
		/// </summary>
		public override void Read (IJSonObject input)
		{
			base.Read (input);

            var tiers = new List<IBonusTier>();
            foreach (var tier in input[TiersKey].ArrayItems)
            {
                var item = new BonusTier();
                item.Read(tier);
                tiers.Add(item);
            }
            Tiers = tiers;
            FriendsCount = input[FriendsKey].Int32Value;
		}
    }

    internal class FriendsReferralBonus : Bonus, IFriendsReferralBonus {

        public const string TypeId = "friends_referral_bonus";
        private const string PerFriendKey = "per_friend";
        private const string FriendCountKey = "number_of_friends";
        private const string FriendsKey = "friends";

        public FriendsReferralBonus ()
		{}

		#region IFriendsReferralBonus implementation

		public int PerFriend { get; private set; }

		public int NumberOfFriends { get; private set; }

		public IEnumerable<string> Friends { get; private set; }

		#endregion

		/// <summary>
		/// "per_friend", "number_of_friends" and the "friends" array are all read without presence
		/// checks. Each friend entry is kept as its string value.
		/// </summary>
		public override void Read (IJSonObject input)
		{
			base.Read (input);

			PerFriend = input[PerFriendKey].Int32Value;
			NumberOfFriends = input[FriendCountKey].Int32Value;

            var friends = new List<string>();
            foreach (var friend in input[FriendsKey].ArrayItems)
            {
                friends.Add(friend.StringValue);                
            }
            Friends = friends;
		}
    }

    internal class FacebookConnectBonus : Bonus, IFacebookConnectBonus {

        public const string TypeId = "facebook_connect_bonus";
        private const string DisplayAmountKey = "display_amount";

		public FacebookConnectBonus ()
		{}


		#region IFacebookConnectBonus implementation

		/// <summary>
		/// Ready only when there is a positive amount that hasn't been collected: Amount 500 with
		/// IsCollected false gives true, and Amount 0 gives false.
		/// </summary>
		public bool IsReady {
			get {
				return Amount > 0 && !IsCollected;
			}
		}

		public long DisplayAmount { get; private set; }

		#endregion

		public override void Read (IJSonObject input)
        {
            base.Read(input);

			// DisplayAmount stays 0 when the key is absent.
			if (input.Contains(DisplayAmountKey)) {
				DisplayAmount = input[DisplayAmountKey].Int64Value;
			}
        }
    }

    internal class SpinWheelBonus : ScheduledBonus, ISpinWheelBonus {

        public const string TypeId = "spin_wheel_bonus";
        private const string PrizesKey = "prizes";
        private const string PrizesArrayKey = "prizes_array";
        private const string SelectedPrizeKey = "selected_prize_index";

        #region Implementation of ISpinWheelBonus

        public IEnumerable<long> Prizes { get; private set; }

        public IEnumerable<ISpinWheelBonusPrize> PrizesArray { get; private set; }

        public int SelectedPrizeIndex { get; private set; }

        #endregion
        
        /// <summary>
        /// "prizes" and "selected_prize_index" are read without presence checks. "prizes_array" is
        /// optional.
        /// </summary>
        public override void Read(IJSonObject input)
        {
            base.Read(input);

            var list = new List<long>();
            foreach (var value in input[PrizesKey].ArrayItems)
            {
                list.Add(value.Int64Value);
            }
            Prizes = list;

            var prizesList = new List<ISpinWheelBonusPrize>();
            if (input.Contains(PrizesArrayKey))
            {
                foreach (var prize in input[PrizesArrayKey].ArrayItems)
                {
                    var item = new SpinWheelBonusPrize();
                    item.Read(prize);
                    prizesList.Add(item);
                }
            }
            // When "prizes_array" is missing, this is an empty read-only list rather than null.
            PrizesArray = prizesList.AsReadOnly();

            SelectedPrizeIndex = input[SelectedPrizeKey].Int32Value;
        }
    }

    internal class TimeBonus : ScheduledBonus, ITimeBonus {

        public const string TypeId = "time_bonus";
        private const string BarCountKey = "bars_count";
        private const string RecurrenceKey = "recurrence_interval";
        private const string CollectedAmountKey = "collected_amount";

        #region Implementation of ITimeBonus

        public int BarsCount { get; private set; }

        public int RecurrenceInterval { get; private set; }

        public long CollectedAmount { get; private set; }

        #endregion
        
        public override void Read(IJSonObject input)
        {
            base.Read(input);

            BarsCount = input[BarCountKey].Int32Value;
            RecurrenceInterval = input[RecurrenceKey].Int32Value;
            // CollectedAmount stays 0 when the key is absent.
            if (input.Contains(CollectedAmountKey))
            {
                CollectedAmount = input[CollectedAmountKey].Int64Value;
            }
        }

    }
    #endregion

    internal static class Json
    {
        /// <summary>
        /// Builds a T with its parameterless constructor and fills it through Read.
        /// </summary>
        public static T ToObject<T>(IJSonObject input) where T : class, IJSonReadable, new()
        {
            var output = new T();
            output.Read(input);
            return output;
        }


        public static IEnumerable<TAbstract> ToArray<TAbstract, TConcrete>(string key, IJSonObject input)
            where TConcrete : class, IJSonReadable, TAbstract, new()
        {
            return Json.ToArray<IEnumerable<TAbstract>, TAbstract, TConcrete>(key, input);
        }

		/// <summary>
		/// Returns null, not an empty list, when the key is missing or its value isn't an array.
		/// Null array items are skipped. The list is returned through an as cast, so T must be a
		/// type that List&lt;TAbstract&gt; converts to, such as IEnumerable or IList; for any other
		/// T the result is null.
		/// </summary>
		public static T ToArray<T, TAbstract, TConcrete>(string key, IJSonObject input) 
			where T : class, IEnumerable<TAbstract>
            where TConcrete : class, IJSonReadable, TAbstract, new()
        {
            if (input.Contains(key) && input[key].IsArray)
            {
                var list = new List<TAbstract>();
                foreach (var item in input[key].ArrayItems)
                {
                    if (!item.IsNull)
                    {
                        list.Add(Json.ToObject<TConcrete>(item));                       
                    }
                }

                return list as T;
            }

            return null;
        }

        public static IEnumerable<T> ToArrayPrimitive<T>(string key, IJSonObject input)
        {
            return Json.ToArrayPrimitive<IEnumerable<T>, T>(key, input);
        }
        
        /// <summary>
        /// Same rules as ToArray, but each item is converted with ToObjectValue instead of being
        /// built with Read.
        /// </summary>
        public static T ToArrayPrimitive<T, TPrimitive>(string key, IJSonObject input)
            where T: class, IEnumerable<TPrimitive>
        {
            if (input.Contains(key) && input[key].IsArray)
            {
                var list = new List<TPrimitive>();
                foreach (var item in input[key].ArrayItems)
                {
                    if (!item.IsNull)
                    {
                        list.Add(item.ToObjectValue<TPrimitive>());
                    }
                }

                return list as T;
            }

            return null;
        }
    }
}
