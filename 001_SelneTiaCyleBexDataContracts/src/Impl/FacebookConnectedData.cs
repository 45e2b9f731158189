using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class FacebookConnectedData : ErrorableData, IFacebookConnectedData
    {
        private const string UserKey = "user";

        public FacebookConnectedData()
        {
        }

        public IPlayer User { get; private set; }

        /// <summary>
        /// The error state is read first; "user" is then required unless an error was
        /// found, as in FacebookLogout.
        /// </summary>
        public override void Read(IJSonObject input)
        {
            base.Read(input);

            if (Error == null || input.Contains(UserKey))
                User = Json.ToObject<Player>(input[UserKey]);
        }
    }
}
