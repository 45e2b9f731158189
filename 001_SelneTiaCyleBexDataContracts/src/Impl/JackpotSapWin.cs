/*
 * Reads a jackpot win with all the in-game progressive fields, then sets Type to Sap after the
 * base read so that value is the one kept.
 */
using System;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotSapWin : InGameProgressiveJackpotWin
    {
        public JackpotSapWin()
        {}

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            Type = JackpotWinType.Sap;
        }
    }
}
