/*
 * End location read from JSON that fixes its Type to GameCategoryEndLocation once the base reader
 * has run.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// End location that opens a game category.
    /// </summary>
    internal class CrmGameCategoryEndLocation : CrmEndLocation
    {
        public CrmGameCategoryEndLocation()
        {
        }

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            // Assigned after base.Read, so this fixed value wins over any Type the base sets.
            Type = CrmEndLocationType.GameCategoryEndLocation;
        }

        #endregion
    }
}
