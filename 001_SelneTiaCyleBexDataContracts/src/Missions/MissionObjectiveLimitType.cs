/*
 * Objective limit kinds; Unknown is 0 and SpinCount is 1.
 */
namespace SelneTia.CyleBex.DataContracts.Missions
{
    public enum MissionObjectiveLimitType
    {
        Unknown,
        SpinCount,
    }
}
