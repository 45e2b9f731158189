/*
 * Fills a jackpot template from a JSON object: an integer id, an optional list of win top-ups and
 * an optional map of scalable multipliers keyed by number.
 */
using System.Collections.Generic;
using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    public class GameJackpotTemplate : IGameJackpotTemplate, IJSonReadable
    {
        public GameJackpotTemplate() {}

        public int Id { get; private set; }

        public ICollection<IJackpotWinTopups> WinTopups { get; private set; }

        public IDictionary<long, long> ScalableMultipliers { get; private set; }

        public void Read(IJSonObject input)
        {
            Id = input["id"].Int32Value;

            // When this key is absent WinTopups is not assigned, so it stays null on a fresh
            // instance rather than becoming empty; each array item is converted with
            // Json.ToObject.
            if (input.Contains("jackpot_win_topups"))
            {
                WinTopups = new List<IJackpotWinTopups>();
                foreach (var winTopups in input["jackpot_win_topups"].ArrayItems)
                {
                    WinTopups.Add(Json.ToObject<JackpotWinTopups>(winTopups));
                }
            }

            if (input.Contains("scalable_multipliers"))
            {
                ScalableMultipliers = new Dictionary<long, long>();
                foreach (var multiplier in input["scalable_multipliers"].ObjectItems)
                {
                    // JSON object keys are strings, so each one is parsed with long.Parse; for
                    // example {"3": 50} gives ScalableMultipliers[3] = 50, and a non-numeric key
                    // throws FormatException.
                    ScalableMultipliers[long.Parse(multiplier.Key)] = multiplier.Value.Int64Value;
                }
            }
        }
    }
}
