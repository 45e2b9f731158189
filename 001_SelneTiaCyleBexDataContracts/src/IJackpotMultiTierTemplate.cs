/*
 * Multi-tier jackpot template that holds mobile assets, MultiTierType-tagged tiers and an assets
 * XML string.
 */
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts
{
    public interface IJackpotMultiTierTemplate : IJackpotTemplate
    {
        ICollection<IJackpotMobileAsset> MobileAssets { get; }
        ICollection<IJackpotMtjTier> Tiers { get; }
        string AssetsXml { get; }
    }
}
