/*
 * A jackpot template with no extra fields, created with the Single template type.
 */
namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotSingleTemplate : JackpotTemplate, IJackpotSingleTemplate
    {
        public JackpotSingleTemplate() 
            : base(JackpotTemplateType.Single)
        {}
    }
}
