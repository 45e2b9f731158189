using System;
using System.Collections.Generic;
using System.Linq;
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    #region Manual Bonus

    /// <summary>
    /// Bonus that got manually awarded to the user by the staff
    /// </summary>
    internal abstract class ManualBonus: Bonus, IManualBonus
    {
        /// <summary>
        /// Manual bonuses carry no extra fields and are read entirely by Bonus.
        /// </summary>
        protected ManualBonus()
		{}

        #region Implementation of IManualBonus
        
        /// <summary>
        /// Manual bonus is ready whenever it has an amount
        /// </summary>
        public bool IsReady 
		{
			get
			{
				// Collection state is not considered, unlike FacebookConnectBonus.IsReady.
				return Amount > 0;
			}
		}

        #endregion
    }

    /// <summary>
    /// Discretionary bonus that is being given by the staff
    /// </summary>
    internal class ManualVipDiscretionaryBonus : ManualBonus, IManualVipDiscretionaryBonus
    {
		public const string TypeId = "manual_vip_discretionary_bonus";

		public ManualVipDiscretionaryBonus()
		{}
    }

	/// <summary>
	/// Weekly bonus that is being given by the staff
	/// </summary>
	internal class ManualVipWeeklyBonus : ManualBonus, IManualVipWeeklyBonus
	{
		public const string TypeId = "manual_vip_weekly_bonus";

		public ManualVipWeeklyBonus()
		{}
	}

	/// <summary>
	/// Any other vip bonus that is being given by the staff
	/// </summary>
	internal class ManualOtherBonus : ManualBonus, IManualOtherBonus
	{
		public const string TypeId = "manual_other_bonus";

		public ManualOtherBonus()
		{}
	}

	#endregion

	/// <summary>
	/// Bonus update push message. The bonus status is read from the same top-level object.
	/// </summary>
	internal class BonusUpdateNotification : IBonusUpdateNotification, IJSonReadable
	{
		#region IBonusUpdateNotification implementation

        public IBonusesStatus BonusesStatus { get; private set; }

        public ICollection<IVaultInstance> VaultInstances { get; private set; }

        public IRewardBonusWinInfo WinInfo { get; private set; }

        #endregion

		private const String VaultInstancesKey = "vault_instances";
        private const string WinInfoKey = "win_info";

		#region Implementation of IJSonReadable

        public void Read (IJSonObject input)
        {
			var bonusStatus = new BonusesStatus();
			bonusStatus.Read(input);
            BonusesStatus = bonusStatus;

            // VaultInstances stays null, not empty, when "vault_instances" is absent.
            if (input.Contains(VaultInstancesKey))
            {
                var instances = new List<IVaultInstance>();

                foreach (var instance in input[VaultInstancesKey].ArrayItems)
                {
                    if (instance == null)
                    {
                        continue;
                    }

                    instances.Add(Json.ToObject<VaultInstance>(instance));
                }
                VaultInstances = instances.AsReadOnly();
            }

            // WinInfo stays null when "win_info" is absent.
            if (input.Contains(WinInfoKey))
            {
                WinInfo = Json.ToObject<RewardBonusWinInfo>(input[WinInfoKey]);
            }
        }

		#endregion
	}
}
