using System.Collections.Generic;
using SelneTia.CyleBex.Domain.Jackpots.v2.Impl;

#if !MODULES_DONE
using System;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.DataContracts.Assets;
#endif

namespace SelneTia.CyleBex.Domain.Jackpots.v2
{
    public class AssetsProvider
    {
        private readonly ICollection<IJackpotMobileAsset> EmptyAssets = new List<IJackpotMobileAsset>();
        private IDictionary<int, IAssetPackManifest> _cachedManifests;
        private IDictionary<int, Jackpot> _jackpots;

        public AssetsProvider()
        {
            
        }
#if !MODULES_DONE
        public Func<string, IAssetPackManifest> ManifestParser;
#endif

        internal IDictionary<int, Jackpot> Jackpots
        {
            get { return _jackpots; }
            set
            {
                _jackpots = value;
                _cachedManifests = new Dictionary<int, IAssetPackManifest>();
            }
        }
#if !MODULES_DONE
        public IAssetPackManifest GetAssetPackManifest(int templateId)
        {
            if (_cachedManifests.ContainsKey(templateId))
            {
                return _cachedManifests[templateId];
            }

            Jackpot jackpot;
            if (ManifestParser != null && Jackpots.TryGetValue(templateId, out jackpot))
            {
                var multiTierTemplate = jackpot.Template as IJackpotMultiTierTemplate;
                if (multiTierTemplate != null)
                {
                    _cachedManifests[templateId] = ManifestParser.Invoke(multiTierTemplate.AssetsXml);
                    return _cachedManifests[templateId];
                }
            }

            return null;
        }
#endif
        public ICollection<IJackpotMobileAsset> GetMobileAssets(int templateId)
        {
            Jackpot jackpot;
            if (Jackpots.TryGetValue(templateId, out jackpot))
            {
                var multiTierTemplate = jackpot.Template as IJackpotMultiTierTemplate;
                if (multiTierTemplate != null)
                    return multiTierTemplate.MobileAssets;
            }
            return EmptyAssets;
        }
    }
}
