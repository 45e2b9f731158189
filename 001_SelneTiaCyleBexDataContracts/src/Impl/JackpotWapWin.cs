/*
 * Reads a jackpot win as the base progressive win does, then marks its Type as Wap.
 */
using System;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotWapWin : InGameProgressiveJackpotWin
    {
        public JackpotWapWin()
        {
        }

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            // Type must be set after base.Read, because JackpotWin.Read first resets Type to
            // Default.
            Type = JackpotWinType.Wap;
        }
    }
}
