namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Reward set exposed by init data; this contract declares no members.
    /// </summary>
    public interface ILightningRewardSet
    {
    }
}
