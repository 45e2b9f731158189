/*
 * Holds an A/B test parameter whose value type is the generic argument; Read fills only the name,
 * and Value is set through its internal setter.
 */
using System;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class AbTestParameter<T> : IAbTestParameter<T>
    {
        public string Name { get; private set; }

		public T Value { get; internal set; }

		public Type ValueType()
		{
			return typeof(T);
		}

		public bool IsTypeOf(Type type)
		{
			return type == typeof(T);
		}

		public void Read(IJSonObject input)
		{
			Name = input["name"].StringValue;
		}
    }
}
