/*
 * Game assignment modes: Unknown by default, then All and List.
 */
namespace SelneTia.CyleBex.DataContracts.Missions
{
    public enum GameAssignmentType
    {
        Unknown,
        All,
        List
    }
}
