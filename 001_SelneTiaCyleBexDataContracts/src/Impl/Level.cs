/*
 * Reads a level's number, XP and reward as 64-bit integers; each key is optional, and a missing
 * one leaves its value at 0 on a new instance.
 */
using CodeTitans.JSon;
using System;
using SelneTia.CyleBex.DataContracts;
namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class Level : ILevel, IJSonReadable
    {
        public Level() {}

        public long Number { get; private set; }
        public long Xp { get; private set; }
        public long Reward { get; private set; }

        public void Read(IJSonObject input)
        {
            if(input.Contains("number"))
			{
                Number = input["number"].Int64Value;
			}

            if(input.Contains("xp"))
			{
                Xp = input["xp"].Int64Value;
			}

            if(input.Contains("reward"))
			{
                Reward = input["reward"].Int64Value;
			}
        }
    }
}
