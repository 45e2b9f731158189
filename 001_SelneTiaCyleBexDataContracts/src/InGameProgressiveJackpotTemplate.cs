/*
 * Reads an in-game progressive jackpot template: the base template fields, then one JackpotTier
 * per jackpot_tiers entry, each built with the template's Type.
 */
using System.Collections.Generic;
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts.Impl;

namespace SelneTia.CyleBex.DataContracts
{
    internal class InGameProgressiveJackpotTemplate : JackpotTemplate, IInGameProgressiveJackpotTemplate
    {
        private const string TiersKey = "jackpot_tiers";

        public InGameProgressiveJackpotTemplate(JackpotTemplateType type)
            : base(type)
        {}

        public ICollection<IJackpotTier> Tiers { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            
            var tiers = new List<IJackpotTier>();
            if (input.Contains(TiersKey))
            {
                foreach (var item in input[TiersKey].ArrayItems)
                {
                    var tier = new JackpotTier(Type);
                    tier.Read(item);

                    tiers.Add(tier);
                }
            }

            // Wrapped read-only and assigned even when the key is missing, so Tiers is an empty
            // list rather than null.
            Tiers = tiers.AsReadOnly();
        }
    }
}
