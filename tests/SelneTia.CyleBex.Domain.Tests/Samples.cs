using System;
using System.Collections.Generic;
using System.Linq;
using SelneTia.CyleBex.Core.Async;
using SelneTia.CyleBex.Core.Time;
using SelneTia.CyleBex.DataContracts;
using SelneTia.CyleBex.Domain.ProgressionMeter;
using Xunit;

namespace SelneTia.CyleBex.Domain.Tests
{
    /// <summary>
    /// Server replies as the client receives them: JSON (single quotes for brevity) parsed by
    /// Factory&lt;T&gt;.
    /// </summary>
    internal static class Samples
    {
        /// <summary>
        /// The test classes share one collection: Factory&lt;T&gt; fills its parser table on first
        /// use without a lock, so first parses of the same type must not run in parallel.
        /// </summary>
        public const string Sequential = "Factory";

        public static T Parse<T>(string json) where T : class
        {
            ParseException ex;
            var result = Factory<T>.Deserialize(json.Replace('\'', '"'), out ex);
            Assert.True(ex == null, ex == null ? null : ex.Message);
            return result;
        }

        /// <summary>
        /// The smallest init payload InitData reads; each member ("'key':value") replaces the
        /// default of the same key.
        /// </summary>
        public static IInitData Init(params string[] members)
        {
            var settings = string.Join(",",
                Keys("base_url select_game_url after_spin_update_url tutorial_seen_url create_payment_url " +
                     "payments_catalogs_url log_events_url collect_bonuses_url bonuses_status_url toggle_sound_url " +
                     "leaderboard_url facebook_api_connect_url api_device_url contact_us_url set_favourite_game_url " +
                     "remove_favourite_game_url permissions_update_url log_errors_url mobile_payload_url " +
                     "terms_and_conditions_url privacy_policy_url session_token", "''")
                .Concat(Keys("validate_session_token sound_enabled display_feedback_button", "false"))
                .Concat(Keys("max_idle_time_in_slot_game otherlevels_update_interval reinit_interval", "0")));
            var defaults = new[]
            {
                "'vip_group':''", "'user':{'balance':1,'platform_account_id':'p1','game_account_id':'me'}",
                "'account_status':{'blocked':false,'display_text':''}", "'tutorial':{}", "'feedback_form':{}",
                "'bonuses':[]", "'ab_testing':[]", "'loyalty_levels':[]", "'loyalty_bonus_table':[]",
                "'jackpots_templates':[]", "'levels':[]", "'jackpots_wins':[]",
                "'settings':{'server_time':0," + settings + ",'jackpots':{},'faye':{}," +
                "'crm':{'crm_action_url':'','promotion_url':'','interval_time':0,'max_crm_queue':0}," +
                "'gdk':{'full_logging_enabled':false,'place_bet_url':'','settle_bet_url':''}," +
                "'geotracking':{'enabled':false,'track_url':''},'teak':{'teak_enabled':false,'teak_secret':''}," +
                "'bonuses':{'level_up_collect_enabled':false}," +
                "'timeout':{'max_game_load_time':0,'max_response_time':0,'high_responses_limit':0}," +
                "'payments':{'resumption_enabled':false},'loyalty':{'show':true}}"
            };
            var all = members.Concat(defaults.Where(d => !members.Any(m => Key(m) == Key(d))));
            return Parse<IInitData>("{" + string.Join(",", all) + "}");
        }

        /// <summary>A game tile of the lobby category with the given extra members.</summary>
        public static string Game(int gameId, string members)
        {
            return "{'tile_size':'small','id':" + gameId + ",'game_id':" + gameId +
                   ",'xp_multiplier':1,'big_win_multiplier':1,'sider':'','status':'enabled'," + members + "}";
        }

        public static string Lobby(params string[] games)
        {
            return "'game_categories':[{'name':'lobby','game_configurations':[" + string.Join(",", games) + "]}]";
        }

        private static IEnumerable<string> Keys(string names, string value)
        {
            return names.Split(' ').Select(n => "'" + n + "':" + value);
        }

        private static string Key(string member)
        {
            return member.Substring(0, member.IndexOf(':'));
        }
    }

    /// <summary>The caller's clock, moved by the test.</summary>
    internal sealed class TestTime : ITime
    {
        public DateTime Now { get; set; }

        public TimeSpan GetTimeOffset(DateTime serverTime)
        {
            return serverTime - Now;
        }
    }

    /// <summary>
    /// The caller's timers: each call is recorded and runs only when the test fires it.
    /// </summary>
    internal sealed class TestTimers : IDeferredCallFactory, IExpirationTimerFactory
    {
        public readonly List<Call> Calls = new List<Call>();

        public IEnumerable<Call> Pending
        {
            get { return Calls.Where(c => !c.IsAborted && !c.IsComplete); }
        }

        public IDeferredCall Execute(TimeSpan time, Action action, bool repeat, bool executeOnMainThread)
        {
            return Create(time, action);
        }

        public IDeferredCall Create(TimeSpan time, Action onExpired)
        {
            var call = new Call { Delay = time, Action = onExpired };
            Calls.Add(call);
            return call;
        }

        /// <summary>Runs every pending call whose delay is at most the given time.</summary>
        public void FireUpTo(TimeSpan elapsed)
        {
            foreach (var call in Pending.Where(c => c.Delay <= elapsed).ToList())
            {
                call.Fire();
            }
        }

        public sealed class Call : IDeferredCall
        {
            public TimeSpan Delay;
            public Action Action;

            public bool IsAborted { get; private set; }
            public bool IsComplete { get; private set; }

            public void Fire()
            {
                IsComplete = true;
                if (Action != null)
                    Action();
            }

            public void Reset()
            {
            }

            public void Abort()
            {
                IsAborted = true;
            }
        }
    }
}
