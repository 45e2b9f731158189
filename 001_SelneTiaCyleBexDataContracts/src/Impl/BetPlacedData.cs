/*
 * Reads a bet-placed reply: the errorable fields through the base class, then an optional player
 * object.
 */
using System;
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class BetPlacedData : ErrorableData, IBetPlacedData
    {
        private const string UserKey = "user";

        public BetPlacedData()
        { }

        #region Implementation of IBetPlacedData
        public IPlayer User { get; private set; }
        #endregion

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            // User stays null unless the input is non-null and has a "user" entry.
            if (input != null && input.Contains(UserKey))
            {
                var player = new Player();
                player.Read(input[UserKey]);
                User = player;
            }
        }
    }
}
