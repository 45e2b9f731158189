/*
 * Reads one coin denomination from a JSON array by position rather than by key. The position of
 * each item in the array picks which property it fills, through the private field enum.
 */
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts
{
    public class CoinDenomination : ICoinDenomination
    {
		/// <summary>
		/// Values start at 0 and follow array order, so casting an item's index gives its field:
		/// [amount, available from, available to, visible, bet multiplier, bet-up index].
		/// </summary>
		private enum CoinDenomField
		{
            Amount = 0,
            AvailableFrom,
            AvailableTo,
            IsVisible,
            BetMultiplier,
            BetUpIndex
        }

		#region Implementation of ICoinDenomination

		public int Amount { get; private set; }

		public int AvailableFrom { get; private set; }

		public int AvailableTo { get; private set; }

		public bool IsVisble { get; private set; }

        public int? BetMultiplier { get; private set; }

        public int? BetUpIndex { get; private set; }

        #endregion

		#region Implementation of IJSonReadable

		public void Read(IJSonObject input)
        {
            // Input that is not an array leaves every property at its default.
            if (!input.IsArray)
            {
                return;
            }

            var index = 0;

            foreach (var item in input.ArrayItems)
            {
                // For example, [100, 1, 50, true] fills the first four properties and leaves
                // BetMultiplier and BetUpIndex null.
                switch ((CoinDenomField) index)
                {
                    case CoinDenomField.Amount:
                        Amount = item.Int32Value;
                        break;

                    case CoinDenomField.AvailableFrom:
                        AvailableFrom = item.Int32Value;
                        break;

                    case CoinDenomField.AvailableTo:
                        AvailableTo = item.Int32Value;
                        break;

                    case CoinDenomField.IsVisible:
                        IsVisble = item.BooleanValue;
                        break;

                    case CoinDenomField.BetMultiplier:
                        BetMultiplier = item.Int32Value;
                        break;

                    case CoinDenomField.BetUpIndex:
                        BetUpIndex = item.Int32Value;
                        break;

                    // Items past the sixth position fall here and are skipped.
                    default:
                        break;

                }

                index++;
            }
        }

        #endregion
    }
}
