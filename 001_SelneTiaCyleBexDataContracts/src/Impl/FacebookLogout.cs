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
        /// The error state is read first; "user" is then required, unless an error was found: an
        /// error reply may come without it.
        /// </summary>
        public override void Read(IJSonObject input)
        {
            base.Read(input);

            if (Error == null || input.Contains(UserKey))
                User = Json.ToObject<Player>(input[UserKey]);
        }
    }
}
