/*
 * Reads a vault's integer id and 64-bit value from optional keys; missing keys leave 0 on a new
 * instance.
 */
using CodeTitans.JSon;
using System;
namespace SelneTia.CyleBex.DataContracts.Impl
{
	internal class VaultInstance : IJSonReadable, IVaultInstance
	{
		private const string IdKey = "id";
		private const string ValueKey = "value";

        public VaultInstance()
        {}

		public int Id { get; private set; }
		public long Value { get; private set; }

		public void Read(IJSonObject input)
		{
			if (input.Contains(IdKey))
			{
				Id = input[IdKey].Int32Value;
			}

			if (input.Contains(ValueKey))
			{
				Value = input[ValueKey].Int64Value;
			}
		}
	}
}
