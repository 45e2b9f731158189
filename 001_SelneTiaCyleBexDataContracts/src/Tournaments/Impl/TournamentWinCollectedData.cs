/*
 * Reads the reply to a tournament win collection: first the ErrorableData fields, then the user.
 */
using CodeTitans.JSon;

using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts.Tournaments.Impl
{
    internal class TournamentWinCollectedData : ErrorableData, ITournamentWinCollectedData
    {
        #region ITournamentWinCollectedData

        public IPlayer User { get; private set; }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            // A null input returns at once, leaving both the base fields and User unset.
            if (input == null)
            {
                return;
            }

            base.Read(input);

            // The user is read from the nested "user" key when present, and otherwise from the
            // whole input object, so both reply shapes produce a Player.
            User = input.Contains(UserKey) ? Json.ToObject<Player>(input[UserKey]) : Json.ToObject<Player>(input);
        }

        #endregion

        #region Input Keys Map

        private const string UserKey = "user";

        #endregion
    }
}
