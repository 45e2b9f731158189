/*
 * Objective status values, implicitly numbered with Unknown as the default.
 */
namespace SelneTia.CyleBex.DataContracts.Missions
{
    public enum MissionObjectiveStatusType
    {
        Unknown,
        NotStarted,
        InProgress,
        Completed
    }
}
