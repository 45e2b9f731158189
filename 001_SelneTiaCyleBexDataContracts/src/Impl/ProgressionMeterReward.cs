using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// Defines a progression meter reward.
    /// </summary>
    internal class ProgressionMeterReward : IProgressionMeterReward, IJSonReadable
    {
        private const string ProgressionMeterIdKey = "progression_meter_id";
        private const string UncollectedRewardIdKey = "uncollected_reward_id";
        private const string AmountKey = "amount";
        private const string TargetTriggerKey = "target_trigger";
        private const string MeterIconKey = "meter_icon";
        private const string RewardTypeKey = "reward_type";

        #region Implementation of IProgressionMeterReward

        /// <summary>
        /// Gets the amount.
        /// </summary>
        /// <value>The amount.</value>
        public long Amount { get; private set; }

        /// <summary>
        /// Gets the progression meter id.
        /// </summary>
        /// <value>The progression meter id.</value>
        public int ProgressionMeterId { get; private set; }

        /// <summary>
        /// Gets the uncollected reward id.
        /// </summary>
        /// <value>The uncollected reward id.</value>
        public int UncollectedRewardId { get; private set; }

        /// <summary>
        /// Gets the trigger.
        /// </summary>
        /// <value>The trigger.</value>
        public TargetTrigger Trigger { get; private set; }

        /// <summary>
        /// Gets the meter icon.
        /// </summary>
        /// <value>The meter icon.</value>
        public string MeterIcon { get; private set; }

        /// <summary>
        /// Gets the type of the reward.
        /// </summary>
        /// <value>The type of the reward.</value>
        public RewardType RewardType { get; private set; }

        #endregion

        #region Implementation of IJSonReadable

        /// <summary>
        /// All six keys are required; none is checked with Contains before reading.
        /// </summary>
        public virtual void Read(IJSonObject input)
        {
            ProgressionMeterId = input[ProgressionMeterIdKey].Int32Value;
            UncollectedRewardId = input[UncollectedRewardIdKey].Int32Value;
            Amount = input[AmountKey].Int64Value;
            MeterIcon = input[MeterIconKey].StringValue;

#pragma warning disable 618
            // Unlike ProgressionMeter, a missing trigger here is not defaulted to None.
            Trigger = TargetTriggerFactory.ToTrigger(input[TargetTriggerKey].StringValue);
#pragma warning restore 618

            RewardType = Reward.ConvertType(input[RewardTypeKey].StringValue);
        }

        #endregion
    }
}
