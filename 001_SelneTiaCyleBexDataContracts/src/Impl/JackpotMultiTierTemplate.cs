/*
 * Reads a multi-tier jackpot template: the base template fields, then a list of mobile assets, a
 * list of tiers and an optional assets XML string. Both lists are built fresh on every Read and
 * exposed as read-only wrappers, so they are empty rather than null when their keys are missing,
 * and callers cannot add to them.
 */
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotMultiTierTemplate : JackpotTemplate, IJackpotMultiTierTemplate
    {
        private const string MobileAssetsKey = "assets_mobile";
        private const string TiersKey = "multitiers";
        private const string AssetsXmlKey = "assets_xml";

        public JackpotMultiTierTemplate() : base(JackpotTemplateType.MultiTier)
        {}
        
        public ICollection<IJackpotMobileAsset> MobileAssets { get; private set;}
        public ICollection<IJackpotMtjTier> Tiers { get; private set; }
        public string AssetsXml { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            var mobileAssets = new List<IJackpotMobileAsset>();
            if(input.Contains(MobileAssetsKey))
            {
                foreach (var item in input[MobileAssetsKey].ArrayItems)
                {
                    var mobileAsset = new JackpotMobileAsset();
                    mobileAsset.Read(item);

                    mobileAssets.Add(mobileAsset);
                }
            }
            MobileAssets = mobileAssets.AsReadOnly();

            var tiers = new List<IJackpotMtjTier>();
            if(input.Contains(TiersKey))
            {
                foreach (var item in input[TiersKey].ArrayItems)
                {
                    // Each tier is constructed with this template's Type before it reads its own
                    // fields.
                    var tier = new JackpotMtjTier(Type);
                    tier.Read(item);

                    tiers.Add(tier);
                }
            }
            Tiers = tiers.AsReadOnly();

            // Unlike the two lists, AssetsXml stays null when its key is absent.
            if(input.Contains(AssetsXmlKey))
            {
                AssetsXml = input[AssetsXmlKey].StringValue;
            }
        }
    }
}
