/*
 * Reads the base jackpot win fields and then sets Type to Single, which is the value left after
 * Read.
 */
using System;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotSingleWin : JackpotWin, IJackpotSingleWin
    {
        public JackpotSingleWin() 
        {}

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            Type = JackpotWinType.Single;
        }
    }
}
