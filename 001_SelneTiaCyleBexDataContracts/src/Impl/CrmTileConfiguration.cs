namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// Lobby tile of config_type "crm_tile": only the shared tile fields.
    /// </summary>
    internal class CrmTileConfiguration : TileConfiguration
    {
        public CrmTileConfiguration()
        {
        }
    }
}
