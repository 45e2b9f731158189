/*
 * Reads a reward prize value. The static Create method picks the concrete class from the "type"
 * key: coins or vault. The vault subclass reuses the coin reader on a nested object and adds its
 * vault fields.
 */
using System;
using System.Linq;
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
	internal class CoinRewardPrizeValue : ICoinRewardPrizeValue, IJSonReadable
	{
        #region common properties

        public long MultipliedValue { get; private set; }

		public long Value { get; set; }
		
        public virtual RewardPrizeType Type
        {
            get { return RewardPrizeType.Coins; }
        }

        #endregion

        public bool ShowWinPopup { get; private set; }		
		
        public virtual void Read (IJSonObject input)
        {
            // "multiplied_value" is read as a double and rounded to the nearest long, so 12.6
            // becomes 13. By contrast, "value" is read directly as Int64.
            MultipliedValue = (long)System.Math.Round(input["multiplied_value"].DoubleValue);
            Value = input["value"].Int64Value;
            
            if (input.Contains("show_win_popup"))
            {
                ShowWinPopup = input["show_win_popup"].BooleanValue;
			}
        }

        /// <summary>
        /// An unrecognised type is logged and returns null, so callers must handle a null prize.
        /// </summary>
        public static CoinRewardPrizeValue Create(IJSonObject input)
        {
			switch (input["type"].StringValue)
            {
				case "coins":
                   return Json.ToObject<CoinRewardPrizeValue>(input);

				case "vault":
                   return Json.ToObject<VaultRewardPrizeValue>(input);

				default:
                    Log.Warn(String.Empty, "Unexpected reward type {0}", input["type"]);
					return null;
			}            
        }
    }

	internal class VaultRewardPrizeValue : CoinRewardPrizeValue, IVaultRewardPrizeValue
	{
		private const string IncrementPerMinuteMinKey = "increment_per_minute_min";
        private const string MaxBalanceKey = "max_balance";
        
        public int Id { get; private set; }

        public long IncrementPerMinuteMin { get; private set; }

        public long MaxBalance { get; private set; }

		public DateTime ReceivedAt { get; set; }

		public override void Read (IJSonObject input)
		{
            // Vault fields sit inside a nested "value" object. The base reader runs on that inner
            // object, so its own "value" and "multiplied_value" keys come from one level down.
            IJSonObject val = input["value"];
            base.Read(val);
            Id = val["id"].Int32Value;
            if (val.Contains(IncrementPerMinuteMinKey))
            {
				IncrementPerMinuteMin = val[IncrementPerMinuteMinKey].Int64Value;
			}

			if (val.Contains(MaxBalanceKey))
			{
				MaxBalance = val[MaxBalanceKey].Int64Value;
			}

			// Receipt time is stamped in UTC when the JSON is parsed, not taken from the payload.
			ReceivedAt = DateTime.UtcNow;
		}

		public override RewardPrizeType Type {
			get {
				return RewardPrizeType.Vault;
			}
		}
	}
}
