using SelneTia.CyleBex.DataContracts;
using Xunit;

// Factory<T> keeps its tables and its error event in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelneTia.CyleBex.DataContracts.Tests
{
    internal static class Contracts
    {
        /// <summary>Deserializes through Factory&lt;T&gt; as a caller does and fails on a ParseException.</summary>
        public static T Read<T>(string json) where T : class
        {
            ParseException ex;
            var result = Factory<T>.Deserialize(json, out ex);
            if (ex != null)
            {
                throw new Xunit.Sdk.XunitException(ex.Message + "\n" + ex.InnerException);
            }
            Assert.NotNull(result);
            return result;
        }
    }
}
