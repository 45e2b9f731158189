using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Contains the details for a reward bonus winning user.
    /// </summary>
    internal class RewardBonusWinningUser : IRewardBonusWinningUser, CodeTitans.JSon.IJSonReadable
    {
        /// <summary>
        /// Gets the name of this user.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the image for this user.
        /// </summary>
        public string Image { get; private set; }
        /// <summary>
        /// The game account id of the winning user.
        /// </summary>
        public string GameAccountId { get; private set; }

        /// <summary>
        /// Reads the data from the specified JSON object for this class
        /// </summary>
        /// <param name="input"></param>
        public void Read(CodeTitans.JSon.IJSonObject input)
        {
            // Each field is optional and stays null when missing.
            if (input.Contains("name"))
            {
                Name = input["name"].StringValue;
            }
            if (input.Contains("image"))
            {
                Image = input["image"].StringValue;
            }
            // The game account id is read as a string here, not a number.
            if (input.Contains("game_account_id"))
            {
                GameAccountId = input["game_account_id"].StringValue;
            }
        }
    }
}
