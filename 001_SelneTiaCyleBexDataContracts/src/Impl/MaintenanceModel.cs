/*
 * Holds whether maintenance mode is active, set directly rather than from JSON.
 */
namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class MaintenanceModel : IMaintenanceModel
    {
        public MaintenanceModel()
        {
        }

        public bool MaintenanceModeActive { get; set; }
    }
}
