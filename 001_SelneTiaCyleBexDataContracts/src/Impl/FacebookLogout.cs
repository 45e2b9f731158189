using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class FacebookLogout : ErrorableData, IFacebookLogout
    {
        private const string UserKey = "user";

        public FacebookLogout()
        {
        }

        public IPlayer User { get; private set; }

        /// <summary>
        /// The error state is read first; "user" is then required and read even when an error was
        /// found.
        /// </summary>
        public override void Read(IJSonObject input)
        {
            base.Read(input);

            User = Json.ToObject<Player>(input[UserKey]);
        }
    }
}
