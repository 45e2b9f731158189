/*
 * Reads whether a platform account was deactivated, on top of the shared error fields.
 */
using CodeTitans.JSon;
using System;
using System.Linq;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class PlatformAccountDeactivatedData : ErrorableData, IPlatformAccountDeactivatedData
    {
        private const string DeactivatedKey = "deactivated";

        public PlatformAccountDeactivatedData()
        {
        }

        public bool Deactivated { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            // Deactivated keeps its current value, false on a fresh instance, when the input is
            // null or lacks the key.
            if (input != null && input.Contains(DeactivatedKey))
            {
                Deactivated = input[DeactivatedKey].BooleanValue;
            }
        }
    }
}
