using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// A bonus that is promised to a user once they reach a certain goal. i.e. Hit a big win onthe king wheel.
    /// </summary>
    internal abstract class ProgressionMeter : IProgressionMeter, IJSonReadable
    {
        private const string StatusKey = "status";
        private const string TargetTriggerKey = "target_trigger";
        private const string MeterIconKey = "meter_icon";
        private const string TargetValueKey = "target_value";
        private const string AccumulatedTargetValueKey = "accumulated_target_value";
        private const string TimeRemainingKey = "time_remaining";
        private const string ProgressionMeterIdKey = "id";
        private const string RewardAmountKey = "reward_amount";
        public const string RewardTypeKey = "reward_type";

        /// <summary>
        /// The reward type comes from the subclass, not from the JSON, so it cannot disagree with
        /// the concrete type.
        /// </summary>
        public ProgressionMeter(RewardType rewardType)
        {
            RewardType = rewardType;
        }

        #region Implementation of IProgressionMeter

        /// <summary>
        /// Gets the type of the reward.
        /// </summary>
        /// <value>The type of the reward.</value>
        public RewardType RewardType { get; private set; }

        /// <summary>
        /// Gets accumulated reward value.
        /// </summary>
        /// <value>Value.</value>
        public long AccumulatedCoins { get; private set; }

        /// <summary>
        /// Gets the accumulated target value.
        /// </summary>
        /// <value>The accumulated target value.</value>
        public long AccumulatedTargetValue { get; private set; }

        /// <summary>
        /// Gets the meter icon that is to be used when displaying this on the shake.
        /// </summary>
        /// <value>The meter icon.</value>
        public string MeterIcon { get; private set; }

        /// <summary>
        /// Gets the status of this meter.
        /// </summary>
        /// <value>The status.</value>
        public ProgressionMeterStatus Status { get; private set; }

        /// <summary>
        /// Gets the trigger.
        /// </summary>
        /// <value>The trigger.</value>
        public TargetTrigger TargetTrigger { get; private set; }

        /// <summary>
        /// Gets the target value.
        /// </summary>
        /// <value>The target value.</value>
        public long TargetValue { get; private set; }

        /// <summary>
        /// Gets the time remaining.
        /// </summary>
        /// <value>The time remaining.</value>
        public long TimeRemaining { get; private set; }

        /// <summary>
        /// Gets the amount.
        /// </summary>
        /// <value>The amount.</value>
        public long Amount { get; private set; }

        /// <summary>
        /// Gets the unique id for this Progression meter.
        /// </summary>
        /// <value>The id.</value>
        public int Id { get; private set; }

        /// <summary>
        /// All keys are optional; absent values keep their defaults, so numbers read as 0.
        /// </summary>
        public virtual void Read(IJSonObject input)
        {
            if (input.Contains(StatusKey))
            {
                // A missing status leaves the default value; an unrecognised one maps to Unknown.
                Status = ToStatus(input[StatusKey].StringValue);
            }

            // Reset to None first so a missing trigger key is told apart from an unrecognised
            // string, which gives Unknown.
            TargetTrigger = TargetTrigger.None;
            if (input.Contains(TargetTriggerKey))
            {
#pragma warning disable 618
                TargetTrigger = TargetTriggerFactory.ToTrigger(input[TargetTriggerKey].StringValue);
#pragma warning restore 618
            }

            if (input.Contains(MeterIconKey))
            {
                MeterIcon = input[MeterIconKey].StringValue;
            }

            // AccumulatedCoins is never read from JSON here, only AccumulatedTargetValue.
            if (input.Contains(AccumulatedTargetValueKey))
            {
                AccumulatedTargetValue = input[AccumulatedTargetValueKey].Int64Value;
            }

            if (input.Contains(TargetValueKey))
            {
                TargetValue = input[TargetValueKey].Int64Value;
            }

            if (input.Contains(TimeRemainingKey))
            {
                TimeRemaining = input[TimeRemainingKey].Int64Value;
            }

            if (input.Contains(RewardAmountKey))
            {
                Amount = input[RewardAmountKey].Int64Value;
            }

            if (input.Contains(ProgressionMeterIdKey))
            {
                Id = input[ProgressionMeterIdKey].Int32Value;
            }
        }

        /// <summary>
        /// Exact string match; any other value, including null, gives Unknown.
        /// </summary>
        private static ProgressionMeterStatus ToStatus(string statusString)
        {
            switch (statusString)
            {
                case "in_progress":
                    return ProgressionMeterStatus.InProgress;

                case "completed":
                    return ProgressionMeterStatus.Complete;
            }

            return ProgressionMeterStatus.Unknown;
        }
    }

    #endregion
}
