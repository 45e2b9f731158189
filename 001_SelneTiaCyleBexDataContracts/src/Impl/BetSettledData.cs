/*
 * Reads a bet-settled reply through the after-spin base reader and adds an optional global vault
 * object.
 */
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class BetSettledData : AfterSpinUpdateData, IBetSettledData
    {
        private const string GlobalVaultKey = "global_vault";

        public BetSettledData()
        { }

        #region Implementation of IBetSettledData

        public IGlobalVault GlobalVault { get; private set; }

        #endregion

        public override void Read(IJSonObject input)
        {
            // A null input returns before the base reader runs, leaving every property unset.
            if (input == null)
            {
                return;
            }

            base.Read(input);

            // GlobalVault stays null when the key is absent.
            if (input.Contains(GlobalVaultKey)) {
                var globalVault = new GlobalVault();
                globalVault.Read(input[GlobalVaultKey]);
                GlobalVault = globalVault;
            }
        }
    }
}
