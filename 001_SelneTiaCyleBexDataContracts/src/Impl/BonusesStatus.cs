/*
 * Reads a JSON reply carrying the ErrorableData fields and a bonuses array. Each entry goes
 * through BonusFactory, and entries it returns null for are logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CodeTitans.JSon;

using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class BonusesStatus : ErrorableData, IBonusesStatus
    {
        private const string BonusesKey = "bonuses";

        public BonusesStatus()
        {
        }

        public IEnumerable<IBonus> Bonuses { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            // Bonuses stays null when input is null or has no bonuses key. An array holding only
            // unsupported entries yields an empty list instead.
            if ((input != null) && input.Contains(BonusesKey))
            {
                var bonuses = new List<IBonus>();
                foreach (var bonusData in input[BonusesKey].ArrayItems)
                {
                    var bonus = BonusFactory.CreateFrom(bonusData);
                    if (bonus != null)
                        bonuses.Add(bonus);
                    else
                    {
                        Log.Warn(this, "Not supported bonus [{0}]", bonusData.ToString());
                    }
                }
                Bonuses = bonuses;
            }
        }
    }
}
