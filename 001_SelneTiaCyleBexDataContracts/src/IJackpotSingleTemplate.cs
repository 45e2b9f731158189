/*
 * Single jackpot template; it adds nothing to IJackpotTemplate.
 */
namespace SelneTia.CyleBex.DataContracts
{
    public interface IJackpotSingleTemplate : IJackpotTemplate
    {
    }
}
