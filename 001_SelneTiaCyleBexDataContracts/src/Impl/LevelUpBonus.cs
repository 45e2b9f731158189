/*
 * Reads a level-up bonus, which adds an optional level delta to the common bonus fields.
 */
using System;
using CodeTitans.JSon;
using SelneTia.CyleBex.Core.Logging;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class LevelUpBonus : Bonus, ILevelUpBonus
    {
        public const string TypeId = "level_up_bonus";
        private const string LevelDeltaKey = "level_delta";

        public LevelUpBonus()
        { }

        #region ILevelUpBonus implementation

        public int? LevelDelta { get; private set; }

        /// <summary>
        /// For example, a delta of 2 gives true, while 0, a negative value or null gives false.
        /// </summary>
        public bool HasLevelledUp { get { return LevelDelta.HasValue && LevelDelta.Value > 0; } }

        #endregion

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            // Reset before reading, so a missing or JSON-null "level_delta" yields null even if an
            // earlier read set a value.
            LevelDelta = null;
            if (input.Contains(LevelDeltaKey) && !input[LevelDeltaKey].IsNull)
            {
                LevelDelta = input[LevelDeltaKey].Int32Value;
            }
        }
    }
}
