/*
 * Reads the reply to collecting a jackpot win: the shared error fields, an optional user and an
 * optional coin count.
 */
using CodeTitans.JSon;
using System;
using System.Linq;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotWinCollectedData : ErrorableData, IJackpotWinCollectedData, IErrorableData
    {
        private const string UserKey = "user";
        private const string CollectedCoinsKey = "collected_coins";

        public JackpotWinCollectedData()
        {
        }

        public IPlayer User { get; private set; }

        public long? CollectedCoins { get; private set; }

        public override void Read(IJSonObject input)
        {
            // A null input returns before base.Read runs, so nothing is read and every property
            // stays unset.
            if (input == null)
            {
                return;
            }

            base.Read(input);

            if (input.Contains(UserKey))
            {
                var user = new Player();
                user.Read(input[UserKey]);
                User = user;
            }

            if (input.Contains(CollectedCoinsKey))
            {
                // CollectedCoins is nullable, so it stays null when the key is absent and can be
                // told apart from a real zero.
                CollectedCoins = input[CollectedCoinsKey].Int64Value;
            }
        }
    }
}
