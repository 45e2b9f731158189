/*
 * Parses a CRM target that carries an allocated item. CrmTarget.Read fills the shared fields, Type
 * is then fixed to AllocatedItemCrmTarget, and the "item_info" sub-object, when present, is read
 * into an AllocatedItem.
 */
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class CrmAllocatedItemTarget : CrmTarget, ICrmAllocatedItemTarget
    {
        private const string AllocatedItemKey = "item_info";

        public CrmAllocatedItemTarget()
        {
        }

        #region ICrmAllocatedItemTarget Members

        public IAllocatedItem AllocatedItem { get; private set; }

        #endregion

        #region IJSonReadable Members

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            // This is set after base.Read because the base resets Type to Unknown, which would
            // otherwise overwrite the tag.
            Type = CrmTargetType.AllocatedItemCrmTarget;

            if (input.Contains(AllocatedItemKey))
            {
                var allocatedItem = new AllocatedItem();
                allocatedItem.Read(input[AllocatedItemKey]);

                AllocatedItem = allocatedItem;
            }
        }

        #endregion
    }
}
