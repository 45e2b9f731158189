/*
 * Reads the template id and instance id that identify a reward's source. Both keys are indexed
 * without a presence check, so neither is treated as optional.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Rewards.Impl
{
    internal class RewardSourceData : IRewardSourceData, IJSonReadable
    {
        #region IRewardSourceData Region

        public int TemplateId { get; private set; }

        public int InstanceId { get; private set; }

        #endregion

        #region IJSonReadable Members

        public void Read(IJSonObject input)
        {
            TemplateId = input["template_id"].Int32Value;
            InstanceId = input["instance_id"].Int32Value;
        }

        #endregion
    }
}
