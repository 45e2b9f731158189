using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// Contains a reward bonus win information as well as the list of vault instances for the user.
    /// </summary>
    internal class RewardBonusInfoNotification : IRewardBonusInfoNotification, IJSonReadable
    {
        private const string VaultInstancesKey = "vault_instances";
        private const string WinInfoKey = "win_info";

        /// <summary>
        /// Gets the list of vault instances for the player after this event.
        /// </summary>
        public ICollection<IVaultInstance> VaultInstances { get; private set; }

        /// <summary>
        /// Gets the reward bonus win information for this notification.
        /// </summary>
        public IRewardBonusWinInfo WinInfo { get; private set; }

        /// <summary>
        /// Reads the data from the specified JSON object for this class
        /// </summary>
        /// <param name="input"></param>
        public void Read(IJSonObject input)
        {
            // VaultInstances stays null, not empty, when the key is absent.
            if (input.Contains(VaultInstancesKey))
            {
                var instances = new List<IVaultInstance>();

                foreach(var jsonInstance in input[VaultInstancesKey].ArrayItems)
                {
                    // JSON null entries are skipped rather than read.
                    if(jsonInstance == null) continue;
                    instances.Add(Json.ToObject<VaultInstance>(jsonInstance));
                }

                VaultInstances = instances.AsReadOnly();
            }

            // Without a win_info wrapper the win data is read from the top-level object itself, so
            // both reply shapes parse.
            WinInfo = input.Contains(WinInfoKey)
                ? Json.ToObject<RewardBonusWinInfo>(input[WinInfoKey])
                : Json.ToObject<RewardBonusWinInfo>(input);
        }
    }
}
