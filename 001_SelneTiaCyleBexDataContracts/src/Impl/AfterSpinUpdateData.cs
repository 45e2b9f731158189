/*
 * Reads the update sent after a spin: an optional player, a list of jackpot wins and a list of
 * jackpot statuses, each read only when its key is present. The jackpot data timestamp is read
 * once from the whole input before any list. The same value is passed to every JackpotStatus, so
 * all statuses from one message carry one timestamp. Both lists are created in the constructor and
 * only appended to. A missing key therefore leaves an empty sequence rather than null, and a
 * second Read on the same instance adds to the earlier items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeTitans.JSon;
using SelneTia.CyleBex.DataContracts.Jackpots.Impl;

namespace SelneTia.CyleBex.DataContracts.Impl
{
    class AfterSpinUpdateData : ErrorableData, IAfterSpinUpdateData
    {
        private const string UserKey = "user";
        private const string JackpotWinsKey = "jackpots_wins";
        private const string TypeKey = "type";
        private const string JackpotStatusesKey = "jackpots";
        private const string JackpotDataTimestampKey = "jackpot_data_timestamp";
        private readonly List<IJackpotWin> _jackpotWins;
        private readonly List<IJackpotStatus> _jackpotStatuses;

        public AfterSpinUpdateData()
        {
            _jackpotWins = new List<IJackpotWin>();
            _jackpotStatuses = new List<IJackpotStatus>();
        }

        public IPlayer User { get; private set; }
        public IEnumerable<IJackpotWin> JackpotWins
        {
            get { return _jackpotWins; }
        }
        public IEnumerable<IJackpotStatus> JackpotStatuses { get { return _jackpotStatuses; } }

        public override void Read(IJSonObject input)
        {
            base.Read(input);
            // The timestamp is nullable; it is passed on unchanged, even when null, to each status
            // built in ReadJackpotStatuses.
            var timestamp = JackpotDataTimestampParser.GetTimestamp(input);

            if (input.Contains(UserKey))
            {
                // The player is read fully into a local first, and User is set only after Read
                // returns.
                Player user = new Player();
                user.Read(input[UserKey]);
                User = user;
            }

            if (input.Contains(JackpotWinsKey))
            {
                ReadJackpotWins(input[JackpotWinsKey]);
            }

            if (input.Contains(JackpotStatusesKey))
            {
                ReadJackpotStatuses(input[JackpotStatusesKey], timestamp);
            }
        }


        private void ReadJackpotWins(IJSonObject input)
        {
            foreach (var item in input.ArrayItems)
            {
                // JackpotWin.Create can return null for an item, and such items are skipped. For
                // example, three array items with one null result give two wins.
                var instance = JackpotWin.Create(item);
                if (instance != null)
                {
                    _jackpotWins.Add(instance);	
                }
            }
        }

        private void ReadJackpotStatuses(IJSonObject input, DateTime? timestamp)
        {
            foreach (var item in input.ArrayItems)
            {
                // Each status receives the shared timestamp through its constructor before Read
                // fills in the rest from the item.
                var instance = new JackpotStatus(timestamp);
                instance.Read(item);
                _jackpotStatuses.Add(instance);
            }
        }
    }
}
