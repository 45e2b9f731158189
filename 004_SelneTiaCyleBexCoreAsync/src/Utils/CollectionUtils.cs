using System.Collections.Generic;

namespace SelneTia.CyleBex.Core.Utils
{
    public static class CollectionUtils
    {
        /// <summary>
        /// A new list holding count default values.
        /// </summary>
        public static TList DefaultList<TList, T>(int count) where TList : IList<T>, new()
        {
            var list = new TList();
            for (var i = 0; i < count; i++)
                list.Add(default(T));
            return list;
        }
    }
}
