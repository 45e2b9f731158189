/*
 * Collection of jackpot wins that are queried and consumed by win type, singly or in bulk. It
 * offers try-style access to the current win and a WinsUpdated event.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts;

namespace SelneTia.CyleBex.Domain.Jackpots
{
    public interface IJackpotWinCollection
    {
        event Action WinsUpdated;
        void ConsumeWin<T>(T win) where T : IJackpotWin;
        void ConsumeWins<T>(IEnumerable<T> wins) where T : IJackpotWin;
        ICollection<T> GetJackpotWins<T>() where T : IJackpotWin;        
        bool TryGetCurrentWin<T>(out T win) where T : IJackpotWin;
        bool HasWins<T>() where T : IJackpotWin;
    }
}
