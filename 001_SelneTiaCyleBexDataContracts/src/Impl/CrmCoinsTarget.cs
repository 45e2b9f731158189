/*
 * Parses a CRM target that grants coins. The shared CrmTarget fields are read first; then Type is
 * tagged CoinsCrmTarget and "coins_amount" is read as a 64-bit value.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmCoinsTarget : CrmTarget, ICrmCoinsTarget
    {
        private const string CoinsAmountKey = "coins_amount";

        public CrmCoinsTarget()
        {
        }

        #region ICrmCoinsTarget Members

        public long CoinsAmount { get; private set; }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            Type = CrmTargetType.CoinsCrmTarget;

            // Without this key, CoinsAmount keeps its default of 0.
            if (input.Contains(CoinsAmountKey))
            {
                CoinsAmount = input[CoinsAmountKey].Int64Value;
            }
        }

        #endregion
    }
}
