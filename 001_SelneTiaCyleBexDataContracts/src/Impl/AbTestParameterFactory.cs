using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    /// <summary>
    /// Builds an ab testing parameter out of a json object.
    /// </summary>
    internal static class AbTestParameterFactory
    {
        /// <summary>
        /// Creates the a new <see cref="IAbTestParameter"/> one, out of a JSon object which defines a parameters' data.
        /// </summary>
        /// <param name="input">The json object.</param>
        /// <returns>A new <see cref="IAbTestParameter"/> object.</returns>
        public static IAbTestParameter Create(IJSonObject input)
        {
            // Only "string", "int" and "float" are recognised; any other type yields null, so
            // callers must check the result. A missing "type" or "value" key is not guarded here.
            switch (input["type"].StringValue)
            {
                case "string":
                    var paramString = new AbTestParameter<string>();
                    // Read fills the shared fields first; the typed Value is assigned afterwards
                    // from the same object.
                    paramString.Read(input);
                    paramString.Value = input["value"].StringValue;
                    return paramString;

                case "int":
                    var paramInt = new AbTestParameter<int>();
                    paramInt.Read(input);
                    paramInt.Value = input["value"].Int32Value;
                    return paramInt;

                case "float":
                    var paramFloat = new AbTestParameter<float>();
                    paramFloat.Read(input);
                    paramFloat.Value = input["value"].SingleValue;
                    return paramFloat;

                default:
                    return null;
            }
        }
    }
}
