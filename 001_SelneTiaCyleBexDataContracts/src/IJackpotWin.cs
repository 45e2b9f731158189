/*
 * Base jackpot win: id, the type parsed and raw, template id, long value and a collected flag.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IJackpotWin
    {
        int Id { get; }
        string RawType { get; }
        JackpotWinType Type { get; }
        int TemplateId { get; }
        long Value { get; }
        bool IsCollected { get; }
    }
}
