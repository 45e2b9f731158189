/*
 * A jackpot tier that also carries its multi-tier type, read after the base tier fields.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotMtjTier : JackpotTier, IJackpotMtjTier
    {
        private const string MultiTieredTypeKey = "multitiered_type";

        public JackpotMtjTier(JackpotTemplateType type)
            : base(type)
        {}

        public MultiTierType MultiTierType { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            // An absent multitiered_type key is set to Unknown explicitly; a present one is mapped
            // by MultiTierTypeFactory.
            MultiTierType = input.Contains(MultiTieredTypeKey)
                ? MultiTierTypeFactory.Create(input[MultiTieredTypeKey].StringValue)
                : MultiTierType.Unknown;
        }
    }
}
