namespace SelneTia.CyleBex.DataContracts
{
    /// <summary>
    /// Maintenance state; unlike most contracts here, its one flag is settable.
    /// </summary>
    public interface IMaintenanceModel
    {
        bool MaintenanceModeActive { get; set; }
    }
}
