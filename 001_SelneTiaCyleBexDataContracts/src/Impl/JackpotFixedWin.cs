/*
 * Reads a jackpot win with all the in-game progressive fields, then marks its Type as Fixed.
 */
using System;
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts.Impl;

internal class JackpotFixedWin : InGameProgressiveJackpotWin
{
    public JackpotFixedWin() 
    {}

    public override void Read(IJSonObject input)
    {
        base.Read(input);

        // Set after base.Read, so Fixed is the value left once Read returns.
        Type = JackpotWinType.Fixed;
    }
}
