/*
 * Parses an install response by building a Player from its required "user" node and exposing it as
 * User.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class InstallData : IInstallData, IJSonReadable
    {
        private const string UserKey = "user";

        public IPlayer User { get; private set; }

        public void Read(IJSonObject input)
        {
            var player = new Player();
            player.Read(input[UserKey]);
            User = player;
        }
    }
}
