/*
 * Progression meter whose reward is an allocated item. The shared meter fields are parsed by the
 * base class, then the item is built from its nested object.
 */
namespace SelneTia.CyleBex.DataContracts.Impl
{
    using CodeTitans.JSon;

    internal class AllocatedItemProgressionMeter : ProgressionMeter, IProgressionMeter<IAllocatedItem>
    {
        private const string AllocatedItemInfoKey = "allocated_item_info";

        public AllocatedItemProgressionMeter() : base(RewardType.AllocatedItem)
        {
        }

        public IAllocatedItem Reward { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);

            if (input.Contains(AllocatedItemInfoKey))
            {
                // Reward stays null when "allocated_item_info" is absent.
                Reward = Json.ToObject<AllocatedItem>(input[AllocatedItemInfoKey]);
            }
        }
    }
}
