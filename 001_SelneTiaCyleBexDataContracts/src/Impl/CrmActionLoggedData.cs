/*
 * Reads a logged CRM action response. The base class reads its own part of the JSON, and then an
 * optional "user" sub-object is parsed into a Player and exposed as User.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmActionLoggedData : ErrorableData, ICrmActionLoggedData
    {
        #region Constants

        private const string UserKey = "user";

        #endregion

        #region Constructors

        public CrmActionLoggedData()
        {
        }

        #endregion

        #region ICrmActionLoggedData Members

        public IPlayer User { get; private set; }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            // If the "user" key is missing, or input is null at this point, User stays null.
            if (input != null && input.Contains(UserKey))
            {
                var player = new Player();
                player.Read(input[UserKey]);
                User = player;
            }
        }

        #endregion
    }
}
