/*
 * Holds the state of one jackpot: template id, starting fund, current value, a scalable flag and
 * per-tier statuses, plus a timestamp supplied at construction rather than read from JSON. Read
 * fills the scalar fields from optional keys and appends one JackpotTierStatus per entry of the
 * instances array.
 */
using CodeTitans.JSon;
using System;
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotStatus : IJackpotStatus, IJSonReadable
    {
        private const string TemplateIdKey = "template_id";
        private const string StartingFundKey = "starting_fund";
        private const string ValueKey = "value";
        private const string JackpotTierStatusesKey = "instances";
        private const string ScalableKey = "scalable";

        /// <summary>
        /// Created once in the constructor and never replaced, so JackpotTierStatuses is never
        /// null; the property exposes this list itself, not a copy.
        /// </summary>
        private readonly List<IJackpotTierStatus> _jackpotTierStatuses;

        public JackpotStatus(DateTime? timestamp)
        {
            Timestamp = timestamp;
            _jackpotTierStatuses = new List<IJackpotTierStatus>();
        }

        public int TemplateId { get; private set; }
        public long StartingFund { get; private set; }
        public long Value { get; private set; }
        public bool IsScalable { get; private set; }
        public DateTime? Timestamp { get; }
        public ICollection<IJackpotTierStatus> JackpotTierStatuses { get { return _jackpotTierStatuses; } }

        public void Read(IJSonObject input)
        {
            if (input.Contains(TemplateIdKey))
            {
                TemplateId = input[TemplateIdKey].Int32Value;
            }

            if (input.Contains(StartingFundKey))
            {
                StartingFund = input[StartingFundKey].Int64Value;
            }

            if (input.Contains(ValueKey))
            {
                Value = input[ValueKey].Int64Value;
            }

            if (input.Contains(JackpotTierStatusesKey))
            {
                ReadJackpotTierStatuses(input[JackpotTierStatusesKey]);
            }

            // False both when the key is absent and when it is present but false.
            IsScalable = input.Contains(ScalableKey) && input[ScalableKey].BooleanValue;
        }

        private void ReadJackpotTierStatuses(IJSonObject input)
        {
            // Entries are appended, so calling Read twice on one object doubles the tier list
            // instead of replacing it.
            foreach (var item in input.ArrayItems)
            {
                var jackpotTierStatus = new JackpotTierStatus();
                jackpotTierStatus.Read(item);

                _jackpotTierStatuses.Add(jackpotTierStatus);
            }
        }
    }
}
