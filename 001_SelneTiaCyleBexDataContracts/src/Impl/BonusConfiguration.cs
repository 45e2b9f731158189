/*
 * Reads the single level_up_collect_enabled flag, indexed directly, from the bonuses object that
 * Configuration passes in.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class BonusConfiguration : IBonusConfiguration
    {
        public BonusConfiguration()
        {
        }

        public bool LevelUpCollectEnabled { get; private set; }

        public void Read(IJSonObject input)
        {
            LevelUpCollectEnabled = input["level_up_collect_enabled"].BooleanValue;
        }
    }
}
