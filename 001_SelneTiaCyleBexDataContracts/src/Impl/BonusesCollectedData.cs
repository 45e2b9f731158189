/*
 * Parses a JSON reply holding the fields handled by the ErrorableData base, an optional player
 * under "user" and an optional list of bonuses built by BonusFactory. Bonus entries the factory
 * returns null for are logged as warnings and left out of the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CodeTitans.JSon;

using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class BonusesCollectedData : ErrorableData, IBonusesCollectedData
    {
        public BonusesCollectedData()
        {
        }

        public IPlayer User { get; private set; }

        public IEnumerable<IBonus> Bonuses { get; private set; }

        public override void Read(IJSonObject input)
        {
            // The base reads its part before the null check below, so it also receives a null
            // input.
            base.Read(input);

            if (input != null)
            {
                const string UserKey = "user";
                const string BonusesKey = "bonuses";

                if (input.Contains(UserKey))
                {
                    var player = new Player();
                    player.Read(input[UserKey]);
                    User = player;
                }

                // Bonuses stays null when the key is absent. It becomes an empty list when the key
                // is present but every entry is unsupported.
                if (input.Contains(BonusesKey))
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
}
