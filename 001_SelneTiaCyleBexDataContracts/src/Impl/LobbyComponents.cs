/*
 * Copies every member of the JSON object into Assets, keyed by member name, with each value taken
 * as a string.
 */
using SelneTia.CyleBex.DataContracts.Impl;
using System.Collections.Generic;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    public class LobbyComponents : ILobbyComponents, CodeTitans.JSon.IJSonReadable
    {
        public IDictionary<string, string> Assets { get; private set; }

        public void Read(CodeTitans.JSon.IJSonObject input)
        {
            // A new dictionary is created on each Read, so entries from an earlier read do not
            // carry over.
            Assets = new Dictionary<string, string>();
            foreach (var kvp in input.ObjectItems)
                Assets[kvp.Key] = kvp.Value.StringValue;
        }
    }
}
