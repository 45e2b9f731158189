/*
 * Objective target kinds; Unknown by default, Incremental numbered 1.
 */
namespace SelneTia.CyleBex.DataContracts.Missions
{
    public enum MissionObjectiveTargetType
    {
        Unknown,
        Incremental
    }
}
