/*
 * Reads an account's blocked flag and display text from the "blocked" and "display_text" members,
 * both indexed directly without a presence check.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class AccountStatus : IAccountStatus
    {

        public AccountStatus()
        {
        }

        public bool Blocked { get; private set; }

        public string DisplayText { get; private set; }

        public void Read(IJSonObject input)
        {
            Blocked = input["blocked"].BooleanValue;
            DisplayText = input["display_text"].StringValue;
        }
    }
}
