/*
 * Reads a jackpot win response in three parts: the shared error fields plus current jackpot
 * statuses, the wins, and an optional user. Statuses share one timestamp parsed from the outer
 * object. Each win goes through JackpotWin.Create, which picks the subclass from its "type" key.
 */
using System;
using System.Collections.Generic;
using SelneTia.CyleBex.DataContracts.Jackpots.Impl;
using CodeTitans.JSon;
using System.Linq;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotsWinData : ErrorableData, IJackpotsWinData
    {
        private const string JackpotsKey = "jackpots";
        private const string JackpotsWinsKey = "jackpots_wins";
        private const string JackpotsUserKey = "user";

        public JackpotsWinData()
        {
        }

        public IEnumerable<IJackpotStatus> Jackpots { get; private set; }

        public IEnumerable<IJackpotWin> JackpotWins { get; private set; }

        public IPlayer User { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            var timestamp = JackpotDataTimestampParser.GetTimestamp(input);
            var list = new List<IJackpotStatus>();

            if (input.Contains(JackpotsKey))
            {
                foreach (var jackpotJson in input[JackpotsKey].ArrayItems)
                {
                    var status = new JackpotStatus(timestamp);
                    status.Read(jackpotJson);
                    list.Add(status);
                }
            }
            // Jackpots is assigned even when the key is absent, so it is an empty list rather than
            // null.
            Jackpots = list;

            var jackpotWins = new List<IJackpotWin>();
            if (input.Contains(JackpotsWinsKey))
            {
                foreach (var jackpotWinJson in input[JackpotsWinsKey].ArrayItems)
                {
                    // Null array entries are skipped before Create, which would otherwise index
                    // into them.
                    if (jackpotWinJson == null)
                        continue;

                    // Create returns null for a missing or unknown type after logging it. Such
                    // wins are dropped, so the list can be shorter than the JSON array.
                    var jackpotWin = JackpotWin.Create(jackpotWinJson);
                    if (jackpotWin != null)
                    {
                        jackpotWins.Add(jackpotWin);
                    }
                }
            }
            // The wins are exposed through a read-only wrapper, so consumers cannot add to or
            // remove from the list.
            JackpotWins = jackpotWins.AsReadOnly();

            if (input.Contains(JackpotsUserKey))
            {
                var userData = new Player();
                userData.Read(input[JackpotsUserKey]);
                User = userData;
            }
        }
    }
}
