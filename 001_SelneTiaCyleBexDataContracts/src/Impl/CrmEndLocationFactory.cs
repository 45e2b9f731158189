/*
 * Maps an end location's "type" string to the matching CrmEndLocation subclass. CrmTarget.Read
 * calls this and then runs Read on the returned object.
 */
namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal static class CrmEndLocationFactory
    {
        #region Static Members

        public static CrmEndLocation Create(string type)
        {
            switch (type)
            {
                case "lobby":
                    return new CrmLobbyEndLocation();
                case "game":
                    return new CrmGameEndLocation();
                case "game_category":
                    return new CrmGameCategoryEndLocation();
                // Unrecognised types, including null, get the plain base class, whose Type stays
                // Unknown.
                default:
                    return new CrmEndLocation();
            }
        }

        #endregion
    }
}
