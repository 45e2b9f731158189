/*
 * Winning user record: display name, image and game account id.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IRewardBonusWinningUser
    {
        string Name { get; }
        string Image { get; }
        string GameAccountId { get; }
    }
}
