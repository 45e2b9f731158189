/*
 * Reads a jackpot status update: the shared error fields, then a list of jackpot statuses.
 */
using System;
using System.Collections.Generic;
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts.Jackpots.Impl;
using System.Linq;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    internal class JackpotsUpdate : ErrorableData, IJackpotsUpdate
    {
        private const string JackpotsKey = "jackpots";

        public JackpotsUpdate()
        {
        }

        public IEnumerable<IJackpotStatus> Jackpots { get; private set; }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            // One timestamp is parsed from the outer object and shared by every JackpotStatus in
            // the batch.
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

            // Jackpots is always a list and never null. It is empty when "jackpots" is missing or
            // holds no items.
            Jackpots = list;
        }
    }
}
